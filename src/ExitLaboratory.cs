/*
 * Button that leaves the laboratory. It tints itself with the shop's button colour and grows and
 * brightens while hovered. On click it saves TotalScore and then fades to the ship scene.
 */
using UnityEngine;

public class ExitLaboratory : MonoBehaviour
{
    public AbilityRating abilityRating;
    public InfoText abibilityText;
    public ShopBackGround shopBackground;
    public Sprite buttonSprite;
    public Sprite sprite;

	void Start()
    {
        // Replaces whatever Sprite was assigned in the inspector with the one on this object.
        sprite = GetComponent<Sprite>();
        buttonSprite.SetColor(shopBackground.colorButton);
    }

    void OnMouseDown()
    {
        sprite.SetSize(14, 14);
        // Saved before the fade starts, so the purchases made here persist into the next scene.
        TotalScore.Save();
        Fader.nextScene = "ShipScene";
        Fader.FadeSolid();
    }
    void OnMouseOver()
    {
        abibilityText.SetColor(Color.yellow, Color.yellow);
        sprite.SetSize(16.5f, 16.5f);
        sprite.SetColor(new Color(0.382f, 0.382f, 0.382f, 1.0f));
        buttonSprite.SetColor(shopBackground.colorButton * 1.2f);
    }
    void OnMouseExit()
    {
        abibilityText.SetColor(Color.yellow, Color.white);
        sprite.SetSize(14, 14);
        sprite.SetColor(new Color(0.182f, 0.182f, 0.182f, 1.0f));
        abibilityText.SetFadeMultiplier(15.2f);
        buttonSprite.SetColor(shopBackground.colorButton);
    }

    void Update()
    {
    }
}
