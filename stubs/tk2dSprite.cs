// Stand-in for 2D Toolkit's sprite renderer (tk2dSprite): it holds its colour, its sprite name and
// its corners in the atlas, and draws nothing.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName;
	// A placeholder sprite spans its whole atlas.
	public Vector2[] uvs = { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) };

	public void SetSprite(string name) { spriteName = name; }
	public Vector2[] GetUvs() { return uvs; }
}
