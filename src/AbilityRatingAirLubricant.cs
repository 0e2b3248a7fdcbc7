/*
 * Ties the six-level shop upgrade to TotalScore.airLubricant with its own price table. After the
 * base Start builds the slots, it marks slots 4 and 1 as special unlocks with four lines of text
 * each. A purchase first either shows a message or uses the special slot, and then hands the
 * charge and level change to the base Purchase.
 */
using UnityEngine;
using ExtensionMethods;


public class AbilityRatingAirLubricant : AbilityRating{
	
	protected override void Start() 
	{
		base.Start();

		// Special slots must be marked here, after base.Start, because the slots do not exist
		// until then.
		purchaseSprites[4].IsSpecial(
			"SKY BOMBING\nUPGRADE...", 
			"ALLOWS\nTHE LANDER\nTO DRILL...", 
			"INTO THE EARTH\nWHEN...", 
			"PLUMMETTING AT\nEXTREME SPEEDS", 
			true,
			shopBackground.colorBack
		);
		purchaseSprites[1].IsSpecial(
			"SKY SCORING\nUPGRADE...", 
			"EARN POINTS\nWHILE HURTLING\nUPWARDS,", 
			"AFTER BEING\nBLASTED INTO\nTHE AIR.", 
			"HIGHER\nALTITUDES REAP\nGREATER REWARDS.", 
			true,
			shopBackground.colorBack
		);
	}
	
	public override void Purchase() 
	{
		if(CanPurchase())
		{
			// The slot at the current degree is the level about to be bought, and CanPurchase has
			// already guaranteed the degree is below 6, so the index stays within 0 to 5.
			if(!purchaseSprites[GetDegree()].isSpecial)
				Scientist.ShockScientist("DECREASING\nAIR RESISTANCE!");
			else
				purchaseSprites[GetDegree()].Use();
		}
		// The base Purchase checks CanPurchase again and only then plays the sound, charges the
		// price and raises the level, so the message always comes before the level changes.
		base.Purchase();
	}

	// description of what this class does
	public override void GetInfo() {
		Scientist.Speak(
			"TECHNOLOGICALLY\nADVANCED...",  
			"FRICTION\nREDUCING...", 
			"HEAT\nINHIBITING...", 
			"LANDER\nLUBRICANT!",  
			shopBackground.colorBack
		);
	}

	// the level the player is at (0 through 6) for this upgrade
	public override int GetDegree() { return TotalScore.airLubricant; }

	// works for sold upgrades (-1 through -6) by subtracting negative values
	public override void IncreaseDegree(int a) { 
		TotalScore.airLubricant += a;
	}

	/// <summary>
	/// Prices per level bought. Sell refunds the entry one below the current degree, so selling at
	/// degree 3 returns 10000.
	/// </summary>
	public override int GetCost(int degree) { 
		switch (degree)
		{
		    case (0):
		        return 3500;
		    case (1):
		        return 7500;
		    case (2):
		        return 10000;
		    case (3):
		        return 15000;
		    case (4):
		        return 20000;
		    case (5):
		        return 30000;
		    case (6):
		        return 100000;
		    default: 
		    	return -1;
		}
	}
}
