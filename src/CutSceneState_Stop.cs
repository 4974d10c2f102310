/*
 * Cutscene step that, when executed, logs its name and stops the reader of whichever cutscene
 * controller belongs to the currently loaded scene.
 */
using UnityEngine;

public class CutSceneState_Stop : CutSceneState
{
  public CutSceneState_Stop(string name,float startingTime,float totalTime) : base(name , startingTime , totalTime)
  {
  }

  override public void Execute()
  {
    Debug.Log("StopCutscene " + _name);

    // 強制停止
    // カットシーン再生後半箇所には、特定シーン専用の処理が何かしら入っているので
    // 強制停止すると正常に動かない可能性あり・・・
    switch(Application.loadedLevelName)
    {
      case "SHNO01_SCENE01":
      {
        GameObject.Find("SHNO01_SCENE01").GetComponent<SHNO01_SCENE01>().reader.Stop(true,true);
      }break;
      case "CS01":
      {
        GameObject.Find("CS01").GetComponent<CS01>().reader.Stop(true,true);
      }break;
      case "CS02":
      {
        GameObject.Find("CS02").GetComponent<CS02>().reader.Stop(true,true);
      }break;
    }
  }

}
