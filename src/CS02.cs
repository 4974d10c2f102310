using UnityEngine;

/// <summary>
/// The cutscene of level CS02; CutSceneState_Stop stops its reader.
/// </summary>
public class CS02 : MonoBehaviour {
	public CutSceneReader reader;
}
