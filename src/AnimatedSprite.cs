/*
 * Plays a looping strip animation: Start caches the Sprite component, then each Update adds capped
 * frame time and, once it passes frameRate, advances one frame and moves the lower-left pixel
 * along the strip.
 */
using UnityEngine;


public class AnimatedSprite : MonoBehaviour
{

    protected float counter = 0;
    protected int frame = 0;
    public int frames = 5;
    public int offSetUVX = 32;
    public int spriteSizeX = 32;
    public int spriteSizeY = 32;

    protected Sprite sprite;

    protected float frameRate = 0.0667f;

    void Start()
    {
        sprite = GetComponent<Sprite>();
    }

    // Update is called once per frame
    void Update()
    {
        // The 0.033 cap is below frameRate, so one Update advances at most one frame, and long
        // frames slow the animation instead of skipping frames.
        float time = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
        counter += time;
        if (counter > frameRate)
        {
            counter -= frameRate;
            frame++;
            int column = frame % frames;
            sprite.SetLowerLeftPixel(column * spriteSizeX, spriteSizeY);
        }
    }


}
