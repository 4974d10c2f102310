/*
 * Makes the main camera's bloom threshold drift up and down while enabled. OnEnable applies a
 * fixed bloom and anamorphic lens-flare setup. Each Update then runs FadeIn or FadeOut, which move
 * the threshold at _fadeSpeed per second toward _tempGoalAlpha and, on arrival, reverse and pick a
 * new random goal.
 */
using UnityEngine;

public class AMMIS03_Effects : MonoBehaviour {
	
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
        // At 0.7 the threshold is already under the 0.75 starting goal, so the first frame turns
        // to rising. If the goal drawn from 0.67–0.75 is 0.7 or lower, the next frame turns
        // straight back to falling toward 0.6–0.65.
        _bloom.bloomThreshhold = 0.7f;
        _bloom.lensflareThreshhold = 0.1f;
        _bloom.bloomIntensity = 1f;
        _bloom.lensflareIntensity = 1.5f;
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
            _tempGoalAlpha = Random.Range(0.6f, 0.65f);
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
            _tempGoalAlpha = Random.Range(0.67f, 0.75f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }

	
	

}
