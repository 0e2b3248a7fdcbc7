/*
 * Forwards a click to the linked AbilityRating's GetInfo and sets the info text's colors on hover
 * and exit; Start first sets the text's fade multiplier.
 */
using UnityEngine;
using ExtensionMethods;

public class AbilityInfoButton : MonoBehaviour {
	public AbilityRating abilityRating;	
	public InfoText text;

	void Start () {
		text.SetFadeMultiplier(12f);
	}
	
	void OnMouseDown() {
		abilityRating.GetInfo();
	}

	void OnMouseOver() {
		text.SetColor(new Color(1f,0.9f,0f,1f),Color.white);
	}
	void OnMouseExit() {
		text.SetColor(new Color(1f,0.9f,0f,1f),Color.white);
	}
}
