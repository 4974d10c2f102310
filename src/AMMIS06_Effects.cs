/*
 * Makes the main camera's bloom threshold drift up and down while enabled. OnEnable applies a
 * fixed bloom and combined lens-flare setup. Each Update then runs FadeIn or FadeOut, which step
 * the threshold at _fadeSpeed per second and, on reaching _tempGoalAlpha, swap direction and draw
 * a new random goal.
 */
using UnityEngine;

public class AMMIS06_Effects : MonoBehaviour {
	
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
        // Starting at 0.4, under the 0.75 goal, the first frame turns to rising toward 0.41–0.45.
        // Later falls aim at 0.35–0.4.
        _bloom.bloomThreshhold = 0.4f;
        _bloom.lensflareThreshhold = 0.1f;
        _bloom.bloomIntensity = 1f;
        _bloom.lensflareIntensity = 1.3f;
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
            _tempGoalAlpha = Random.Range(0.35f, 0.4f);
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
            _tempGoalAlpha = Random.Range(0.41f, 0.45f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }

	
	

}
