/*
 * Sets the main camera's bloom threshold to 0.7 on enable, then makes it flicker. Update runs
 * FadeIn or FadeOut through the _bloom fetched in Start, stepping the threshold at _fadeSpeed per
 * second toward _tempGoalAlpha and reversing with a new random goal on arrival.
 */
using UnityEngine;

public class AMOCT09_Effects : MonoBehaviour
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
        // 0.7 sits under the 0.75 starting goal, so the first frame turns to rising toward
        // 0.75–0.78. Falls then aim at 0.67–0.7.
        _bloom.bloomThreshhold = 0.7f;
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
            _tempGoalAlpha = Random.Range(0.67f, 0.7f);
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
            _tempGoalAlpha = Random.Range(0.75f, 0.78f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }




}
