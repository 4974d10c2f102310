using UnityEngine;

/// <summary>
/// Hint marker that starts fading after 3.5 seconds and destroys itself at 5 seconds.
/// </summary>
public class HintEffect : MonoBehaviour {

    public FadeObject _fade;

	private float _timer;
	
	private bool _isFading;
	
	// Use this for initialization
	void Start () {
		_timer  = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The flag makes the one-second fade start only once.
		if(Time.time - _timer > 3.5f && !_isFading) {
			_isFading = true;
            _fade.FadeOut(1f,false);
		}
		// Removed 1.5 seconds after the fade starts, after the fade has had time to finish.
		if(Time.time - _timer > 5f) {
			Destroy(gameObject);
		}
	}
}
