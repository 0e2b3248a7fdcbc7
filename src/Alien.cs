/*
 * One of the two aliens who brief the bros in the ship. It animates like the shop's Scientist:
 * Update steps the body every 0.0667 s according to actionType, on the sprite row chosen by
 * alienNumber. Columns 0 to 2 breathe while idle, 3 to 5 are mouth shapes and 6 to 8 close the
 * eyes. Talk shows a line in the alien's balloon and moves the mouth for a time set by the line's
 * length; Blink closes the eyes once. Both fall back to Idle, which blinks by itself every one to
 * five seconds.
 */
using UnityEngine;

public class Alien : MonoBehaviour
{
	public AlienActions actionType = AlienActions.None;
	public int alienNumber;
	public int frame;
	public SpeechText speechText;
	public Color speechColor = Color.white;
	public AudioClip[] speech;
	protected Sprite sprite;
	protected float counter;
	protected float blinkCounter;
	protected float speechTime;
	protected int actionFrames;
	protected float frameRate = 0.0667f;
	/// <summary>
	/// The line Talk hands to the balloon in LateUpdate, and for how long; a time of 0 means none.
	/// </summary>
	protected string line = string.Empty;
	protected float lineTime;

	void Awake()
	{
		// Cached here rather than in Start, because AliensControl.BlinkAliens activates the alien
		// and calls Blink before Start has run.
		sprite = GetComponent<Sprite>();
	}

	void Start()
	{
		// A Blink or Talk that came before Start keeps going.
		if (actionType == AlienActions.None)
		{
			Idle();
		}
	}

	public void Idle()
	{
		// A negative start delays the next blink, which fires once the counter passes 1: between 1
		// and 5 seconds from now.
		blinkCounter = -Random.value * 4.0f;
		frame = 0;
		sprite.SetLowerLeftPixel(0, 64 + alienNumber * 64);
		actionType = AlienActions.Idle;
	}

	public void Blink()
	{
		actionType = AlienActions.Blink1;
		actionFrames = 5;
		frame = 0;
		counter = 0.0f;
		sprite.SetLowerLeftPixel(6 * 32, 64 + alienNumber * 64);
	}

	/// <summary>
	/// Says s: the balloon shows it for 1.7 s plus 0.06 s per character (a 10-character line stays
	/// 2.3 s, which is returned), and the mouth moves for 6 steps plus 0.6 per character.
	/// </summary>
	public float Talk(string s)
	{
		actionType = AlienActions.Talk;
		actionFrames = 6 + (int)(s.Length * 0.6f);
		frame = 0;
		counter = 0.0f;
		speechTime = 0.0f;
		sprite.SetLowerLeftPixel(3 * 32, 64 + alienNumber * 64);
		line = s;
		lineTime = 1.7f + s.Length * 0.06f;
		return lineTime;
	}

	void LateUpdate()
	{
		// The line goes to the balloon after every Update of the frame. A Space press that brought
		// this line has then already been seen by SpeechText, which skips the line on show when it
		// sees Space, so it hides the old line and not this new one.
		if (lineTime > 0)
		{
			speechText.SetColor(speechColor);
			speechText.SetText(line, lineTime);
			lineTime = 0;
		}
	}

	void Update()
	{
		float timePassed = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
		counter += timePassed;
		if (actionType == AlienActions.Idle)
		{
			blinkCounter += timePassed;
		}
		else if (actionType == AlienActions.Talk)
		{
			speechTime -= timePassed;
			if (speechTime < 0)
			{
				// A syllable every 0.1 to 0.15 s while the mouth moves.
				speechTime = 0.1f + Random.value * 0.05f;
				Sound.GetInstance().PlaySoundSpeech(speech, 0.2f, 1, 0.1f);
			}
		}

		if (counter > frameRate)
		{
			counter -= frameRate;
			++frame;
			if (actionType == AlienActions.Idle)
			{
				if (blinkCounter > 1.0f)
				{
					Blink();
				}
				else
				{
					// Breathes through columns 0, 1, 2, 1, 0, holding each for four steps.
					int i = (int)Mathf.PingPong(frame / 4, 2);
					sprite.SetLowerLeftPixel(i * 32, 64 + alienNumber * 64);
				}
			}
			else if (actionType == AlienActions.Blink1)
			{
				if (frame > actionFrames)
				{
					Idle();
				}
				else
				{
					// PingPong(frame, 3) - 1, clamped, steps through columns 6, 7, 8, 7, 6.
					int i = 6 + (int)Mathf.Clamp(Mathf.PingPong(frame, 3) - 1, 0, 2);
					sprite.SetLowerLeftPixel(i * 32, 64 + alienNumber * 64);
				}
			}
			else if (actionType == AlienActions.Talk)
			{
				if (frame > actionFrames)
				{
					Idle();
				}
				else
				{
					int i = 3 + Random.Range(0, 3);
					sprite.SetLowerLeftPixel(i * 32, 64 + alienNumber * 64);
				}
			}
		}
	}
}
