/*
 * Makes the main camera's bloom threshold drift up and down while enabled. OnEnable applies a
 * fixed bloom and anamorphic lens-flare setup. Each Update then calls FadeIn or FadeOut, which
 * step the threshold at _fadeSpeed per second and, once it passes _tempGoalAlpha, flip direction
 * and draw a fresh random goal.
 */
using UnityEngine;

public class AMMIS04_Effects : MonoBehaviour {
	
    private BloomAndLensFlares _bloom;
    private bool _fadeIn = false;
    public float _fadeSpeed = 0.1f;
    public float _tempGoalAlpha = 0.75f;
	
	// Use this for initialization
	void Start () {
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
	}

    void OnEnable()
    {
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.lensflares = true;
        _bloom.lensflareMode = LensflareStyle34.Anamorphic;
        // This starts under the 0.75 goal, so the cycle begins by rising toward 0.31–0.4 and then
        // swings between that band and 0.25–0.3.
        _bloom.bloomThreshhold = 0.3f;
        _bloom.lensflareThreshhold = 0.3f;
        _bloom.bloomIntensity = 0.5f;
        _bloom.lensflareIntensity = 1f;
    }

    void OnDisable()
    {
    }
	
	// Update is called once per frame
	void Update () {

        if (_fadeIn)
        {
            FadeIn();
        }
        else
        {
            FadeOut();
        }
	
	}

    public void FadeIn()
    {
        if (_bloom.bloomThreshhold >= _tempGoalAlpha)
        {
            _fadeIn = false;
            _tempGoalAlpha = Random.Range(0.25f, 0.3f);
        }
        else
        {
            // The last step can pass the goal by up to one frame's increment. The reversal is then
            // caught on the following frame.
            _bloom.bloomThreshhold += _fadeSpeed * Time.deltaTime;
        }
    }

    public void FadeOut()
    {
        if (_bloom.bloomThreshhold <= _tempGoalAlpha)
        {
            _fadeIn = true;
            _tempGoalAlpha = Random.Range(0.31f, 0.4f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }

	
	

}
