using UnityEngine;

/// <summary>
/// The cutscene of level CS01; CutSceneState_Stop stops its reader.
/// </summary>
public class CS01 : MonoBehaviour {
	public CutSceneReader reader;
}
