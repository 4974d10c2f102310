/*
 * Makes the main camera's bloom threshold flicker while enabled, unless the public stop flag is
 * set. OnEnable applies a fixed bloom and combined lens-flare setup. Each Update runs FadeIn or
 * FadeOut, which step the threshold at _fadeSpeed per second toward _tempGoalAlpha and reverse
 * with a new random goal on arrival.
 */
using UnityEngine;

public class AMOCT10_Effects : MonoBehaviour
{

    private BloomAndLensFlares _bloom;
    public GameObject _particelle;
    private bool _fadeIn = false;
    public float _fadeSpeed = 1f;
    public float _tempGoalAlpha = 0.75f;
    public GameObject rainTemplate;
    public bool stop = false;
    // Use this for initialization
	void Start()
	{
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();

	}

    void OnEnable()
    {

        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.lensflares = true;
        _bloom.lensflareMode = LensflareStyle34.Combined;
        // 0.8 starts above the 0.75 goal, so the cycle opens with a short fall. It then alternates
        // between goals of 0.75–0.76 and 0.69–0.7.
        _bloom.bloomThreshhold = 0.8f;
        _bloom.lensflareThreshhold = 0.1f;
        _bloom.bloomIntensity = 1f;
        _bloom.lensflareIntensity = 2f;
    }

    void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While stop is true the threshold holds its current value. Clearing it resumes in the
        // same direction toward the same goal.
        if (stop == false)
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


	}

    public void FadeIn()
    {
        if (_bloom.bloomThreshhold >= _tempGoalAlpha)
        {
            _fadeIn = false;
            _tempGoalAlpha = Random.Range(0.69f, 0.7f);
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
            _tempGoalAlpha = Random.Range(0.75f, 0.76f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }




}
