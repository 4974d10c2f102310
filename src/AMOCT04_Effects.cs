/*
 * Sets the main camera's bloom threshold to 0.8 on enable, then makes it flicker. Update runs
 * FadeIn or FadeOut through the _bloom fetched in Start, which runs before the first Update. These
 * step the threshold at _fadeSpeed per second toward _tempGoalAlpha and reverse with a new random
 * goal on arrival.
 */
using UnityEngine;

public class AMOCT04_Effects : MonoBehaviour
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
        BloomAndLensFlares _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        // 0.8 is above the starting goal of 0.75, so the cycle opens with a 0.05 fall. At 1 per
        // second that takes about 0.05 s, after which the threshold turns up toward 0.83–0.87.
        _bloom.bloomThreshhold = 0.8f;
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
            _tempGoalAlpha = Random.Range(0.72f, 0.77f);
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
            _tempGoalAlpha = Random.Range(0.83f, 0.87f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }




}
