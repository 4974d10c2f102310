/*
 * When enabled, sets the main camera's bloom threshold to 0.36 and leaves every other bloom
 * setting unchanged.
 */
using UnityEngine;

public class AMOCT02_Effects : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        BloomAndLensFlares _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.bloomThreshhold = 0.36f;
    }

    void OnDisable()
    {
    }
	
	

}
