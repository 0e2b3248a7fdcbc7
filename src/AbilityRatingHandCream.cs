/*
 * Hand-cream upgrade in the shop, with its level kept in TotalScore.handCream. Buying a level
 * either shocks the scientist with a line about high-five resistance or, if that level's purchase
 * sprite is marked special, makes the scientist explain it. Costs climb across seven levels.
 */
using UnityEngine;

public class AbilityRatingHandCream : AbilityRating
{
    public override void Purchase()
    {
        if (CanPurchase())
        {
            // Checked before base.Purchase is called, so GetDegree still returns the level being
            // bought and picks that level's sprite.
            if (!purchaseSprites[GetDegree()].isSpecial)
            {
                Scientist.ShockScientist("INCREASING\nHIGH-FIVE\nDAMAGE\nRESISTANCE");
            }
            else
            {
                purchaseSprites[GetDegree()].Use();
            }
        }
        base.Purchase();
    }

    public override void GetInfo()
    {
        Scientist.Speak("SPACIALLY\nAUGMENTED...", "TRAUMA\nNULLIFYING...", "BRO LOVE\nMAGNIFYING...", "MANLY HAND\nOINTMENT!", shopBackground.colorBack);
    }

    public override int GetDegree()
    {
        return TotalScore.handCream;
    }

    public override void IncreaseDegree(int a)
    {
        TotalScore.handCream += a;
    }

    public override int GetCost(int degree)
    {
        switch (degree)
        {
            case 0: return 2000;
            case 1: return 4000;
            case 2: return 8000;
            case 3: return 12500;
            case 4: return 25000;
            case 5: return 37500;
            case 6: return 55000;
            default: return -1;
        }
    }
}
