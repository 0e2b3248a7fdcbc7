/*
 * Flies the launched craft through a field of objects centred on the origin and ends the stage
 * when it reaches the centre. Awake scatters the objects on spiral rings and hides the craft.
 * Start runs once LaunchArrow reactivates it, placing the craft low and aiming it by launchAngle.
 * Each Update moves the craft by x, y, xI and yI, which RunFalling bends toward the origin, then
 * runs the hook branch or the plain branch. Last, it checks for reaching the centre and for hits,
 * which score, add coolness or crew, and kick the craft.
 */
using UnityEngine;

public class LaunchLander : MonoBehaviour
{

  /// <summary>
  /// Shared by all instances; the default gives a start speed of 0.1 + 100 * 0.03 = 3.1 and also
  /// scales the minimum boost speed and the knockback from hits.
  /// </summary>
  public static float launchSpeed = 100f;
  /// <summary>
  /// Written by LaunchArrow from eulerAngles.z, so it arrives in 0..360 degrees and an arrow tilted
  /// to -30 reads as 330.
  /// </summary>
  public static float launchAngle = 30f;
  public float x;
  public float y;
  public float xI;
  public float yI;
  protected bool spaceIsDown;
  public GameObject flame;
  protected float spaceDelay;
  public ParticleEmitter sparkleEmitter;
  public ParticleEmitter flameEmitter;
  public ParticleEmitter emitter;
  protected Vector3 velocity = Vector3.zero;
  public LineRenderer beamLine;
  protected float frameRate = 0.1f;
  protected float beamWidth;
  protected float beamCounter;
  public BonusText bonusText;
  public InfoText infoText;
  public Collideable[] objects;
  public Collideable[] closeObjects;
  /// <summary>
  /// Every spawned object in spawn order; entries are never removed, so currentOrbitingIndex stays
  /// valid and -1 means no target.
  /// </summary>
  protected System.Collections.Generic.List<Collideable> collideables;
  public Collideable[] farObjects;
  public Collideable[] specialObjects;
  protected int currentOrbitingIndex = -1;
  public AudioClip[] soundExplosions;
  public AudioClip[] soundLaunch;
  protected float counter;
  protected float comboCounter;
  protected int combo;
  protected float totalTime;
  protected bool orbitingClockWise;
  /// <summary>
  /// Radius and speed captured on the first frame of a grab and held while hooked.
  /// </summary>
  protected float distanceFromOrbital;
  protected bool spaceWasDown;
  /// <summary>
  /// Stays true while the button is held, so the hook keeps retrying each frame after losing or
  /// missing a target.
  /// </summary>
  protected bool spaceShouldBeDown;
  protected bool isOrbiting;
  protected float offsetAngle;
  protected float orbitVelocity;
  public SpeechBubbleInGame speech1;
  public SpeechBubbleInGame speech2;
  public SpeechBubbleInGame currentBubble;
  protected int speechIndex;
  protected float speechCounter;
  protected bool hasPressedSpace;

  //In Awake() we make all of our collideables so they'll exist by the time Start() runs
  void Awake()
  {
    speechCounter = -2f;
    Math.SetupLookupTables();

    // One random start bearing is shared by all four rings, and each object steps on by 800 plus a
    // fresh 0..100 degrees times its index.
    float startAngle = Random.value * 60f;
    collideables = new System.Collections.Generic.List<Collideable>();
    int amts = 15;
    for (int i = 0; i < amts; i++)
    {
      float modAngle = Random.value * 100f;
      Collideable collideable = Instantiate(objects[Random.Range(0,objects.Length)]) as Collideable;
      collideables.Add(collideable);
      // The radius shrinks as i grows: i = 0 sits at 1.2 + 3 = 4.2, and i = 14 at about 1.2 +
      // sqrt(1/15) * 3 = 1.97.
      float x = Mathf.Cos((startAngle + i * (800f + modAngle)) * Mathf.PI / 180f) * (1.2f + Mathf.Sqrt(((float)amts - i) / amts) * 3f);
      float y = Mathf.Sin((startAngle + i * (800f + modAngle)) * Mathf.PI / 180f) * (1.2f + Mathf.Sqrt(((float)amts - i) / amts) * 3f);
      collideable.transform.position = new Vector3(x,y,-1f);
      // The rotation points each object's local up away from the origin.
      float angle = Mathf.Atan2(-y,x);
      collideable.transform.eulerAngles = new Vector3(0f,0f,-angle * 180f / Mathf.PI - 90f);
    }
    amts = 1;
    for (int i = 0; i < amts; i++)
    {
      float modAngle = Random.value * 100f;
      Collideable collideable = Instantiate(specialObjects[Random.Range(0,specialObjects.Length)]) as Collideable;
      collideables.Add(collideable);
      // With one object only i = 0 runs, so it sits at radius 2.5 on the start bearing.
      float x = Mathf.Cos((startAngle + i * (840f + modAngle)) * Mathf.PI / 180f) * (1.5f + Mathf.Sqrt(((float)amts - i) / amts) * 1f);
      float y = Mathf.Sin((startAngle + i * (840f + modAngle)) * Mathf.PI / 180f) * (1.5f + Mathf.Sqrt(((float)amts - i) / amts) * 1f);
      collideable.transform.position = new Vector3(x,y,-1f);
      float angle = Mathf.Atan2(-y,x);
      collideable.transform.eulerAngles = new Vector3(0f,0f,-angle * 180f / Mathf.PI - 90f);
    }
    amts = 5;
    for (int i = 0; i < amts; i++)
    {
      float modAngle = Random.value * 100f;
      Collideable collideable = Instantiate(closeObjects[Random.Range(0,closeObjects.Length)]) as Collideable;
      collideables.Add(collideable);
      // Close ring radii run from 1.5 down to about 1.22.
      float x = Mathf.Cos((startAngle + i * (800f + modAngle)) * Mathf.PI / 180f) * (1f + Mathf.Sqrt(((float)amts - i) / amts) * 0.5f);
      float y = Mathf.Sin((startAngle + i * (800f + modAngle)) * Mathf.PI / 180f) * (1f + Mathf.Sqrt(((float)amts - i) / amts) * 0.5f);
      collideable.transform.position = new Vector3(x,y,-1f);
      float angle = Mathf.Atan2(-y,x);
      collideable.transform.eulerAngles = new Vector3(0f,0f,-angle * 180f / Mathf.PI - 90f);
    }
    amts = 30;
    for (int i = 0; i < amts; i++)
    {
      float modAngle = Random.value * 100f;
      Collideable collideable = Instantiate(farObjects[Random.Range(0,farObjects.Length)]) as Collideable;
      collideables.Add(collideable);
      // Far ring radii run from 7.3 down to about 5.26.
      float x = Mathf.Cos((startAngle + i * (800f + modAngle)) * Mathf.PI / 180f) * (4.8f + Mathf.Sqrt(((float)amts - i) / amts) * 2.5f);
      float y = Mathf.Sin((startAngle + i * (800f + modAngle)) * Mathf.PI / 180f) * (4.8f + Mathf.Sqrt(((float)amts - i) / amts) * 2.5f);
      collideable.transform.position = new Vector3(x,y,-1f);
      float angle = Mathf.Atan2(-y,x);
      collideable.transform.eulerAngles = new Vector3(0f,0f,-angle * 180f / Mathf.PI - 90f);
    }


    // The craft stays hidden until LaunchArrow activates it; Start then runs with the chosen
    // launchAngle.
    gameObject.SetActiveRecursively(false);

  }

  // Use this for initialization
  void Start()
  {
    Math.SetupLookupTables();

    y = -11.5f;
    transform.position = new Vector3(x,y,0f);
    transform.eulerAngles = new Vector3(0f,0f,launchAngle);
    // Rotating local up by launchAngle gives the launch direction; at the default speed the craft
    // starts at 3.1 units per second.
    Vector3 pointVel = transform.TransformDirection(Vector3.up * (0.1f + launchSpeed * 0.03f));
    xI = pointVel.x;
    yI = pointVel.y;

    infoText.SetText(" ");
    infoText.SetColor(Color.clear, Color.clear);

    // This part removes objects that are right next to the rocket launch point

    for (int i = 0; i < collideables.Count; i++)
    {
      if (collideables[i] != null && collideables[i].alive)
      {
        float dx = collideables[i].transform.position.x - x;
        float dy = collideables[i].transform.position.y - y;
        float d = (new Vector2(dx,dy)).magnitude;

        // Clears every object within 4 units of the launch point so the craft cannot hit something
        // at once.
        if (d < 4f)
        {
          collideables[i].Kill();
        }
      }
    }

    Sound sound = Sound.GetInstance();
    sound.PlaySoundEffect(soundLaunch,0.3f);
  }

  protected void AddCombo()
  {
    // Combos only build once the hook level is 4 or more; below that combo stays 0 and each hit
    // scores half the object's score.
    if (TotalScore.spaceHook >= 4)
    {
      combo += 1;
      comboCounter = 0f;
    }
  }

  void Update()
  {
    float pd = Mathf.Clamp(Time.deltaTime,0f,0.033f);

    float bouncyMod = 1f + TotalScore.bouncyLander / 8f;

    totalTime += pd;

    // A combo lapses 2.5 seconds after the last hit, since AddCombo resets comboCounter.
    if (combo > 0)
    {
      comboCounter += pd;
      if (comboCounter > 2.5f)
      {
        combo = 0;
      }
    }

    // Speed cap while hooked, above which orbitVelocity decays; level 3 gives 7, and level 6 or
    // more sets 1000.
    float settle = 1 + TotalScore.spaceHook * 2;
    if (TotalScore.spaceHook >= 6)
      settle = 1000f;

    // The time step is clamped to 0.033, so slow frames slow the game instead of making large
    // jumps; damping then removes about 1.2 percent of speed per full step.
    x += xI * pd;
    y += yI * pd;
    xI *= 1f - pd * 0.365f;
    yI *= 1f - pd * 0.365f;

    transform.position = new Vector3(x,y,-0.1f);
    // Turns the craft so its local up follows its velocity.
    float angle = Mathf.Atan2(-yI,xI);
    transform.eulerAngles = new Vector3(0f,0f,-angle * 180f / Mathf.PI - 90f);
    velocity = new Vector3(xI,yI,0);

    // Space Hook logic

    if (TotalScore.spaceHook >= 1)
    {
      // The previous frame's state lets the grab code tell the first hooked frame from later ones.
      spaceWasDown = spaceIsDown;

      // Pressing starts a hook attempt; if no target was found last frame the check below clears
      // it, the search picks the nearest object, and the grab takes effect on the next frame.
      if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space) || (spaceShouldBeDown && !spaceIsDown))
      {
        spaceIsDown = true;
        spaceShouldBeDown = true;
        spaceDelay = 2.5f;
      }
      if (Input.GetButtonUp("Fire1") || Input.GetKeyUp(KeyCode.Space))
      {
        spaceIsDown = false;
        currentOrbitingIndex = -1;
        spaceShouldBeDown = false;
      }
      if ((spaceIsDown && currentOrbitingIndex >= 0 && !collideables[currentOrbitingIndex].alive) || currentOrbitingIndex < 0)
      {
        spaceIsDown = false;
      }

      if (!spaceIsDown)
      {
        currentOrbitingIndex = -1;

        // Only objects closer than 2 units can be hooked; the loop keeps the nearest one.
        float minDist = 2f;
        for (int i = 0; i < collideables.Count; i++)
        {
          if (collideables[i] != null && collideables[i].alive)
          {
            float dx = collideables[i].transform.position.x - x;
            float dy = collideables[i].transform.position.y - y;
            float d = (new Vector2(dx,dy)).magnitude;

            if (d < minDist)
            {
              minDist = d;
              currentOrbitingIndex = i;
            }
          }
        }
      }

      beamCounter += pd;

      RunSpeech();

      if (spaceIsDown) 
      {
        if (currentOrbitingIndex >= 0)
        {
          // Must be called every frame, because the object turns its highlight off after a few
          // frames without a call.
          collideables[currentOrbitingIndex].orbital.Hilight();
        }

        // Gravity is applied here, but on every hooked frame after the first, xI and yI are
        // rebuilt below, so it only bends the path on the grab frame.
        RunFalling(pd);

        if (currentOrbitingIndex >= 0)
        {
          beamLine.gameObject.active = true;
          beamLine.SetVertexCount(2);
          beamLine.SetPosition(0, transform.localPosition + Vector3.forward + transform.TransformDirection(new Vector3(0f,0.075f,0f)));
          beamLine.SetPosition(1, collideables[currentOrbitingIndex].transform.position + Vector3.forward);
          // The beam widens at 0.7 per second up to 0.2, and its texture scrolls 2 units per
          // second.
          beamWidth = Mathf.Clamp(beamWidth + pd * 0.7f, 0f, 0.2f);
          beamLine.renderer.material.SetTextureOffset("_MainTex",new Vector2(2f * beamCounter,0));
          beamLine.SetWidth(beamWidth,beamWidth);

          float dx = collideables[currentOrbitingIndex].transform.position.x - x;
          float dy = collideables[currentOrbitingIndex].transform.position.y - y;
          offsetAngle = Math.GetAngle(dx,dy);
          float velAngle = Math.GetAngle(xI,yI);

          float diff = offsetAngle - velAngle;

          // On the grab frame the bearing to the object minus the heading, wrapped into -pi..pi,
          // picks the orbit direction by its sign.
          if (!spaceWasDown)
          {
            if (diff > Mathf.PI)
            {
              diff -= 2 * Mathf.PI;
            }
            if (diff < -Mathf.PI)
            {
              diff += 2 * Mathf.PI;
            }

            if (diff > 0)
              orbitingClockWise = true;
            else if (diff < 0)
              orbitingClockWise = false;

            distanceFromOrbital = (new Vector3(dx,dy)).magnitude;
            orbitVelocity = velocity.magnitude;
          }
          else
          {

            // Later frames place the craft from offsetAngle and the stored distance, so the radius
            // captured at the grab is kept.
            Vector3 p = Math.Point3OnCircle(offsetAngle ,distanceFromOrbital);

            x = collideables[currentOrbitingIndex].transform.position.x - p.x;
            y = collideables[currentOrbitingIndex].transform.position.y - p.y;

            // Velocity is rebuilt from orbitVelocity alone, with signs chosen by direction, so the
            // speed while hooked comes only from orbitVelocity.
            if (orbitingClockWise)
            {
              float angleToPoint = offsetAngle - Mathf.PI;
              Vector2 velToOffset = Math.Point2OnCircle(angleToPoint,orbitVelocity);
              xI = -velToOffset.x;
              yI = velToOffset.y;
            }
            else
            {
              float angleToPoint = offsetAngle + Mathf.PI;
              Vector2 velToOffset = Math.Point2OnCircle(angleToPoint,orbitVelocity);
              xI = velToOffset.x;
              yI = -velToOffset.y;
            }

            // theta is the angle between the craft's position from the origin and its velocity,
            // wrapped into -pi..pi.
            float positionAngle = Math.GetAngle(x,y);
            float headingAngle = Math.GetAngle(xI,yI);
            float theta = positionAngle - headingAngle;

            if (theta > Mathf.PI)
            {
              theta -= 2 * Mathf.PI;
            }
            if (theta < -Mathf.PI)
            {
              theta += 2 * Mathf.PI;
            }

            float targetHop = 2f - Mathf.Abs(theta) / Mathf.PI * 2f;

            if (!orbitingClockWise)
            {
              // targetHop runs from -1 when heading straight out from the origin to +1 when
              // heading straight in, changing orbitVelocity by up to 7 per second; at |theta| =
              // pi/2 it is 0.
              targetHop = (Mathf.Abs(theta) / Mathf.PI - 0.5f) * 2f;
              orbitVelocity += pd * 7f * targetHop;
              if (orbitVelocity < 0f)
              {
                // If the speed falls below zero, the orbit reverses and the speed turns positive
                // again.
                orbitingClockWise = !orbitingClockWise;
                orbitVelocity *= -1f;
              }
            }
            else
            {
              targetHop = (Mathf.Abs(theta) / Mathf.PI - 0.5f) * 2f;
              orbitVelocity += pd * 7f * targetHop;
              if (orbitVelocity < 0f)
              {
                orbitingClockWise = !orbitingClockWise;
                orbitVelocity *= -1f;
              }
            }
          }

          // Above settle the speed drops 2 per second; below half the hook level it grows in
          // proportion to itself, at level 3 by 1.9 times its value per second, so a speed of
          // exactly 0 stays 0.
          if (orbitVelocity > settle)
            orbitVelocity -= pd * 2f;
          else if (TotalScore.spaceHook > 1 && orbitVelocity < TotalScore.spaceHook * 0.5f)
            orbitVelocity += orbitVelocity * pd * (1f + TotalScore.spaceHook * 0.3f);
        }
      }
      else
      {
        // The beam shrinks at 12 per second, with only its craft end updated, and is hidden once
        // its width reaches 0.
        beamWidth = Mathf.Clamp(beamWidth - pd * 12f, 0f, 0.5f);



        beamLine.SetPosition(0, transform.localPosition + Vector3.forward + transform.TransformDirection(new Vector3(0f,0.075f,0f)));
        beamLine.SetWidth(beamWidth,beamWidth);
        if (beamWidth <= 0f)
          beamLine.gameObject.active = false;

        RunFalling(pd);
      }
    }
    else
    {
      spaceWasDown = spaceIsDown;
      // A press boosts and starts a 2.2 second countdown during which further presses and releases
      // are ignored; spaceIsDown is cleared once it drops below 2.
      if (spaceDelay <= 0f)
      {
        if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space))
        {
          spaceIsDown = true;
          spaceDelay = 2.2f;
        }
        if (Input.GetButtonUp("Fire1") || Input.GetKeyUp(KeyCode.Space))
        {
          spaceIsDown = false;
          currentOrbitingIndex = -1;
        }
      }
      else
      {
        spaceDelay -= pd;
        if (spaceDelay < 2f)
          spaceIsDown = false;
      }

      if (spaceIsDown) 
      {
        flame.active = true;
        Vector3 normalVel = velocity.normalized;
        // With the default launchSpeed this minimum is 6 * 0.7 = 4.2; the heading is kept and the
        // speed is raised to at least that.
        float minSpeed = 6f * (launchSpeed * 0.007f);
        Vector3 newVel = normalVel * Mathf.Max(minSpeed,(new Vector3(xI,yI)).magnitude);
        xI = newVel.x;
        yI = newVel.y;
        counter += pd;
        // Faster craft emit more often, and at speed 2.5 or more the interval is at or below 0, so
        // one particle is emitted every frame.
        if (counter > frameRate - velocity.magnitude * 0.04f)
        {
          counter -= frameRate - velocity.magnitude * 0.04f;
          emitter.Emit(1);
          flameEmitter.Emit(1);
        }

        RunFalling(pd);
      }
      else
      {
        RunFalling(pd);
      }
    }


    // Coming within 0.5 of the origin ends the stage, and doing so within 4 seconds counts a face
    // plant. Disabling stops later Updates, but the hit loop below still runs this frame.
    if ((new Vector3(x,y,0)).magnitude < 0.5f)
    {
      if (totalTime < 4f)
      {
        TotalScore.achievementFacePlant++;
      }

      enabled = false;
      Fader.nextScene = "Plummet";
      Fader.Fade();
      beamLine.gameObject.active = false;
      TotalScore.Save();
    }

    for (int i = 0; i < collideables.Count; i++)
    {
      if (collideables[i] != null && collideables[i].alive)
      {
        float dx = collideables[i].transform.position.x - x;
        float dy = collideables[i].transform.position.y - y;
        float d = (new Vector2(dx,dy)).magnitude;

        // A hit is any live object whose centre lies within that object's size.
        if (d < collideables[i].size)
        {
          BonusText b = Instantiate(bonusText) as BonusText;
          b.transform.position = collideables[i].transform.position + Vector3.up * 0.07f;
          b.SetText(collideables[i].bonusText);

          // Clouds give coolness instead of score and neither build nor use the combo.
          if (collideables[i].coolant)
          {
            TotalScore.statHitCloudsOnLaunch += 1;
            b = Instantiate(bonusText) as BonusText;
            b.transform.position = collideables[i].transform.position - Vector3.up * 0.07f;
            b.SetText("COOLNESS");
            HurtleLander.coolness += 1;
          }
          else
          {
            AddCombo();
            TotalScore.statHitObjectsOnLaunch += 1;
            b = Instantiate(bonusText) as BonusText;
            b.transform.position = collideables[i].transform.position - Vector3.up * 0.07f;
            // AddCombo has already run, so with hook level 4 a first hit on a 100 point object
            // scores 50 + 50 * 1 = 100, and a third hit within 2.5 seconds scores 50 + 50 * 3 =
            // 200.
            b.SetText(string.Empty + (collideables[i].score / 2 + collideables[i].score / 2 * combo));
            TotalScore.AddScore(collideables[i].score / 2 + collideables[i].score / 2 * combo);
          }

          // Checked apart from coolant, so one object can add both coolness and crew.
          if (collideables[i].fleshy)
          {
            infoText.SetFadeMultiplier(0.1f);
            infoText.SetText("EXTRA CREW MEMBER!");
            infoText.SetColor(Color.magenta,new Color(1f,0f,0f,0f));
            HurtleLander.crewMembersLeft++;
            TotalScore.statBonusCrewMembers++;
            TotalScore.achievementCaughtKittens++;
          }

          Sound sound = Sound.GetInstance();
          // Pitch rises with the combo: combo 0 plays at 0.8 and combo 3 at 1.16.
          sound.explosions.pitch = 0.8f + 0.12f * combo;
          sound.PlaySoundEffect(soundExplosions,0.4f);
          // Destroying the hooked object drops the hook.
          if (currentOrbitingIndex == i)
            spaceIsDown = false;

          // Only matters during a current hook, because a new grab overwrites orbitVelocity.
          orbitVelocity += 2f * bouncyMod;

          collideables[i].Kill();

          Vector3 e = new Vector3(x,y,0f);
          // Pushes the craft straight away from the origin; with bouncyLander 0 at distance 4 the
          // push is 0.05 * 1.5 * 1.2 = 0.09.
          xI += e.x / e.magnitude * 0.05f * (1f + launchSpeed * bouncyMod / 200f) * (1f + e.magnitude * 0.05f);
          yI += e.y / e.magnitude * 0.05f * (1f + launchSpeed * bouncyMod / 200f) * (1f + e.magnitude * 0.05f);

          // The temporary rotation makes local left a tangent to the circle about the origin:
          // counter-clockwise when launchAngle is over 180, clockwise otherwise. At distance 4
          // with the defaults the kick is about 0.45 * 1.33 * 1.8 = 1.08.
          int flip = launchAngle > 180f ? 1 : -1;
          angle = Mathf.Atan2(e.y,-e.x);
          transform.eulerAngles = new Vector3(0f,0f,-angle * 180f / Mathf.PI + 90 * flip);

          Vector3 f = transform.TransformDirection(Vector3.left);
          xI += f.x * 0.45f * (1f + launchSpeed * bouncyMod / 300f) * (1f + e.magnitude * 0.2f);
          yI += f.y * 0.45f * (1f + launchSpeed * bouncyMod / 300f) * (1f + e.magnitude * 0.2f);

          // Restores the facing along velocity now that the tangent has been used.
          angle = Mathf.Atan2(-yI,xI);
          transform.eulerAngles = new Vector3(0f,0f,-angle * 180f / Mathf.PI - 90f);

          sparkleEmitter.Emit(30);
        }
      }
    }
  }

  /// <summary>
  /// Until the hook is first used, shows one of three prompts roughly every 2 to 3 seconds,
  /// alternating bubbles. Awake starts the counter at -2, so the first prompt waits about 4
  /// seconds. A prompt is skipped when its bubble is still showing, but the index still advances.
  /// </summary>
  private void RunSpeech()
  {
    speechCounter += Mathf.Clamp(Time.deltaTime,0f,0.0334f);

    if (spaceIsDown)
      hasPressedSpace = true;

    if (speechCounter > 2f && TotalScore.spaceHook > 0 && !hasPressedSpace)
    {
      string speak = string.Empty;

      if (speechIndex % 3 == 0)
      {
        speak = "PRESS SPACE\nBRO!";
      }
      else if (speechIndex % 3 == 1)
      {
        speak = "USE THE\nHOOK BRO!";
      }
      else if (speechIndex % 3 == 2)
      {
        speak = "GRAB SOMETHING\nBRO!";
      }

      if (speechIndex % 2 == 0)
        currentBubble = speech1;
      else
        currentBubble = speech2;

      if (!currentBubble.gameObject.active)
      {
        if (speechIndex % 2 == 0)
          speech1.SetText(speak,true,string.Empty);
        else
          speech2.SetText(speak,true,string.Empty);
      }


      speechCounter -= 2f + Random.value;
      speechIndex++;
    }
  }

  private void RunFalling(float t)
  {
    // Pulls the craft toward the origin at 5 units per second squared. Beyond 14.5 units it adds a
    // pull of distance cubed times 0.001, about 3.4 more at distance 15.
    Vector3 e = new Vector3(-x,-y,0f);
    xI += e.x * t / e.magnitude * 5f;
    yI += e.y * t / e.magnitude * 5f;
    if (e.magnitude > 14.5)
    {
      xI += e.x * t * e.sqrMagnitude * 0.001f;
      yI += e.y * t * e.sqrMagnitude * 0.001f;
    }

    // Emits trail particles at the same speed-based interval as the boost, and keeps the flame in
    // step with spaceIsDown.
    if (!spaceIsDown)
    {
      counter += t;
      if (counter > frameRate - velocity.magnitude * 0.04f)
      {
        counter -= frameRate - velocity.magnitude * 0.04f;
        emitter.Emit(1);
      }
      flame.active = false;
    }
    else
    {
      counter += t;
      if (counter > frameRate - velocity.magnitude * 0.04f)
      {
        counter -= frameRate - velocity.magnitude * 0.04f;
        emitter.Emit(1);
        flameEmitter.Emit(1);
      }
      flame.active = true;
    }
  }
}
