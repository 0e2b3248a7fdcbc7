/*
 * A coloured TextMesh label, and the base of MoneyText. SetColor shows a flash colour at once and
 * then fades it to a target colour; Flicker swaps between two colours until the next SetColor or
 * ChangeColor; ChangeColor moves the shown colour to a new one without a flash. The colour is
 * animated in LateUpdate, so subclasses keep Update for themselves (MoneyText declares its own),
 * and SetCurrentColor is what puts a colour on the mesh, for subclasses to override.
 */
using UnityEngine;

public class InfoText : MonoBehaviour
{
	protected TextMesh text;
	/// <summary>
	/// Colour on the mesh now and the one it moves to. changing stays true until they meet (and for
	/// as long as a flicker runs); after that LateUpdate leaves the mesh alone.
	/// </summary>
	protected Color currentColor = Color.white;
	protected Color targetColor = Color.white;
	protected Color flickerColor1;
	protected Color flickerColor2;
	protected bool flickering;
	protected bool changing;
	protected bool colorSet;
	/// <summary>
	/// Colour units per second, times the fade multiplier: at 1 a fade from magenta to clear takes
	/// one second, at 0.1 ten seconds, and at 12 a twelfth of a second.
	/// </summary>
	protected float changeSpeed = 1.0f;
	protected float fadeMultiplier = 1.0f;
	protected float counter;

	protected virtual void Start()
	{
		// Other scripts may set a colour from their own Start, before this one runs. Only when none
		// was set do later fades start from the colour the mesh already has in the scene.
		if (!colorSet && GetTextMesh() != null)
		{
			currentColor = text.renderer.material.GetColor("_Color");
			targetColor = currentColor;
		}
	}

	public virtual void SetText(string s)
	{
		GetTextMesh().text = s;
	}

	/// <summary>
	/// Shows flash at once, then fades to target. Calling it every frame holds the flash colour.
	/// </summary>
	public void SetColor(Color flash, Color target)
	{
		currentColor = flash;
		targetColor = target;
		changeSpeed = 1.0f;
		flickering = false;
		changing = true;
		colorSet = true;
		SetCurrentColor(flash);
	}

	public void SetFadeMultiplier(float multiplier)
	{
		fadeMultiplier = multiplier;
	}

	/// <summary>
	/// Alternates between a and b every 0.0667 s. Repeated calls only change the two colours, so
	/// calling it every frame keeps the flicker going.
	/// </summary>
	public void Flicker(Color a, Color b)
	{
		flickerColor1 = a;
		flickerColor2 = b;
		flickering = true;
		changing = true;
		colorSet = true;
	}

	/// <summary>
	/// Moves from the colour shown now toward target at speed colour units per second, ending any
	/// flicker.
	/// </summary>
	public void ChangeColor(Color target, float speed)
	{
		targetColor = target;
		changeSpeed = speed;
		flickering = false;
		changing = true;
		colorSet = true;
	}

	public virtual void SetCurrentColor(Color c)
	{
		GetTextMesh().renderer.material.SetColor("_Color", c);
	}

	protected TextMesh GetTextMesh()
	{
		if (text == null)
		{
			text = GetComponent<TextMesh>();
		}
		return text;
	}

	/// <summary>
	/// Moves value toward target by at most step, landing exactly on it.
	/// </summary>
	protected static float Approach(float value, float target, float step)
	{
		return Mathf.Abs(target - value) <= step ? target : value + Mathf.Sign(target - value) * step;
	}

	void LateUpdate()
	{
		if (!changing)
		{
			return;
		}
		float timePassed = Mathf.Clamp(Time.deltaTime, 0, 0.033f);

		if (flickering)
		{
			counter += timePassed;
			currentColor = ((int)(counter / 0.0667f) % 2 == 0) ? flickerColor1 : flickerColor2;
		}
		else
		{
			float step = timePassed * changeSpeed * fadeMultiplier;
			currentColor.r = Approach(currentColor.r, targetColor.r, step);
			currentColor.g = Approach(currentColor.g, targetColor.g, step);
			currentColor.b = Approach(currentColor.b, targetColor.b, step);
			currentColor.a = Approach(currentColor.a, targetColor.a, step);
			changing = !currentColor.Equals(targetColor);
		}
		SetCurrentColor(currentColor);
	}
}
