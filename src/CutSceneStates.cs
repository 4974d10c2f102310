using UnityEngine;

/// <summary>
/// The main camera goes orthographic (true) or perspective (false).
/// </summary>
public class CutSceneState_changeCamera : CutSceneState
{
	private bool _orthographic;

	public CutSceneState_changeCamera(string name, float startingTime, float totalTime, bool orthographic) : base(name, startingTime, totalTime)
	{
		_orthographic = orthographic;
	}

	public override void Execute()
	{
		Debug.Log("Change camera, orthographic " + _orthographic);
		Camera.main.orthographic = _orthographic;
	}
}

/// <summary>
/// Moves the main camera to the position (move) and zooms it to the size (zoom), or along the path.
/// The moves run as tweens, so iTween.Stop halts them; a later move, or a step of time 0, which
/// snaps, overrides the one under way.
/// </summary>
public class CutSceneState_movecamera : CutSceneState
{
	private bool _move, _zoom;
	private Vector3 _position;
	private float _size;
	private Vector3[] _path;

	public CutSceneState_movecamera(string name, float startingTime, float totalTime, bool move, Vector3 position, bool zoom, float size) : this(name, startingTime, totalTime, move, position, zoom, size, null)
	{
	}

	public CutSceneState_movecamera(string name, float startingTime, float totalTime, bool move, Vector3 position, bool zoom, float size, Vector3[] path) : base(name, startingTime, totalTime)
	{
		_move = move;
		_position = position;
		_zoom = zoom;
		_size = size;
		_path = path;
	}

	public override void Execute()
	{
		Debug.Log("Move camera " + (_move ? _position.ToString() : "") + (_zoom ? " zoom " + _size : ""));
		Camera camera = Camera.main;
		if(_move) {
			iTween.MoveTo(camera.gameObject, _path == null ? iTween.Hash("position", _position, "time", _totalTime) : iTween.Hash("path", _path, "time", _totalTime));
		}
		if(_zoom) {
			iTween.ValueTo(camera.gameObject, iTween.Hash("from", camera.orthographicSize, "to", _size, "time", _totalTime, "onupdate", "SetZoom"));
		}
	}
}

/// <summary>
/// The screen fades in (true) or out (false) over the time: the black ScreenFader clears or covers.
/// </summary>
public class CutSceneState_fade : CutSceneState
{
	private bool _fadeIn;

	public CutSceneState_fade(string name, float startingTime, float totalTime, bool fadeIn) : base(name, startingTime, totalTime)
	{
		_fadeIn = fadeIn;
	}

	public override void Execute()
	{
		Debug.Log("Screen " + _name);
		FadeObject fader = GameObject.Find("ScreenFader").GetComponent<FadeObject>();
		if(_fadeIn) {
			fader.FadeOut(_totalTime, true);
		}
		else {
			fader.FadeIn(_totalTime);
		}
	}
}

/// <summary>
/// The camera's bloom on or off, with its threshold and lens-flare threshold.
/// </summary>
public class CutSceneState_enablePostProcess : CutSceneState
{
	private bool _enable;
	private float _threshold, _flareThreshold;

	public CutSceneState_enablePostProcess(string name, float startingTime, float totalTime, bool enable, float threshold, float flareThreshold) : base(name, startingTime, totalTime)
	{
		_enable = enable;
		_threshold = threshold;
		_flareThreshold = flareThreshold;
	}

	public override void Execute()
	{
		Debug.Log("Post process " + _enable + " " + _threshold);
		BloomAndLensFlares bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		bloom.enabled = _enable;
		bloom.bloomThreshhold = _threshold;
		bloom.lensflareThreshhold = _flareThreshold;
	}
}

/// <summary>
/// The named object fades in or out over the time. Fading out, hide turns its renderer off once
/// clear: the four-argument form hides it, the five-argument form says.
/// </summary>
public class CutSceneState_fadeObj : CutSceneState
{
	private bool _fadeIn, _hide;

	public CutSceneState_fadeObj(string name, float startingTime, float totalTime, bool fadeIn) : this(name, startingTime, totalTime, fadeIn, true)
	{
	}

	public CutSceneState_fadeObj(string name, float startingTime, float totalTime, bool fadeIn, bool hide) : base(name, startingTime, totalTime)
	{
		_fadeIn = fadeIn;
		_hide = hide;
	}

	public override void Execute()
	{
		Debug.Log("Fade " + (_fadeIn ? "in " : "out ") + _name);
		FadeObject fade = GameObject.Find(_name).GetComponent<FadeObject>();
		if(_fadeIn) {
			fade.FadeIn(_totalTime);
		}
		else {
			fade.FadeOut(_totalTime, _hide);
		}
	}
}

/// <summary>
/// The named object's sprite is tinted to the colour over the time.
/// </summary>
public class CutSceneState_coloryzeObj : CutSceneState
{
	private Color _color;

	public CutSceneState_coloryzeObj(string name, float startingTime, float totalTime, Color color) : base(name, startingTime, totalTime)
	{
		_color = color;
	}

	public override void Execute()
	{
		Debug.Log("Coloryze " + _name);
		GameObject.Find(_name).GetComponent<FadeObject>().ColorTo(_color, _totalTime);
	}
}

/// <summary>
/// A subtitle, shown on Subtitles for the step's time.
/// </summary>
public class CutSceneState_dialogue : CutSceneState
{
	private string _line;

	public CutSceneState_dialogue(string name, float startingTime, float totalTime, string line) : base(name, startingTime, totalTime)
	{
		_line = line;
	}

	public override void Execute()
	{
		Debug.Log("Subtitle: " + _line);
		GameObject.Find("Subtitles").GetComponent<TextMesh>().text = _line;
	}

	public override void End()
	{
		TextMesh subtitles = GameObject.Find("Subtitles").GetComponent<TextMesh>();
		if(subtitles.text == _line) {
			subtitles.text = "";
		}
	}
}
