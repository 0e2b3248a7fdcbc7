/*
 * Eye overlay for the scientist. Each Blink call plays an eight-step strip at 0.0667 s per step
 * once from the start, then stops. Blinking again restarts it.
 */
using UnityEngine;

public class ScientistBlink : MonoBehaviour
{
    protected float frameRate = 0.0667f;
    protected bool blinking;
    protected float counter;
    public int frame;
    protected Sprite sprite;

    void Start()
    {
        sprite = GetComponent<Sprite>();
        sprite.SetLowerLeftPixel(0, 8);
    }

    public void Blink()
    {
        frame = 0;
        blinking = true;
        counter = 0.0f;
        sprite.SetLowerLeftPixel(0, 8);
    }

    void Update()
    {
        float timePassed = Mathf.Clamp(Time.deltaTime, 0, 0.033f);

        if (blinking)
        {
            counter += timePassed;
            if (counter > frameRate)
            {
                counter -= frameRate;
                ++frame;
                int i = frame % 8;
                sprite.SetLowerLeftPixel(i * 8, 8);
                // At frame 8, i wraps to column 0, so the strip ends on the same open-eye column
                // it starts on.
                if (frame >= 8)
                {
                    blinking = false;
                }
            }
        }
    }
}
