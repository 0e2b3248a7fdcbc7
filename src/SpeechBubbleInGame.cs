/*
 * The bros' speech bubble in the launch, plummet and crash scenes. SetText shows a line for a time
 * set by its length, fades it out over its last half second and then hides the object; callers
 * wait for gameObject.active to turn false before giving it the next line. Unlike SpeechText, no
 * key cuts a line short, since Space steers in these scenes.
 */
using UnityEngine;

public class SpeechBubbleInGame : MonoBehaviour {
	protected TextMesh text;
	protected Color color = Color.white;
	/// <summary>
	/// Seconds left for the line; doubled for the text's opacity.
	/// </summary>
	protected float timeLeft;

	/// <summary>
	/// The bros' colours, the ones CrashLander cycles through, by name.
	/// </summary>
	protected static readonly string[] colorNames = { "orange", "pink", "purple", "blue" };
	protected static readonly Color[] colors = {
		new Color(1.0f, 0.3f, 0.0f, 1.0f),
		new Color(1.0f, 0.0f, 0.7f, 1.0f),
		new Color(0.5f, 0.0f, 1.0f, 1.0f),
		new Color(0.0f, 0.4f, 1.0f, 1.0f)
	};

	void Awake() {
		text = GetComponent<TextMesh>();
		// Starts hidden, unless it was inactive in the scene and SetText is what woke it.
		if (timeLeft <= 0) {
			gameObject.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// Shows s for 1.5 s plus 0.06 s per character; "GOOD ONE\nBRO!" (13 characters) stays 2.28 s.
	/// </summary>
	public void SetText(string s) {
		if (text == null) {
			text = GetComponent<TextMesh>();
		}
		text.text = s;
		timeLeft = 1.5f + s.Length * 0.06f;
		ShowColor();
		gameObject.SetActiveRecursively(true);
	}

	/// <summary>
	/// Shows s as SetText(s) does. With pickColor it first takes a bro colour: the one colorName
	/// names, or a random one when the name is empty or unknown.
	/// </summary>
	public void SetText(string s, bool pickColor, string colorName) {
		if (pickColor) {
			int i = System.Array.IndexOf(colorNames, colorName);
			SetColor(colors[i >= 0 ? i : Random.Range(0, colors.Length)]);
		}
		SetText(s);
	}

	public void SetColor(Color c) {
		color = c;
	}

	void Update() {
		timeLeft -= Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		if (timeLeft < 0) {
			gameObject.SetActiveRecursively(false);
		} else {
			ShowColor();
		}
	}

	protected void ShowColor() {
		text.renderer.material.SetColor("_Color", new Color(color.r, color.g, color.b, Mathf.Clamp(timeLeft * 2, 0, 1)));
	}
}
