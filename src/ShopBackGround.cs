/*
 * Builds a shop panel to fit the camera's visible width. It sizes and colours the back and outline
 * and either splits the inner area into stacked rows or sizes a single inner row. Title texts are
 * placed at the row edges. After a delay the panel slides in from 450 units left towards its
 * position, using a damped spring.
 */
using UnityEngine;

public class ShopBackGround : MonoBehaviour
{
    public Sprite back;
    public Sprite outline;
    public Sprite inner;
    public Camera mainCamera;
    public Color colorBack;
    public Color colorOutline;
    public Color colorButton;
    public Transform[] titleTextLeft;
    public Transform[] titleTextRight;
    public int size = 45;
    public int splits = 2;
    public float delay = 1.0f;
    public Vector3 finalPosition;
    protected float xI = 300.0f;

    void Start()
    {
        float orthoSize = mainCamera.orthographicSize;
        // Visible world width: orthoSize 50 at 1920×1080 gives 100 / 1080 × 1920 ≈ 177.8.
        float width = ((orthoSize * 2.0f / Screen.height) * Screen.width);
        // The panel spans 76% of the width and shifts left by 12%; 177.8 gives 135.1 wide and an
        // offset of −21.3.
        float offset = -width * 0.12f;
        width *= 0.76f;
        back.SetSize(width - 6.0f, size);
        outline.SetSize(width - 9.0f, size - 3);
        inner.SetColor(colorBack);
        back.SetColor(colorBack);
        outline.SetColor(colorOutline);

        if (splits > 1)
        {
            // Splits the inner height evenly. Size 45 with 2 splits gives 20.5 per row.
            float insideSize = (size - 4.0f) / splits;
            for (int i = 0; i < splits; ++i)
            {
                Sprite s = Instantiate(inner, inner.transform.position, Quaternion.identity) as Sprite;
                s.transform.parent = transform;
                // Rows are centred on the panel and stacked upwards by index; 2 rows of 20.5 land
                // at −10.25 and +10.25.
                s.transform.localPosition = new Vector3(0f, insideSize * (-(splits - 1) / 2.0f + i), -3f);
                s.SetSize(width - 11.0f, insideSize - 1.0f);

                if (titleTextLeft.Length > i)
                {
                    if (titleTextLeft[i] != null)
                    {
                        // Titles use the opposite sign, so title 0 sits on the top row even though
                        // clone 0 is the bottom one.
                        titleTextLeft[i].localPosition = new Vector3(-(width - 20.0f) / 2.0f, insideSize * ((splits - 1) / 2.0f - i), -5.0f);
                    }
                }
                if (titleTextRight.Length > i)
                {
                    if (titleTextRight[i] != null)
                    {
                        titleTextRight[i].localPosition = new Vector3((width - 20.0f) / 2.0f, insideSize * ((splits - 1) / 2.0f - i), -5.0f);
                    }
                }
            }
            // The template is hidden once cloned, so only the split rows show.
            inner.gameObject.active = false;
            back.transform.localPosition = new Vector3(offset, back.transform.localPosition.y, 0.0f);
        }
        else if (splits == 1)
        {
            if (titleTextLeft.Length > 0)
            {
                if (titleTextLeft[0] != null)
                {
                    titleTextLeft[0].localPosition = new Vector3(-(width - 20.0f) / 2.0f, 0.0f, -5.0f);
                }
            }
            if (titleTextRight.Length > 0)
            {
                if (titleTextRight[0] != null)
                {
                    titleTextRight[0].localPosition = new Vector3((width - 20.0f) / 2.0f, 0.0f, -5.0f);
                }
            }
            back.transform.localPosition = new Vector3(offset, back.transform.localPosition.y, 0.0f);
            inner.SetSize(width - 11.0f, size - 5.0f);
        }
        if (delay > 0.0f)
        {
            // Remembers the resting position, then starts the panel 450 units to the left of it.
            finalPosition = transform.position;
            transform.position -= Vector3.right * 450.0f;
        }
    }

    void Update()
    {
        float timePassed = Mathf.Clamp(Time.deltaTime, 0.0f, 0.0334f);

        if (delay > 0.0f)
        {
            // The delay counts down at four times real time, so a delay of 1.0 lasts about 0.25 s.
            delay -= (timePassed * 4);
        }
        else
        {
            Vector3 pos = transform.position;
            if (pos.x != finalPosition.x)
            {
                float diffX = finalPosition.x - transform.position.x;
                // Spring step. The velocity xI, starting at 300, is pulled by 200 × distance per
                // second and then damped by 1 − 16·dt, about 0.47 per capped frame.
                xI += diffX * 200 * timePassed;
                transform.position += Vector3.right * xI * timePassed;
                xI *= 1.0f - timePassed * 16;
                // Snaps to the final position once both the distance and the speed are under 2, so
                // the slide ends exactly on target.
                if (Mathf.Abs(diffX) < 2 && Mathf.Abs(xI) < 2)
                {
                    transform.position = finalPosition;
                    xI = 0;
                }
            }
        }
    }
}
