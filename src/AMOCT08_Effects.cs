/*
 * When enabled, gives every object in SpritesForShaders the spriteShader. It then switches on
 * combined lens flares with a fixed bloom setup on the main camera.
 */
using UnityEngine;

public class AMOCT08_Effects : MonoBehaviour
{

    private BloomAndLensFlares _bloom;
    public System.Collections.Generic.List<GameObject> SpritesForShaders;
    public Shader spriteShader;

	// Use this for initialization
	void Start()
	{
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();

	}

    void OnEnable()
    {
        foreach (GameObject go in SpritesForShaders)
        {
            // Reading renderer.material gives each object its own material instance, so shared
            // material assets keep their shader.
            go.renderer.material.shader = spriteShader;
        }

        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        _bloom.bloomThreshhold = 0.6f;
        _bloom.lensflares = true;
        _bloom.lensflareMode = LensflareStyle34.Combined;
        _bloom.lensflareThreshhold = 0.1f;
        _bloom.bloomIntensity = 1f;
        _bloom.lensflareIntensity = 1.15f;
    }

    void OnDisable()
    {
        // Lens flares stay switched on after this component is disabled.
        _bloom.lensflares = true;

    }

}
