/*
 * Seagull-pheromone upgrade, with its level kept in TotalScore.seagullPheremones. On start it
 * relabels its ability text once any level is owned, and it marks the sprites for levels 1 and 4
 * as special, with four-line explanations. A purchase of a plain level shocks the scientist. A
 * purchase of a special level replays that sprite's explanation through Scientist.Speak.
 */
using UnityEngine;

public class AbilityRatingSeagulls : AbilityRating
{
    public InfoText seagullText;
    
    protected override void Start()
    {
        base.Start();
        // Only relabels once at least one level is owned; at level 0 the text is left as it is.
        if (GetDegree() > 0)
        {
            seagullText.SetText("SEAGULL\n(AND MISSILE)\nPHEREMONES");
        }
        // Index 1 is the second level bought and index 4 the fifth, since the array is indexed by
        // the level before purchase.
        purchaseSprites[1].IsSpecial("SEAGULL\nSLAUGHTER\nCONTEST...", "EARN MONEYS\nBY CHAINING SEAGULL\nDEATHS TOGETHER...", "THE LONGER\nYOUR CHAIN...", "THE GREATER\nTHE PROFITS", true, shopBackground.colorBack);
        purchaseSprites[4].IsSpecial("STUNT MACHINE\nUPGRADE...", "EARN MONEYS\nBY NARROWLY\nMISSING OBJECTS...", "WHILE PLUMMETING\nTOWARDS THE\nPLANET...", "CHAINING MULTIPLE\nDODGES EARNS\nMORE MONEYS!", true, shopBackground.colorBack);
    }
    public override void Purchase()
    {
        if (CanPurchase())
        {
            // Runs before base.Purchase, so GetDegree is the level about to be bought; buying
            // level 1 therefore plays the chaining explanation.
            if (!purchaseSprites[GetDegree()].isSpecial)
            {
                Scientist.ShockScientist("INCREASING\nSEAGULL\nATTRACTIVENESS!");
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
        Scientist.Speak("STATE OF\nTHE ART...", "SEAGULL\nENTICING...", "PHEREMONE\nRELEASING...", "EXPEREMENTAL\nLANDER\nMEDICATION!", shopBackground.colorBack);
    }

    public override int GetDegree()
    {
        return TotalScore.seagullPheremones;
    }

    public override void IncreaseDegree(int a)
    {
        TotalScore.seagullPheremones += a;
    }

    public override int GetCost(int degree)
    {
        switch (degree)
        {
            case 0: return 6000;
            case 1: return 8000;
            case 2: return 12000;
            case 3: return 16000;
            case 4: return 20000;
            case 5: return 30000;
            case 6: return 60000;
            default: return -1;
        }
    }
}
