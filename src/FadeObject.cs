using UnityEngine;

/// <summary>
/// Fades the sprite's colour on this object over a time: FadeIn to opaque with the renderer on,
/// FadeOut to clear, ColorTo to any tint.
/// </summary>
public class FadeObject : MonoBehaviour {

	private Color _from, _to;
	private float _start, _time;
	private bool _fading, _hideAtEnd;

	public void FadeIn(float time) {
		renderer.enabled = true;
		Color c = GetComponent<tk2dSprite>().color;
		c.a = 1f;
		ColorTo(c, time);
	}

	/// <summary>
	/// hide turns the renderer off once the sprite is clear; a later FadeIn turns it back on.
	/// </summary>
	public void FadeOut(float time, bool hide) {
		Color c = GetComponent<tk2dSprite>().color;
		c.a = 0f;
		ColorTo(c, time);
		_hideAtEnd = hide;
	}

	public void ColorTo(Color color, float time) {
		_from = GetComponent<tk2dSprite>().color;
		_to = color;
		_start = Time.time;
		_time = time;
		_fading = true;
		_hideAtEnd = false;
	}

	void Update () {
		if(!_fading) {
			return;
		}
		float t = _time <= 0f ? 1f : (Time.time - _start) / _time;
		GetComponent<tk2dSprite>().color = Color.Lerp(_from, _to, t);
		if(t >= 1f) {
			_fading = false;
			if(_hideAtEnd) {
				renderer.enabled = false;
			}
		}
	}
}
