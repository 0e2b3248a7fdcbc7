/*
 * Holds one named texture-frame animation's frames, UV rectangles, looping options and frame rate.
 */
using UnityEngine;

[System.Serializable]
public class TextureAnim
{
	public string	name;
	public int		loopCycles;
	public bool		loopReverse;
	public UVAnimation.ANIM_END_ACTION onAnimEnd;
	public Texture2D[]	frames;
    [HideInInspector]
	public Rect[]		frameUVs;
    public float framerate = 15.0f;
}
