/*
 * Drives one six-level shop upgrade. Start finds the ShopBackGround above this object, creates six
 * PurchaseSprite slots and calls Setup. Setup lays the slots out, lights those already bought and
 * shows the next price. Purchase and Sell move the degree by one, adjust TotalScore.score, refresh
 * the money text and rerun Setup. Subclasses bind the degree and prices to other TotalScore fields
 * by overriding GetDegree, IncreaseDegree and GetCost.
 */
using UnityEngine;
using ExtensionMethods;

public class AbilityRating : MonoBehaviour {
	public PurchaseSprite purchaseSprite;
	protected PurchaseSprite[] purchaseSprites;
	public MoneyText moneysText;
	public InfoText costAmountText;
	protected ShopBackGround shopBackground;
	public AudioClip[] purchaseSounds;
	
	// Use this for initialization
	protected virtual void Start () {
		GetShopBackground(this.transform);

		// Six slots match the highest degree of 6 that CanPurchase and Setup allow.
		purchaseSprites = new PurchaseSprite[6];
		for(var i=0; i<purchaseSprites.Length; i++) {
			purchaseSprites[i] = Instantiate(purchaseSprite) as PurchaseSprite;
		}
		Setup();
	}

	// Walks up the parents of the transform until one with a ShopBackGround is found,
	// and keeps that component in shopBackground.
	protected void GetShopBackground(Transform tr) {
		if (tr.GetComponent<ShopBackGround>() != null) {
			shopBackground = tr.GetComponent<ShopBackGround>();
		} else if (tr.parent != null) {
			GetShopBackground(tr.parent);
		}
	}
	
	public virtual void Setup () {
		for(var i=0; i<purchaseSprites.Length; i++) {
			purchaseSprites[i].transform.parent = transform;
			// Slots are placed 13 units apart starting at x = 17, so slot 0 sits at 17 and slot 5
			// at 82.
			purchaseSprites[i].transform.localPosition = new Vector3(17+(i*13), 0, 1);
			
			// Gives slots 0 through 5 the frames 30, 28, 26, 24, 22 and 20.
			purchaseSprites[i].frame = 30-i*2;
			if(CheckAbility(i)) { 
				purchaseSprites[i].Hilight();
			}
			else {
				purchaseSprites[i].UnHilight();	
			}
		}	
		
		// At degree 6 there is no next level, so -1 is passed and SetCostAmountText shows the
		// fully upgraded message instead of a price.
		SetCostAmountText(GetDegree() < 6 ? GetCost(GetDegree()) : -1);
	}

	public virtual bool CanPurchase()
	{
		// The cost is read before the degree check, but at degree 6 the degree < 6 test rejects
		// the purchase whatever GetCost returned.
		var cost = GetCost(GetDegree());
		if(GetDegree() < 6 && TotalScore.score >= cost)
		{
			return true;
		}
		return false;
	}
	
	public virtual void GetInfo() {
	}

	public virtual void Purchase() {
		if(CanPurchase())
		{
			var sound = Sound.GetInstance(); 
			sound.PlaySoundEffect(purchaseSounds,0.2f);

			// The price is read before IncreaseDegree, so the player pays for the level being
			// bought, not the one after it.
			var cost = GetCost(GetDegree());
			IncreaseDegree(1);
			TotalScore.SubtractScore(cost);
			moneysText.SetMoney();
			Setup();
		}
	}
	
	protected void SetCostAmountText(int cost) {
		if(cost < 0)
		{
			costAmountText.SetText("FULLY\nUPGRADED!");
			costAmountText.transform.localScale = Vector3.one * 0.5f;
			costAmountText.SetColor(Color.white, Color.gray);
		}
		else
		{
			costAmountText.transform.localScale = Vector3.one;
			costAmountText.SetText(string.Empty + cost);
		}
	}

	public virtual void Sell()
	{
		// The refund is the price of the level below the current one, which is what the last
		// purchase cost; at degree 0 the guard skips the refund entirely.
		var refundAmount = GetCost(GetDegree()-1);
		if(GetDegree() > 0) {
			IncreaseDegree(-1);
			TotalScore.AddScore(refundAmount);
			moneysText.SetMoney();
			Setup();
		}
	}
	
	public virtual int GetDegree() { return TotalScore.extraCrewMembers; }
	public virtual void IncreaseDegree(int a) { 
		TotalScore.extraCrewMembers += a;
		// Keeps the crew limit equal to the base of 2 plus the extra members bought.
		TotalScore.maxCrewMembers = 2 + TotalScore.extraCrewMembers;
	}
	public virtual int GetCost(int degree) { 		
		if (degree >= 6) return -1;
		// Worked values: degree 0 costs 10000, degree 1 costs 10000+5000+10000 = 25000, degree 2
		// costs 10000+20000+20000+10000 = 60000, and degree 5 costs 195000.
		return 10000 + degree*degree*5000 + degree*10000 + 10000*(degree <= 1 ? 0 : 1);
	}
		
	/// <summary>
	/// Slot i is lit once the degree exceeds i, so degree 3 lights slots 0, 1 and 2.
	/// </summary>
	protected virtual bool CheckAbility(int i) { if (GetDegree() > i) { return true; } return false; }
}
