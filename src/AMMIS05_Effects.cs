/*
 * Makes the main camera's bloom threshold drift up and down while enabled. OnEnable applies a
 * fixed bloom and anamorphic lens-flare setup. Each Update runs FadeIn or FadeOut, which move the
 * threshold at _fadeSpeed per second toward _tempGoalAlpha, then reverse and pick a new random
 * goal.
 */
using UnityEngine;

public class AMMIS05_Effects : MonoBehaviour
{

    private BloomAndLensFlares _bloom;
    private bool _fadeIn = false;
    public float _fadeSpeed = 0.1f;
    public float _tempGoalAlpha = 0.75f;

    // Use this for initialization
    void Start()
    {
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
    }

    void OnEnable()
    {
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.lensflares = true;
        _bloom.lensflareMode = LensflareStyle34.Anamorphic;
        // This starts under the 0.75 goal, so the first frame turns to rising toward 0.36–0.4.
        _bloom.bloomThreshhold = 0.35f;
        _bloom.lensflareThreshhold = 0.2f;
        _bloom.bloomIntensity = 1f;
        _bloom.lensflareIntensity = 1f;
    }

    void OnDisable()
    {
    }

    // Update is called once per frame
	void Update()
	{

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
            // Both bounds are 0.35, so every fall ends at 0.35 or one frame's step below it.
            _tempGoalAlpha = Random.Range(0.35f, 0.35f);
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
            _tempGoalAlpha = Random.Range(0.36f, 0.4f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }




}
