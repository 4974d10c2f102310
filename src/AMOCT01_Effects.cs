/*
 * When enabled, sets the main camera's bloom threshold to 0.7 and leaves every other bloom setting
 * unchanged.
 */
using UnityEngine;

public class AMOCT01_Effects : MonoBehaviour
{

    // Use this for initialization
	void Start()
	{

	}

    void OnEnable()
    {
        BloomAndLensFlares _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.bloomThreshhold = 0.7f;
    }

    void OnDisable()
    {
    }
}
