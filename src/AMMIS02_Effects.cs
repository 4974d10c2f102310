/*
 * Makes the main camera's bloom threshold drift up and down while enabled. OnEnable applies a
 * fixed bloom and lens-flare setup. Each Update then runs FadeIn or FadeOut, which move the
 * threshold at _fadeSpeed per second and, on reaching _tempGoalAlpha, reverse direction and draw a
 * new random goal. OnEnable runs before Start, so _bloom is already set when Start fetches it
 * again.
 */
using UnityEngine;

public class AMMIS02_Effects : MonoBehaviour {
	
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
        _bloom.lensflareMode = LensflareStyle34.Combined;
        // This starts below the initial goal of 0.75, so the first FadeOut reverses at once and
        // rises toward 0.6–0.65 at 0.1 per second, which takes about a second or more.
        _bloom.bloomThreshhold = 0.5f;
        _bloom.lensflareThreshhold = 0.1f;
        _bloom.bloomIntensity = 1f;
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
            _tempGoalAlpha = Random.Range(0.55f, 0.59f);
        }
        else
        {
            _bloom.bloomThreshhold += _fadeSpeed * Time.deltaTime;
        }
    }

    public void FadeOut()
    {
        if (_bloom.bloomThreshhold <= _tempGoalAlpha)
        {
            _fadeIn = true;
            _tempGoalAlpha = Random.Range(0.6f, 0.65f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }

	
	

}
