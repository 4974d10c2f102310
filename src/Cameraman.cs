using UnityEngine;

/// <summary>
/// On the main camera: its cutscene effects, and the zoom the camera moves tween.
/// </summary>
public class Cameraman : MonoBehaviour {

	private float _bloomIntensity;

	/// <summary>
	/// The bloom flares up and settles back over the time.
	/// </summary>
	public void SE_BloomFlash(float time) {
		_bloomIntensity = GetComponent<BloomAndLensFlares>().bloomIntensity;
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", time, "onupdate", "BloomFlash"));
	}

	void BloomFlash(float t) {
		GetComponent<BloomAndLensFlares>().bloomIntensity = _bloomIntensity * (1f + 4f * Mathf.Sin(t * Mathf.PI));
	}

	void SetZoom(float size) {
		GetComponent<Camera>().orthographicSize = size;
	}
}
