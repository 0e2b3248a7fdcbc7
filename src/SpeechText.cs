/*
 * Shows text in a balloon for a time set by its length, fading both out as that time runs down,
 * with up to three queued lines following in turn. Each frame Update counts the time down,
 * recolours, then advances the queue or hides the object.
 */
using UnityEngine;

public class SpeechText : MonoBehaviour {
    protected TextMesh text;
    private float counter = 0;
    public Sprite baloon;
    private Color textColor;
    protected bool selfControlled;
    protected float jumpDelay;

    /// <summary>
    /// Seconds left for the current line; doubled for text opacity, so the text fades over its last
    /// 0.5 s.
    /// </summary>
    private float timeLeft = 3f;
    private string quedtext1 = string.Empty;
    private string quedtext2 = string.Empty;
    private string quedtext3 = string.Empty;
    private void Awake() {
        text = GetComponent<TextMesh>();
        gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Shows one line for t seconds; Fire1 cannot skip it.
    /// </summary>
    public void SetText(string s, float t) {
        text.text = s;
        timeLeft = t;
        gameObject.SetActiveRecursively(true);
        selfControlled = false;
        jumpDelay = 0.06f;
    }

    public void SetText(string s1, string s2, string s3, string s4) {
        text.text = s1;
        // Longer lines stay longer: 10 characters give 0.7 + 0.7 = 1.4 s.
        timeLeft = 0.7f + s1.Length * 0.07f;
        quedtext1 = s2;
        quedtext2 = s3;
        quedtext3 = s4;
        baloon.SetColor(new Color(1, 1, 1, 0));
        gameObject.SetActiveRecursively(true);
        selfControlled = true;
        jumpDelay = 0.06f;
    }

    public void SetText(float delay, string s1, string s2, string s3, string s4) {
        text.text = s1;
        timeLeft = 0.7f + s1.Length * 0.07f + delay;
        quedtext1 = s2;
        quedtext2 = s3;
        quedtext3 = s4;
        baloon.SetColor(new Color(1, 1, 1, 0));
        gameObject.SetActiveRecursively(true);
        selfControlled = true;
        jumpDelay = 0.06f;
    }

    public void SetColor(Color color) {
        textColor = color;
    }

    public void FlipBaloon(int f) {
        // Mirrors by the sign of f, scaled by this object's own size.
        baloon.transform.localScale = new Vector3(Mathf.Sign(f) * transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    private void Update() {
        // Capping the step at 0.033 s keeps one slow frame from skipping past a fade.
        float deltaTime = Mathf.Clamp(Time.deltaTime, 0, 0.033f);
        counter += deltaTime;
        timeLeft -= deltaTime;
        // Space always skips; Fire1 skips only self-controlled lines once the 0.06 s delay has
        // passed.
        if (jumpDelay <= 0 && selfControlled && Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space)) {
            timeLeft = 0f;
        }
        jumpDelay -= deltaTime;
        float r = 0.8f + Mathf.Sin(counter * 20f) * 0.8f;
        float g = 0.8f + Mathf.Sin(counter * 20f + 1.7f) * 0.8f;
        float b = 0.8f + Mathf.Sin(counter * 20f + 4.23f) * 0.8f;

        r = textColor.r;
        g = textColor.g;
        b = textColor.b;

        if (text.text.Length > 0)
        {
            text.renderer.material.SetColor("_Color", new Color(r, g, b, Mathf.Clamp(timeLeft * 2, 0, 1)));
            // Using timeLeft*4 makes the balloon fade over only the last 0.25 s.
            baloon.SetColor(new Color(1, 1, 1, Mathf.Clamp(timeLeft * 4, 0, 1)));
        }
        // Below 0.25 s left, the next queued line replaces this one, and its new time keeps the
        // hide below from firing.
        if (timeLeft * 2f < 0.5f) {
            if (quedtext1.Length > 0) {
                SetText(quedtext1, 0.6f + quedtext1.Length * 0.07f);
                selfControlled = true;
                quedtext1 = quedtext2;
                quedtext2 = quedtext3;
                quedtext3 = string.Empty;
                if (Scientist.instance != null) {
                    Scientist.instance.Talk(timeLeft);
                }
            }
            if (timeLeft < 0) {
                gameObject.SetActiveRecursively(false);
            }
        }
    }
    public void Next() {
        timeLeft = 0;
    }
}
