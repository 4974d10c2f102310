// Stand-ins for the camera image effects (bloom and lens flares, vortex, blur, gamma correction):
// they hold their fields, and nothing is drawn.
using UnityEngine;

public enum LensflareStyle34 { Ghosting, Anamorphic, Combined }

public class BloomAndLensFlares : MonoBehaviour
{
	public bool lensflares;
	public LensflareStyle34 lensflareMode;
	public float bloomThreshhold = 0.5f, lensflareThreshhold = 0.3f, bloomIntensity = 1f, lensflareIntensity = 1f;
}

public class VortexEffect : MonoBehaviour
{
	public float angle;
}

public class BlurEffect : MonoBehaviour
{
	public int iterations = 3;
	public float blurSpread = 0.6f;
}

public class GammaCorrection : MonoBehaviour
{
	public Color color;
	public Shader overlayShader;
}
