/*
 * Swings the arrow between -100 and 100 degrees and, on Fire1 or Space, passes its angle to
 * LaunchLander and swaps itself for the lander.
 */
using UnityEngine;

public class LaunchArrow : MonoBehaviour {

  public GameObject lander;
  /// <summary>
  /// Starting at -1 ignores input for the first second.
  /// </summary>
  protected float counter = -1f;

  void Start()
  {
    TotalScore.statMadeItToPlummet = true;
  }

  // Update is called once per frame
  void Update () 
  {
    float pd = Mathf.Clamp(Time.deltaTime,0f,0.033f);
    counter += pd;
    if (counter > 0f)
    {
      if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space))
      {
        lander.SetActiveRecursively(true);
        LaunchLander.launchAngle = transform.eulerAngles.z;
        gameObject.SetActiveRecursively(false);
      }
    }
    float angle = Mathf.PingPong(counter * 550f,200f) - 100f;
    transform.eulerAngles = new Vector3(0f,0f,angle);
  }
}
