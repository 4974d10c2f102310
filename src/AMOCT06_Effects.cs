/*
 * When enabled, switches on combined lens flares and applies a fixed bloom setup to the main
 * camera. Nothing is animated and nothing is restored on disable.
 */
using UnityEngine;

public class AMOCT06_Effects : MonoBehaviour
{

    private BloomAndLensFlares _bloom;
	// Use this for initialization
	void Start()
	{
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();

	}

    void OnEnable()
    {
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.bloomThreshhold = 0.65f;
        _bloom.lensflares = true;
        _bloom.lensflareMode = LensflareStyle34.Combined;
        _bloom.lensflareThreshhold = 0.05f;
        _bloom.bloomIntensity = 1f;
        _bloom.lensflareIntensity = 2f;
    }

    void OnDisable()
    {
    }

}
