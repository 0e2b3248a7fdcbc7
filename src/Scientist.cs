using UnityEngine;

/// <summary>
/// Shop scientist. A single instance, set in Start, serves the static Speak and ShockScientist
/// calls, which do nothing until it exists. Update steps the body animation every 0.0667 s
/// according to actionType. Talk and Shock last a set number of steps and then fall back to Idle.
/// While talking it plays speech sounds, and it triggers the separate ScientistBlink roughly every
/// one to six seconds.
/// </summary>
public class Scientist : MonoBehaviour
{
    public static Scientist instance;
    public AlienActions actionType = AlienActions.Respawn;
    protected float counter;
    public int frame;
    protected Sprite sprite;
    public int alienNumber;
    protected int actionFrames;
    public SpeechText speechText;
    public SpeechText otherSpeechText;
    protected float frameRate = 0.0667f;
    protected float blinkCounter;
    public ScientistBlink blinker;
    public AudioClip[] speech;
    public AudioClip[] shock;
    protected float speechTime = 0.0f;
    private string speech1, speech2, speech3 = string.Empty;

    void Awake()
    {
        // Places the scientist at x = 0.8 × width × 100 / height; for example, 1920×1080 gives
        // about 142.2.
        transform.position = new Vector3(Screen.width * 0.8f * 100.0f / Screen.height, -20.0f, 0.0f);
    }

    void Start()
    {
        sprite = GetComponent<Sprite>();
        Idle();
        instance = this;
    }

    public static void Speak(string speech1, string speech2, string speech3, string speech4, Color c)
    {
        if (instance != null)
        {
            instance.speechText.SetColor(c);
            instance.speechText.SetText(speech1, speech2, speech3, speech4);
            // Talk time grows by 0.06 s per character of the first line. "STATE OF\nTHE ART..."
            // has 19 characters, so it gives 0.7 + 1.14 = 1.84 s.
            instance.Talk(0.7f + speech1.Length * 0.06f);
        }
    }

    void Respawn()
    {
        sprite.SetLowerLeftPixel(0, 192 + alienNumber * 64);
        actionType = AlienActions.Respawn;
    }

    public void Idle()
    {
        // A negative start delays the next blink: Update fires it once this passes 1, so it waits
        // between 1 and 4 seconds.
        blinkCounter = -Random.value * 3.0f;
        frame = 0;
        // With frame 0 this is PingPong 0, minus 1, clamped to column 0.
        int i = (int)Mathf.Clamp(Mathf.PingPong(frame, 4) - 1, 0, 2);
        sprite.SetLowerLeftPixel(i * 32, 64 + alienNumber * 64);
        actionType = AlienActions.Idle;
    }

    public static void ShockScientist()
    {
        if (instance != null)
        {
            instance.Shock();
        }
    }

    public static void ShockScientist(string s)
    {
        if (instance != null)
        {
            instance.Shock();
            instance.speechText.SetColor(Color.gray);
            // The shout goes on the second of four lines, in grey.
            instance.speechText.SetText(0.4f, string.Empty, s, string.Empty, string.Empty);
        }
    }

    public void Shock()
    {
        int i = 9;
        // Random.Range with ints excludes the upper bound, so the shock lasts 22 to 33 steps.
        actionFrames = 22 + Random.Range(0, 12);
        sprite.SetLowerLeftPixel(i * 32, 64);
        actionType = AlienActions.Blink2;
        blinker.Blink();
        // Starts between 0 and 1, so a blink can fire within a second of the shock.
        blinkCounter = Random.value;
        frame = 0;
    }

    public void Blink()
    {
        blinker.Blink();
    }

    public void Talk(float time)
    {
        actionType = AlienActions.Talk;
        // Converts seconds to animation steps with up to 0.3 s trimmed, so the mouth stops just
        // before the text time ends; 1.84 s gives about 23 to 26 steps.
        actionFrames = (int)((time - 0.1f - Random.value * 0.2f) / frameRate);
        sprite.SetLowerLeftPixel((2 + Random.Range(0, 3)) * 32, 64);
        counter = 0.0f;
        frame = 0;
    }

    public float Talk(string s)
    {
        actionType = AlienActions.Talk;
        actionFrames = 6 + (int)(s.Length * 0.6f);
        frame = 0;
        sprite.SetLowerLeftPixel(3 * 32, 64);
        // 1.7 s plus 0.06 s per character; a 10-character line gives 2.3 s, which is returned to
        // the caller.
        float time = 1.7f + s.Length * 0.06f;
        otherSpeechText.SetText(s, time);
        counter = 0.0f;
        otherSpeechText.SetColor(new Color(0.22f, 0.22f, 0.22f, 1));
        return time;
    }

    public float Talk(string s, Color c)
    {
        actionType = AlienActions.Talk;
        actionFrames = 6 + (int)(s.Length * 0.6f);
        frame = 0;
        sprite.SetLowerLeftPixel(3 * 32, 64);
        float time = 1.7f + s.Length * 0.06f;
        otherSpeechText.SetText(s, time);
        counter = 0.0f;
        otherSpeechText.SetColor(c);
        return time;
    }
    void Update()
    {
        float timePassed = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
        counter += timePassed;
        blinkCounter += timePassed;
        if (actionType == AlienActions.Talk)
        {
            speechTime -= timePassed;
            if (speechTime < 0)
            {
                // Repeats a speech sound every 0.1 to 0.15 s for as long as the state is Talk.
                speechTime = 0.1f + Random.value * 0.05f;
                Sound s = Sound.GetInstance();
                s.PlaySoundSpeech(speech, 0.2f, 1, 0.1f);
            }
        }

        if (counter > frameRate)
        {
            counter -= frameRate;
            // A blink takes the whole step, so the body frame does not advance on that tick.
            if (blinkCounter > 1.0f)
            {
                blinkCounter = -Random.value * 5.0f;
                Blink();
            }
            else
            {
                if (actionType == AlienActions.Respawn)
                {
                    ++frame;
                    if (frame > 10)
                    {
                        Idle();
                    }
                    else
                    {
                        sprite.SetLowerLeftPixel(frame * 32, 64);
                    }
                }
                else if (actionType == AlienActions.Idle)
                {
                    ++frame;
                    // The idle loop cycles columns 16 to 23 endlessly.
                    int i = 16 + frame % 8;
                    sprite.SetLowerLeftPixel(i * 32, 64);
                }
                else if (actionType == AlienActions.Blink1)
                {
                    ++frame;
                    if (frame > actionFrames)
                    {
                        Idle();
                    }
                    else
                    {
                        // PingPong(frame, 3) − 1, clamped, steps through columns 6 to 8 and back.
                        int i = 6 + (int)Mathf.Clamp(Mathf.PingPong(frame, 3) - 1, 0, 3);
                        sprite.SetLowerLeftPixel(i * 32, 64);
                    }
                }
                else if (actionType == AlienActions.Blink2)
                {
                    ++frame;
                    if (frame > actionFrames)
                    {
                        Idle();
                    }
                    else
                    {
                        int i = 9 + frame % 7;
                        Sound s = Sound.GetInstance();
                        // Across the shock, the second argument falls from 0.1 towards −0.1 and
                        // the third rises from 0.6 towards 2.1.
                        s.PlaySoundSpeech(shock, 0.1f - frame * 0.2f / actionFrames, 0.6f + frame * 1.5f / actionFrames, 0.1f + Random.value * 0.04f);
                        sprite.SetLowerLeftPixel(i * 32, 64);
                    }
                }
                else if (actionType == AlienActions.Talk)
                {
                    ++frame;
                    int i = Random.Range(0, 6) + 1;
                    // Idle resets the state, but this tick still draws a random mouth column; the
                    // idle loop takes over on the next step.
                    if (frame > actionFrames)
                    {
                        Idle();
                    }
                    sprite.SetLowerLeftPixel(i * 32, 64 + alienNumber * 64);
                }
            }
        }
    }
}
