/*
 * Makes the main camera's bloom threshold flicker while enabled. OnEnable applies a fixed bloom
 * and anamorphic lens-flare setup. Each Update runs FadeIn or FadeOut, which move the threshold at
 * _fadeSpeed per second toward _tempGoalAlpha and reverse with a new random goal on arrival.
 */
using UnityEngine;

public class AMOCT01N_Effects : MonoBehaviour {
	
    private BloomAndLensFlares _bloom;
    public GameObject _particelle;
    private bool _fadeIn = false;
    public float _fadeSpeed = 1f;
    public float _tempGoalAlpha = 0.75f;
    public GameObject rainTemplate;
	
	// Use this for initialization
	void Start () {
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		
	}

    void OnEnable()
    {
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        // This is under the 0.75 starting goal, so the cycle opens by rising toward 0.3–0.35. A
        // goal of exactly 0.3 makes the next frame turn back down toward 0.02–0.25.
        _bloom.bloomThreshhold = 0.3f;
        _bloom.lensflares = true;
        _bloom.lensflareMode = LensflareStyle34.Anamorphic;
        _bloom.lensflareThreshhold = 0.3f;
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
            _tempGoalAlpha = Random.Range(0.02f, 0.25f);
        }
        else
        {
            // At _fadeSpeed 1 the threshold moves a full unit per second, so a fall from 0.33 to
            // 0.1 lasts about a quarter of a second.
            _bloom.bloomThreshhold += _fadeSpeed * Time.deltaTime;
        }
    }

    public void FadeOut()
    {
        if (_bloom.bloomThreshhold <= _tempGoalAlpha)
        {
            _fadeIn = true;
            _tempGoalAlpha = Random.Range(0.3f, 0.35f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }

	
	

}
