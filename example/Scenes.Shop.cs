using UnityEngine;

static partial class Scenes {

	// The laboratory: the scientist's lecture, then the upgrade menus and the way out.
	static void Shop() {
		float half = 50f * Screen.width / Screen.height;
		Camera camera = MainCamera(50, half, 0);
		Transform background = Obj("Background", half, 0, 20).transform;
		background.gameObject.AddComponent<Sprite>();

		// Built before the ShopController so that, on a Space press, the old line is dropped before the next is said.
		GameObject body = Obj("Scientist");
		body.AddComponent<Sprite>();
		Scientist scientist = body.AddComponent<Scientist>();
		scientist.speech = Clips("speech", 3);
		scientist.shock = Clips("shock", 2);
		scientist.blinker = Add<ScientistBlink>("ScientistEye", 0, 4, -1, body.transform);
		scientist.blinker.gameObject.AddComponent<Sprite>();
		scientist.speechText = ShopSpeech("ScientistSpeech", -30, 42, body.transform);
		scientist.otherSpeechText = ShopSpeech("ScientistLecture", -30, 28, body.transform);

		ShopController shop = Add<ShopController>("ShopController");
		shop.scientist = scientist;
		shop.background = background;
		shop.titleText = ShopLabel("Title", 4, 46);
		shop.moneysText = ShopLabel("Moneys", 64, 46);

		// The counter writes its seven digits on seven meshes of its own.
		MoneyText money = Add<MoneyText>("MoneyText", 84, 46, -5);
		money.textMeshes = new TextMesh[7];
		for (int i = 0; i < money.textMeshes.Length; i++) {
			money.textMeshes[i] = Text(Obj("Digit" + i, i * 4, 0, 0, money.transform), "0");
		}

		PurchaseSprite icon = Add<PurchaseSprite>("PurchaseSprite");
		icon.gameObject.AddComponent<Sprite>();
		icon.gameObject.AddComponent<ShopIconName>();
		Prefab(icon);

		ShopBackGround upper = ShopMenu("UpgradesTop", 22, 40, 3, camera, new Color(0.2f, 0.3f, 0.6f, 1));
		ShopUpgrade<AbilityRatingCrew>(upper, 0, "Crew", "EXTRA\nCREW", icon, money);
		ShopUpgrade<AbilityRatingBounciness>(upper, 1, "Bounciness", "BOUNCY\nLANDER", icon, money);
		ShopUpgrade<AbilityRatingAirLubricant>(upper, 2, "AirLubricant", "AIR\nLUBRICANT", icon, money);
		ShopBackGround lower = ShopMenu("UpgradesBottom", -20, 40, 3, camera, new Color(0.5f, 0.2f, 0.4f, 1));
		ShopUpgrade<AbilityRatingHandCream>(lower, 0, "HandCream", "HAND\nCREAM", icon, money);
		AbilityInfoButton seagulls = ShopUpgrade<AbilityRatingSeagulls>(lower, 1, "Seagulls", "SEAGULL\nPHEREMONES", icon, money);
		((AbilityRatingSeagulls)seagulls.abilityRating).seagullText = seagulls.text;
		ShopUpgrade<AbilityRatingSpaceHook>(lower, 2, "SpaceHook", "SPACE\nHOOK", icon, money);

		ShopBackGround exitMenu = ShopMenu("ExitMenu", -45, 8, 1, camera, new Color(0.3f, 0.3f, 0.3f, 1));
		ExitLaboratory exit = Add<ExitLaboratory>("ExitLaboratory", 0, 0, -4, exitMenu.transform);
		exit.gameObject.AddComponent<Sprite>();
		exit.shopBackground = exitMenu;
		exit.buttonSprite = Add<Sprite>("Button", 0, 0, 1, exit.transform);
		exit.abibilityText = ShopLabel("ExitText", 0, 0, exit.transform, "EXIT");
		exitMenu.titleTextRight = new Transform[] { exit.transform };

		shop.menus = new ShopBackGround[] { upper, lower, exitMenu };
		Basics();
	}

	// Names each level icon that an upgrade clones after the upgrade and the level (IconSpaceHook0 to IconSpaceHook5),
	// so that a player can click a special one; AbilityRating places icon i at local x 17 + 13i under RatingKEY.
	class ShopIconName : MonoBehaviour {
		void Start() {
			name = "Icon" + transform.parent.name.Substring(6) + Mathf.RoundToInt((transform.localPosition.x - 17) / 13);
		}
	}

	// A balloon line of the scientist (it hides itself on Awake, so it is built active).
	static SpeechText ShopSpeech(string name, float x, float y, Transform parent) {
		GameObject go = Obj(name, x, y, -2, parent);
		Text(go);
		SpeechText speech = go.AddComponent<SpeechText>();
		speech.baloon = Add<Sprite>(name + "Balloon", 0, 0, 1, go.transform);
		return speech;
	}

	// An InfoText on its own TextMesh.
	static InfoText ShopLabel(string name, float x, float y, Transform parent = null, string text = "") {
		GameObject go = Obj(name, x, y, -5, parent);
		Text(go, text);
		return go.AddComponent<InfoText>();
	}

	// A panel at the camera's centre; ShopBackGround lays out its rows and places the row ends.
	static ShopBackGround ShopMenu(string name, float y, int size, int splits, Camera camera, Color color) {
		ShopBackGround menu = Add<ShopBackGround>(name, camera.transform.position.x, y, 0);
		menu.mainCamera = camera;
		menu.size = size;
		menu.splits = splits;
		menu.colorBack = color;
		menu.colorOutline = color * 0.6f;
		menu.colorButton = color * 1.3f;
		menu.back = Add<Sprite>("Back", 0, 0, 0, menu.transform);
		menu.outline = Add<Sprite>("Outline", 0, 0, -1, menu.transform);
		menu.inner = Add<Sprite>("Inner", 0, 0, -2, menu.transform);
		menu.titleTextLeft = new Transform[splits];
		menu.titleTextRight = new Transform[splits];
		return menu;
	}

	// One upgrade row: its name (click: the scientist describes it), its level icons, and the buy button with the cost.
	static AbilityInfoButton ShopUpgrade<T>(ShopBackGround menu, int row, string key, string label, PurchaseSprite icon, MoneyText money) where T : AbilityRating {
		float y = (menu.size - 4f) / menu.splits * ((menu.splits - 1) / 2f - row);
		T rating = Add<T>("Rating" + key, -44, y, -4, menu.transform);
		rating.purchaseSprite = icon;
		rating.moneysText = money;
		rating.purchaseSounds = Clips("purchase", 2);

		AbilityInfoButton info = ShopLabel("Info" + key, 0, 0, menu.transform, label).gameObject.AddComponent<AbilityInfoButton>();
		info.abilityRating = rating;
		info.text = info.GetComponent<InfoText>();
		menu.titleTextLeft[row] = info.transform;

		AbilityPurchase buy = Add<AbilityPurchase>("Buy" + key, 0, 0, 0, menu.transform);
		buy.gameObject.AddComponent<Sprite>();
		buy.abilityRating = rating;
		buy.shopBackground = menu;
		buy.buttonSprite = Add<Sprite>("Button", 0, 0, 1, buy.transform);
		rating.costAmountText = ShopLabel("Cost" + key, 0, 0, buy.transform);
		menu.titleTextRight[row] = buy.transform;
		return info;
	}
}
