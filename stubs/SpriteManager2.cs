// Stand-in for the three types used from SpriteManager 2 (a paid Unity sprite package that can't be had):
// a Sprite only keeps the colour, size and lower-left pixel set on it; nothing is drawn.
using UnityEngine;

public class Sprite : MonoBehaviour
{
	public Color color = Color.white;
	public float width;
	public float height;
	public Vector2 lowerLeftPixel;

	public void SetColor(Color c) { color = c; }

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public void SetLowerLeftPixel(int x, int y) { lowerLeftPixel = new Vector2(x, y); }
}

public class SpriteBaseMirror
{
	public SpriteBaseMirror() { }
}

public class UVAnimation
{
	public enum ANIM_END_ACTION
	{
		Do_Nothing,
		Revert_To_Static,
		Play_Default_Anim,
		Hide,
		Deactivate,
		Destroy
	}
}
