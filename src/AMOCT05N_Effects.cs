/*
 * Makes the main camera's bloom threshold flicker in a narrow band while enabled. OnEnable applies
 * a fixed bloom and combined lens-flare setup. Each Update runs FadeIn or FadeOut, which move the
 * threshold at _fadeSpeed per second toward _tempGoalAlpha and, on arrival, reverse and draw a new
 * random goal.
 */
using UnityEngine;

public class AMOCT05N_Effects : MonoBehaviour
{

    private BloomAndLensFlares _bloom;
    public GameObject _particelle;
    private bool _fadeIn = false;
    public float _fadeSpeed = 1f;
    public float _tempGoalAlpha = 0.75f;
    public GameObject rainTemplate;
    // Use this for initialization
	void Start()
	{
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();

	}

    void OnEnable()
    {

        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        // This is under the 0.75 starting goal, so the first frame turns to rising toward
        // 0.3–0.32. After that the threshold falls toward 0.25–0.27 and rises again.
        _bloom.bloomThreshhold = 0.3f;
        _bloom.lensflares = true;
        _bloom.lensflareMode = LensflareStyle34.Combined;
        _bloom.lensflareThreshhold = 0.3f;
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
            _tempGoalAlpha = Random.Range(0.25f, 0.27f);
        }
        else
        {
            // At 1 per second a swing of about 0.05 lasts about 0.05 seconds, so the flicker is
            // rapid.
            _bloom.bloomThreshhold += _fadeSpeed * Time.deltaTime;
        }
    }

    public void FadeOut()
    {
        if (_bloom.bloomThreshhold <= _tempGoalAlpha)
        {
            _fadeIn = true;
            _tempGoalAlpha = Random.Range(0.3f, 0.32f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }




}
