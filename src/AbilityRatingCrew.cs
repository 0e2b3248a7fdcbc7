/*
 * Crew upgrade that keeps TotalScore.maxCrewMembers at 2 plus the extra crew bought, with its own
 * price table. Because it has no special slots, a purchase always announces the new crew total.
 * Its info speech alternates between two scripts.
 */
using UnityEngine;
using ExtensionMethods;

public class AbilityRatingCrew : AbilityRating{
	
	/// <summary>
	/// This counter is static, so all crew buttons share it and the alternation carries over
	/// between scenes.
	/// </summary>
	protected static int infoCount;

	protected override void Start() 
	{
		base.Start();
	}
	
	public override void Purchase() 
	{
		if(CanPurchase())
		{
			// The announced total is computed before base.Purchase raises the count, hence the +1:
			// with 0 extra crew it announces 3.
			if(!purchaseSprites[GetDegree()].isSpecial)
				Scientist.ShockScientist("TOTAL CREW\nINCREASED\nTO "+(2 + TotalScore.extraCrewMembers + 1));
			else
				purchaseSprites[GetDegree()].Use();
		}
		base.Purchase();
	}

	// description of what this class does
	public override void GetInfo() {
		infoCount++;
		// The first call makes the count 1, which is odd, so the first script is shown first and
		// the two scripts then take turns.
		if(infoCount % 2 == 1)
			Scientist.Speak(
				"CUSTOMLY\nGROWN...",  
				"UNCOMFORTABLY\nMOTIVATED...", 
				"SURVIVAL\nINSTINCTS\nLACKING...", 
				"CREW\nSUPPLIES!",  
				shopBackground.colorBack
			);
		else
			Scientist.Speak(
				"HAND-PICKED...",  
				"ENDLESSLY\nREPLACEABLE..", 
				"SUICIDE CREWS!\nCOMES IN BOTH...", 
				"MAGENTA AND\nYELLOW SHORTS!",  
				shopBackground.colorBack
			);
	}

	// the level the player is at (0 through 6) for this upgrade
	public override int GetDegree() { return TotalScore.extraCrewMembers; }

	// works for sold upgrades (-1 through -6) by subtracting negative values
	public override void IncreaseDegree(int a) { 
		TotalScore.extraCrewMembers += a;
		TotalScore.maxCrewMembers = 2 + TotalScore.extraCrewMembers;
	}

	/// <summary>
	/// Price per extra crew member; buying all six costs 122500.
	/// </summary>
	public override int GetCost(int degree) { 
		switch (degree)
		{
		    case (0):
		        return 2500;
		    case (1):
		        return 7500;
		    case (2):
		        return 12500;
		    case (3):
		        return 20000;
		    case (4):
		        return 30000;
		    case (5):
		        return 50000;
		    case (6):
		        return 125000;
		    default: 
		    	return -1;
		}
	}
}
