/*
 * Start puts picMaterial on the _screen renderer and sets the material's offsets from the screen
 * sprite. OnEnable sets the main camera's bloom threshold to 0.5.
 */
using UnityEngine;

public class AMOCT03_Effects : MonoBehaviour {

    public Transform _screen;
    public Material picMaterial;
	// Use this for initialization
	void Start () {
        _screen.renderer.material = picMaterial;
        // The first UV coordinate of the screen's tk2dSprite becomes _OffsetX and _OffsetY, with
        // _OffsetScale 0 and _Scale 1.
        _screen.renderer.material.SetFloat("_OffsetX", _screen.GetComponent<tk2dSprite>().GetUvs()[0].x);
        _screen.renderer.material.SetFloat("_OffsetY", _screen.GetComponent<tk2dSprite>().GetUvs()[0].y);
        _screen.renderer.material.SetFloat("_OffsetScale", 0f);
        _screen.renderer.material.SetFloat("_Scale", 1f);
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
