/*
 * Cutscene step that triggers the bloom flash on the main camera's Cameraman, passing this state's
 * total time.
 */
using UnityEngine;

public class CutSceneState_specialEffect : CutSceneState
{
  public CutSceneState_specialEffect(string name,float startingTime,float totalTime) : base(name , startingTime , totalTime)
  {
  }

  override public void Execute()
  {
    Camera.main.GetComponent<Cameraman>().SE_BloomFlash(_totalTime);
  }

}
