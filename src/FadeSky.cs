/*
 * Moves alpha toward 0 or 1 each frame depending on the fading flag and pushes it to the sprite's
 * colour, while FadeIn and FadeOut only set the flag and reactivate the object.
 */
using UnityEngine;

public class FadeSky : MonoBehaviour {

	private float counter;
	protected Sprite sprite;
	protected bool fading;
	public float alpha = 3;

	public void FadeIn()
	{
		this.fading = false;

		this.gameObject.SetActiveRecursively(true);
	}

	public void FadeOut()
	{
		this.fading = true;

		if (this.alpha > 0)
	 	   this.gameObject.SetActiveRecursively(true);
	}

	// Use this for initialization
	private void Start () { 
		this.sprite = GetComponent<Sprite>();
	}
	
	// Update is called once per frame
	private void Update () {
		// With slow framerates, simulate a 30 fps minimum.
		float delta = Mathf.Clamp(Time.deltaTime, 0.0f, 0.033f);

		// Fade out
		if (this.fading)
		{
			this.counter += delta;
			// Alpha changes by twice the capped delta, so a fade from 1 to 0 takes 0.5 seconds.
			this.alpha -= delta * 2;

			if (this.alpha <= 0)
			{
				this.alpha = 0;
				// An inactive object gets no Update calls until FadeIn or FadeOut reactivates it.
				this.gameObject.SetActiveRecursively(false);
			}
			else
				this.sprite.SetColor(new Color(1, 1, 1, alpha));
		}

		// Fade in
		else if (this.alpha < 1)
		{
			this.alpha += delta * 2;

			if (this.alpha >= 1)
			{
				this.alpha = 1;
			}

			this.sprite.SetColor(new Color(1, 1, 1, alpha));
		}
	}
}
