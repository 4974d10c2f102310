/*
 * OnEnable puts picMaterial on _screen, sets the material's offsets from the screen sprite, and
 * applies a fixed bloom setup to the main camera. Update is empty and nothing in this class calls
 * FadeIn or FadeOut, so the threshold stays at 0.7 unless other code calls them each frame.
 */
using UnityEngine;

public class AMTAN02_Effects : MonoBehaviour {

    public Transform _screen;
    public Material picMaterial;
    private BloomAndLensFlares _bloom;
    private bool _fadeIn = false;
    public float _fadeSpeed = 0.1f;
    public float _tempGoalAlpha = 0.75f;

    // Use this for initialization
    void Start()
    {
        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
    }

    void OnEnable()
    {
        _screen.renderer.material = picMaterial;
        // The first UV coordinate of the screen's tk2dSprite becomes _OffsetX and _OffsetY, with
        // _OffsetScale 0 and _Scale 1.
        _screen.renderer.material.SetFloat("_OffsetX", _screen.GetComponent<tk2dSprite>().GetUvs()[0].x);
        _screen.renderer.material.SetFloat("_OffsetY", _screen.GetComponent<tk2dSprite>().GetUvs()[0].y);
        _screen.renderer.material.SetFloat("_OffsetScale", 0f);
        _screen.renderer.material.SetFloat("_Scale", 1f);

        _bloom = Camera.main.GetComponent<BloomAndLensFlares>();
        // lensflares itself is not set here, so flares stay on or off as earlier settings left
        // them.
        _bloom.lensflareMode = LensflareStyle34.Combined;
        _bloom.bloomThreshhold = 0.7f;
        _bloom.lensflareThreshhold = 0.1f;
        _bloom.bloomIntensity = 0.5f;
        _bloom.lensflareIntensity = 1.5f;
    }

    void OnDisable()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each call moves the threshold by one frame's worth (_fadeSpeed 0.1 × Time.deltaTime). From
    /// 0.7, calls made each frame rise to the 0.75 goal and then target 0.45–0.5, and FadeOut
    /// arriving there targets 0.55–0.6.
    /// </summary>
    public void FadeIn()
    {
        if (_bloom.bloomThreshhold >= _tempGoalAlpha)
        {
            _fadeIn = false;
            _tempGoalAlpha = Random.Range(0.45f, 0.5f);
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
            _tempGoalAlpha = Random.Range(0.55f, 0.6f);
        }
        else
        {
            _bloom.bloomThreshhold -= _fadeSpeed * Time.deltaTime;
        }
    }



}
