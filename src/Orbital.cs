/*
 * Shows a highlight sprite on an object only while LaunchLander keeps calling Hilight each frame.
 * Update springs the sprite's scale toward its original size and shrinks it away once the calls
 * stop.
 */
using UnityEngine;

public class Orbital : MonoBehaviour {

  public Sprite hilightSprite;

  protected float x;
  protected float y;
  protected float z;
  protected float xI;
  protected float yI;

  protected float hXScale;
  protected float hYScale = 1f;

  private float counter;

  private float scaleI;
  private float scaleM;
  protected bool hilighted;
  private int hilightedFrame;

  void Start()
  {
    x = transform.position.x;
    y = transform.position.y;
    z = transform.position.z;

    hXScale = hilightSprite.transform.localScale.x;
    hYScale = hilightSprite.transform.localScale.y;
    hilightSprite.transform.localPosition += Vector3.forward;
  }

  public void Hilight()
  {
    hilightedFrame = 0;
    if (!hilighted)
    {
      // A fresh highlight starts small with a fast outward scale speed, so the spring overshoots
      // before settling.
      scaleI = 12f;
      scaleM = 0.1f;
    }
    hilighted = true;
  }

  public void UnHilight()
  {
    if (hilighted)
    {
      scaleI = -0.1f;
    }
    hilighted = false;
  }

  void Update()
  {
    float pd = Mathf.Clamp(Time.deltaTime,0f,0.033f);

    hilightedFrame++;
    // Hilight resets this count, so three frames without a call turn the highlight off.
    if (hilightedFrame > 2)
      UnHilight();

    x += xI * pd;
    y += yI * pd;
    transform.position = new Vector3(x,y,z);

    if (hilighted)
    {
      hilightSprite.gameObject.active = true;
      scaleM += scaleI * pd;
      // A damped spring pulls scaleM toward 1, with force 40 times the gap and a velocity loss of
      // 7 per second.
      scaleI += (1f - scaleM) * pd * 40f;
      scaleI *= 1f - pd * 7f;
      counter += pd * 5f;

      if (counter > 1)
        counter = 1f;

      Debug.Log("scalem " + scaleM + " sCale i " + scaleI + "  hScale " + hXScale + " " + hYScale);
      hilightSprite.transform.localScale = new Vector3(hXScale * scaleM,hYScale * scaleM,1f);
    }
    else
    {
      // counter rises 5 per second while highlighted and falls 2 per second after, so a full
      // highlight takes half a second to hide.
      counter -= pd * 2f;
      scaleI += (0f - scaleM) * pd * 10f;
      scaleI *= 1f - pd * 10f;

      if (counter <= 0f)
      {
        counter = 0f;
        hilightSprite.gameObject.active = false;
      }
      else
      {
        scaleM += scaleI * pd;
        hilightSprite.transform.localScale = new Vector3(hXScale * scaleM,hYScale * scaleM,1f);
      }
    }
  }
}
