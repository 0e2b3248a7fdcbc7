/*
 * Upgrade-level icon in the shop. It draws from an 8-pixel-wide strip on row 8. Left alone it
 * shows column 0, or column 8 when special. While highlighted it ping-pongs through seven columns,
 * offset by 7 when special, at about 30 steps a second. Icons given explanation text through
 * IsSpecial grow on hover and have the scientist speak that text when clicked or when Use is
 * called.
 */
using UnityEngine;

public class PurchaseSprite : MonoBehaviour
{
    protected float frameRate = 0.0334f;
    protected float counter;
    public int frame;
    private Sprite sprite;
    protected bool setup, hilighted;
    protected string abilityText1 = string.Empty;
    protected string abilityText2 = string.Empty;
    protected string abilityText3 = string.Empty;
    protected string abilityText4 = string.Empty;
    public bool isSpecial;
    protected Color specialColor;

    /// <summary>
    /// Fetches the Sprite only once. Hilight and UnHilight call it, so either may run before Start.
    /// </summary>
    protected void Setup()
    {
        if (!setup)
        {
            setup = true;
            sprite = GetComponent<Sprite>();
        }
    }

    public void IsSpecial(string specialText1, string specialText2, string specialText3, string specialText4, bool isSpecial, Color sColor)
    {
        if (hilighted)
        {
            // Matches the frame the Update animation would draw now, so marking an icon special
            // mid-highlight does not jump. For example, frame 3 when special gives column 1+3+7 =
            // 11.
            int i = 1 + (int)Mathf.PingPong(frame, 6) + (isSpecial ? 7 : 0);
            sprite.SetLowerLeftPixel(i * 8, 8);
        }
        else
        {
            int i = 0 + (isSpecial ? 8 : 0);
            sprite.SetLowerLeftPixel(i * 8, 8);
        }
        this.isSpecial = isSpecial;
        abilityText1 = specialText1;
        abilityText2 = specialText2;
        abilityText3 = specialText3;
        abilityText4 = specialText4;
        specialColor = sColor;
    }

    public void Use()
    {
        Scientist.Speak(abilityText1, abilityText2, abilityText3, abilityText4, specialColor);
    }
    
    void OnMouseDown()
    {
        // Only icons whose first explanation line has more than one character, as set through
        // IsSpecial, react to the mouse.
        if (abilityText1.Length > 1)
        {
            Scientist.Speak(abilityText1, abilityText2, abilityText3, abilityText4, specialColor);
        }
    }
    void OnMouseOver()
    {
        if (abilityText1.Length > 1)
        {
            sprite.SetSize(16.5f, 16.5f);
        }
    }
    void OnMouseExit()
    {
        if (abilityText1.Length > 1)
        {
            sprite.SetSize(12.0f, 12.0f);
        }
    }
    public void Hilight()
    {
        Setup();
        hilighted = true;
        // Moves to the first highlight column: pixel 8, or 64 when special.
        sprite.SetLowerLeftPixel(8 + (isSpecial ? 7 : 0) * 8, 8);
    }

    public void UnHilight()
    {
        Setup();
        hilighted = false;
        // Returns to the resting column: pixel 0, or 64 when special.
        sprite.SetLowerLeftPixel(0 + (isSpecial ? 8 : 0) * 8, 8);
    }

    protected void Update()
    {
        float timePassed = Mathf.Clamp(Time.deltaTime, 0, 0.033f);

        if (hilighted)
        {
            counter += timePassed;
            if (counter > frameRate)
            {
                // Subtracting instead of zeroing keeps leftover time, so the step rate stays near
                // one per 0.0334 s.
                counter -= frameRate;
                ++frame;
                int i = 1 + (int)Mathf.PingPong(frame, 6) + (isSpecial ? 7 : 0);
                sprite.SetLowerLeftPixel(i * 8, 8);
            }
        }
    }
}
