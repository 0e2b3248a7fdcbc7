/*
 * Space-hook upgrade, with its level kept in TotalScore.spaceHook. On start it marks the sprites
 * for levels 0 and 3 as special, each with a three-line explanation and an empty fourth line. A
 * purchase either shocks the scientist or replays the special explanation before the base purchase
 * runs.
 */
using UnityEngine;

public class AbilityRatingSpaceHook : AbilityRating
{
    protected override void Start()
    {
        base.Start();
        // The hook itself is the very first level, so the first purchase explains swinging instead
        // of shocking.
        purchaseSprites[0].IsSpecial("SPACE HOOK\nUPGRADE...", "ALLOWS\nTHE LANDER\nTO SWING...", "AROUND OBJECTS\nWHEN IN ORBIT", string.Empty, true, shopBackground.colorBack);
        purchaseSprites[3].IsSpecial("GRAPPLING\nCOMBO\nUPGRADE...", "GAIN MORE\nMONEYS BY\nCRASHING INTO...", "OBJECTS IN\nRAPID\nSUCCESSION", string.Empty, true, shopBackground.colorBack);
    }
    public override void Purchase()
    {
        if (CanPurchase())
        {
            // GetDegree is read before base.Purchase, so it indexes the sprite of the level now
            // being bought.
            if (!purchaseSprites[GetDegree()].isSpecial)
            {
                Scientist.ShockScientist("INCREASING\nORBITAL SPACE\nHOOK INTENSITY");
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
        Scientist.Speak("GRAVITY\nDEFYING...", "SPACE DEBRI\nGRAPPLING...", "ORBITAL\nACROBATICS-ING...\nERM...", "LANDER\nHOOK-BEAM?!", shopBackground.colorBack);
    }

    public override int GetDegree()
    {
        return TotalScore.spaceHook;
    }

    public override void IncreaseDegree(int a)
    {
        TotalScore.spaceHook += a;
    }

    public override int GetCost(int degree)
    {
        switch (degree)
        {
            case 0: return 1000;
            case 1: return 3000;
            case 2: return 5000;
            case 3: return 8000;
            case 4: return 12500;
            case 5: return 20000;
            case 6: return 80000;
            default: return -1;
        }
    }
}
