/*
 * Acts as the buy button for an AbilityRating. A click resets the icon to its resting 14-unit size
 * and calls Purchase. Hovering enlarges and lightens the icon and brightens the button tint taken
 * from the shop background. Leaving restores the resting size, the dark tint and the base button
 * color.
 */
using UnityEngine;
using ExtensionMethods;

public class AbilityPurchase : MonoBehaviour {
	
	public AbilityRating abilityRating;
	public InfoText abibilityText;
	public ShopBackGround shopBackground;

	public Sprite buttonSprite;
	public Sprite sprite;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<Sprite>();
		buttonSprite.SetColor(shopBackground.colorButton);
	}

	void OnMouseDown() {
		sprite.SetSize(14,14);
		abilityRating.Purchase();
	}

 	void OnMouseOver() {
		sprite.SetSize(16.5f,16.5f);
		sprite.SetColor(new Color(0.382f,0.382f,0.382f,1));
		// Multiplying the background's button color by 1.2 makes the hover tint a brighter version
		// of the same hue.
		buttonSprite.SetColor(shopBackground.colorButton*1.2f);
	}
	void OnMouseExit() {
		sprite.SetSize(14,14);
		sprite.SetColor(new Color(0.182f,0.182f,0.182f,1));
		buttonSprite.SetColor(shopBackground.colorButton);
	}

	// Update is called once per frame
	void Update () {
	}
}
