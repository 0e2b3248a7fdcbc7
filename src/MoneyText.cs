/*
 * Rolling money counter. It shows TotalScore.score as a seven-digit, zero-padded number spread
 * over one TextMesh per digit. Each frame the displayed value moves towards the real score at a
 * speed chosen by how far apart the two are, snapping to steps of 5. It tints green while counting
 * up and red while counting down. The float accumulator carries fractional progress between
 * frames, which keeps slow rates moving.
 */
using UnityEngine;

public class MoneyText : InfoText
{
    /// <summary>
    /// Value shown now, always a multiple of 5 while rolling. currentMoneysF is its fractional
    /// accumulator.
    /// </summary>
    protected int currentMoneys;
    protected float currentMoneysF;
    public TextMesh[] textMeshes;

    protected override void Start()
    {
        base.Start();
        currentMoneys = TotalScore.score;
        currentMoneysF = currentMoneys;
        SetMoneyText();
    }

    /// <summary>
    /// Flashes red when the balance dropped below the shown value and green when it rose; it does
    /// nothing if they are equal.
    /// </summary>
    public void SetMoney()
    {
        int score = TotalScore.score;

        if (score < currentMoneys)
        {
            SetColor(new Color(0.7f, 0.0f, 0.0f, 1), Color.yellow);
        }
        else if (score > currentMoneys)
        {
            SetColor(new Color(0.0f, 1.0f, 0.0f, 1), Color.yellow);
        }
    }

    public override void SetText(string s)
    {
        // Writes one character per mesh, so s must have at least as many characters as there are
        // meshes.
        for (int i = 0; i < textMeshes.Length; ++i)
        {
            textMeshes[i].text = string.Empty + s[i];
        }
    }

    public override void SetCurrentColor(Color c)
    {
        for (int i = 0; i < textMeshes.Length; ++i)
        {
            textMeshes[i].renderer.material.SetColor("_Color", c);
        }
    }

    protected void SetMoneyText()
    {
        // Pads with zeros so the result has seven digits; for example, 4250 gets "000" and becomes
        // "0004250", and 7 becomes "0000007".
        string s = string.Empty;
        if (currentMoneys / 1000000 > 0)
        {
            s = string.Empty;
        }
        else if (currentMoneys / 100000 > 0)
        {
            s = "0";
        }
        else if (currentMoneys / 10000 > 0)
        {
            s = "00";
        }
        else if (currentMoneys / 1000 > 0)
        {
            s = "000";
        }
        else if (currentMoneys / 100 > 0)
        {
            s = "0000";
        }
        else if (currentMoneys / 10 > 0)
        {
            s = "00000";
        }
        else
        {
            s = "000000";
        }
        SetText(s + currentMoneys);
    }

    public void Update()
    {
        float timePassed = Mathf.Clamp(Time.deltaTime, 0, 0.033f);

        if (currentMoneys != TotalScore.score)
        {
            // The gap picks the speed. A gap of 3000 is under 5000 but over 1500, so the counter
            // rolls at 15000 per second, which is 495 per capped 0.033 s frame.
            if (currentMoneys < TotalScore.score)
            {
                if (currentMoneys < TotalScore.score - 25000)
                {
                    currentMoneysF += 150000 * timePassed;
                }
                else if (currentMoneys < TotalScore.score - 5000)
                {
                    currentMoneysF += 60000 * timePassed;
                }
                else if (currentMoneys < TotalScore.score - 1500)
                {
                    currentMoneysF += 15000 * timePassed;
                }
                else if (currentMoneys < TotalScore.score - 500)
                {
                    currentMoneysF += 3000 * timePassed;
                }
                else if (currentMoneys < TotalScore.score - 100)
                {
                    currentMoneysF += 600 * timePassed;
                }
                else if (currentMoneys < TotalScore.score - 25)
                {
                    currentMoneysF += 300 * timePassed;
                }
                else if (currentMoneys < TotalScore.score - 10)
                {
                    currentMoneysF += 210 * timePassed;
                }
                else if (currentMoneys < TotalScore.score)
                {
                    currentMoneysF += 150 * timePassed;
                }

                // Truncating currentMoneysF/5 shows only multiples of 5. Overshooting is then
                // clamped to the score, accumulator included, so the counter stops exactly on it.
                currentMoneys = (int)(currentMoneysF / 5) * 5;
                if (currentMoneys >= TotalScore.score)
                {
                    currentMoneys = TotalScore.score;
                    currentMoneysF = currentMoneys;
                }

                SetMoneyText();
                SetColor(new Color(0.0f, 1.0f, 0.0f, 1), Color.yellow);
            }
            else if (currentMoneys > TotalScore.score)
            {
                // Mirror of the counting-up bands, used after a purchase lowers the score.
                if (currentMoneys > TotalScore.score + 25000)
                {
                    currentMoneysF -= 150000 * timePassed;
                }
                else if (currentMoneys > TotalScore.score + 5000)
                {
                    currentMoneysF -= 60000 * timePassed;
                }
                else if (currentMoneys > TotalScore.score + 1500)
                {
                    currentMoneysF -= 15000 * timePassed;
                }
                else if (currentMoneys > TotalScore.score + 500)
                {
                    currentMoneysF -= 3000 * timePassed;
                }
                else if (currentMoneys > TotalScore.score + 100)
                {
                    currentMoneysF -= 600 * timePassed;
                }
                else if (currentMoneys > TotalScore.score + 25)
                {
                    currentMoneysF -= 300 * timePassed;
                }
                else if (currentMoneys > TotalScore.score + 10)
                {
                    currentMoneysF -= 210 * timePassed;
                }
                else if (currentMoneys > TotalScore.score)
                {
                    currentMoneysF -= 150 * timePassed;
                }
                currentMoneys = (int)(currentMoneysF / 5) * 5;
                // Clamping on the way down keeps the counter from dropping below the score when a
                // fast band overshoots.
                if (currentMoneys <= TotalScore.score )
                {
                    currentMoneys = TotalScore.score;
                    currentMoneysF = currentMoneys;
                }

                SetMoneyText();
                SetColor(new Color(0.7f, 0.0f, 0.0f, 1), Color.yellow);
            }
        }
    }
}
