/*
 * Ties the six-level shop upgrade to TotalScore.bouncyLander with its own price table. Slots 1 and
 * 5 are marked as special unlocks once the base Start has created them. A valid purchase first
 * shows the bounciness message or uses the special slot at the current level, and then the base
 * Purchase charges and raises the level.
 */
using UnityEngine;
using ExtensionMethods;

public class AbilityRatingBounciness : AbilityRating{
	
	protected override void Start() 
	{
		base.Start();

		// Slot 1 is the level bought when the degree goes from 1 to 2, and slot 5 is the final
		// level.
		purchaseSprites[1].IsSpecial(
			"SURFACE\nDEVASTATION\nUPGRADE...", 
			"ELIMINATE GROUND\nTARGETS IN RAPID\nSUCCESSION...", 
			"THE MORE TARGETS\nYOU DESTROY\nCONSECUTIVELY...", 
			"THE GREATER\nTHE PROFITS.", 
			true,
			shopBackground.colorBack
		);
		purchaseSprites[5].IsSpecial(
			"AIR SMASH\nUPGRADE...", 
			"ADDS VIOLENT\nEXPLOSIVE\nFORCE...", 
			"TO OTHERWISE\nANTICLIMATIC\nCOLLISIONS WITH...", 
			"THE SURFACE\nOF THE\nPLANET.", 
			true,
			shopBackground.colorBack
		);
	}	
	
	public override void Purchase() 
	{
		if(CanPurchase())
		{
			// CanPurchase keeps the degree below 6 here, so the slot lookup cannot go past index
			// 5.
			if(!purchaseSprites[GetDegree()].isSpecial)
				Scientist.ShockScientist("INCREASING THE\nLANDER'S\nBOUNCINESS!");
			else
				purchaseSprites[GetDegree()].Use();
		}
		// Runs even when CanPurchase failed, but the base Purchase repeats the check and then does
		// nothing.
		base.Purchase();
	}

	// description of what this class does
	public override void GetInfo() {
		Scientist.Speak(
			"UNSPEAKABLY\nTRENDY...",  
			"SPRINGINESS\nINCREASING...", 
			"COLLISION\nMAGNIFYING...", 
			"ELASTIC\nLANDER\nUPGRADES!",  
			shopBackground.colorBack
		);
	}

	// the level the player is at (0 through 6) for this upgrade
	public override int GetDegree() { return TotalScore.bouncyLander; }

	// works for sold upgrades (-1 through -6) by subtracting negative values
	public override void IncreaseDegree(int a) { 
		TotalScore.bouncyLander += a;
	}

	/// <summary>
	/// Cheaper table than the other upgrades: the full run of levels 0 to 5 costs 72500. Selling at
	/// degree 2 refunds 5000.
	/// </summary>
	public override int GetCost(int degree) { 
		switch (degree)
		{
		    case (0):
		        return 2500;
		    case (1):
		        return 5000;
		    case (2):
		        return 10000;
		    case (3):
		        return 12500;
		    case (4):
		        return 17500;
		    case (5):
		        return 25000;
		    case (6):
		        return 50000;
		    default: 
		    	return -1;
		}
	}
}
