using UnityEngine;
using System.Collections;

/// <summary>
/// A trigger in the environment, named by its element's id. Execute plays it, its object shown,
/// and reports back to the logic once played; OnGameContinue puts it in its end state without
/// reporting.
/// </summary>
public class Trigger_AM : MonoBehaviour {

	public float playTime = 1f;

	public void Execute() {
		// Played once: ExecuteTrigger passes over a disabled trigger.
		enabled = false;
		StartCoroutine(Play());
	}

	IEnumerator Play() {
		Debug.Log("Playing " + name);
		yield return new WaitForSeconds(playTime);
		OnGameContinue();
		// Other elements may have run meanwhile; the report is this element's.
		LogicManager.currentActiveLogicElement = LogicManager.FindLeInLogic(name);
		Report();
	}

	public void OnGameContinue() {
		renderer.enabled = true;
	}

	protected virtual void Report() {
		LogicManager.InstanceLogicManager().Trigger_AM_Done();
	}
}
