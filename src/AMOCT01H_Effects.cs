/*
 * When enabled, raises the main camera's bloom threshold to 2 and leaves its other bloom and
 * lens-flare settings as they were.
 */
using UnityEngine;

public class AMOCT01H_Effects : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {

        BloomAndLensFlares _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.bloomThreshhold = 2f;
    }

    void OnDisable()
    {
    }
}
