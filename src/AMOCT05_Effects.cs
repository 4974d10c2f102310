/*
 * Each frame drives _light02's color from _light01's with a reduced alpha. On enable it sets the
 * main camera's bloom threshold to 0.5.
 */
using UnityEngine;

public class AMOCT05_Effects : MonoBehaviour
{
    public tk2dSprite _light01;
    public tk2dSprite _light02;
    private Color _color;
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
    void Update()
    {
        _color = _light01.color;
        // Alpha 1 gives (1 − 0.2) / 3 ≈ 0.27 and alpha 0.2 gives 0. Any alpha below 0.2 comes out
        // negative.
        _color.a = (_color.a - 0.2f) / 3f;
        _light02.color = _color;

	}

    void OnEnable()
    {
        BloomAndLensFlares _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.bloomThreshhold = 0.5f;
    }

    void OnDisable()
    {
    }
}
