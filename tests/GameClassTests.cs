/*
 * These tests check single game classes outside a full round: fading to a scene, label colour
 * effects, line intersection, circle and sine helpers, a speech bubble and the charge sound loop.
 * The constructor runs before each test and returns to the Credits scene at normal time scale.
 * Time only moves through Host.Wait or Engine.Frame, so every check depends on the frames the
 * engine runs, not on the wall clock.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameClassTests {

	// Each test starts in a quiet scene, away from what the last one left running.
	public GameClassTests() {
		Time.timeScale = 1;
		Host.Start("Credits");
	}

	/// <summary>
	/// Reads the _Color entry, which Material.color also reads and writes, so either way of setting
	/// the colour shows here.
	/// </summary>
	static Color Shown(GameObject go) {
		return go.GetComponent<Renderer>().material.GetColor("_Color");
	}

	/// <summary>
	/// TextMesh and MeshRenderer are added before InfoText, so the label already has them when
	/// InfoText is attached.
	/// </summary>
	static GameObject Label() {
		GameObject go = new GameObject("Label");
		go.AddComponent<TextMesh>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<InfoText>();
		return go;
	}

	[Fact]
	public void FaderLoadsTheSceneNamedWhenItsFadeEndsAndOnlyOnce() {
		Host.Wait(1);
		var loads = new List<string>();
		System.Action<string> record = name => loads.Add(name);
		Engine.SceneLoaded += record;
		Time.timeScale = 0.01f;
		// FadeSolid and nextScene are requested again on every frame, so a single recorded load
		// shows that repeated requests do not load the scene twice.
		for (int i = 0; i < 45; i++) {
			Fader.FadeSolid();
			Fader.nextScene = "HighFiveWin";
			Engine.Frame();
		}
		// SceneLoaded is static, so the handler must be removed before later tests load scenes.
		Engine.SceneLoaded -= record;
		Time.timeScale = 1;
		Assert.Equal(new[] { "HighFiveWin" }, loads);
	}

	[Fact]
	public void InfoTextFlashesThenReachesItsTargetAndFlickerEndsOnChangeColor() {
		GameObject go = Label();
		InfoText info = go.GetComponent<InfoText>();
		// The first colour shows at once. At 0.5 s the label is neither colour, and by 1.1 s it
		// has reached clear, so the fade ends in between.
		info.SetColor(Color.magenta, Color.clear);
		Assert.Equal(Color.magenta, Shown(go));
		Host.Wait(0.5f);
		Assert.NotEqual(Color.magenta, Shown(go));
		Assert.NotEqual(Color.clear, Shown(go));
		Host.Wait(0.6f);
		Assert.Equal(Color.clear, Shown(go));

		info.Flicker(Color.red, Color.yellow);
		var seen = new HashSet<Color>();
		// Flicker is called again on every frame, yet exactly the two colours appear over 8
		// frames.
		for (int i = 0; i < 8; i++) {
			info.Flicker(Color.red, Color.yellow);
			Engine.Frame();
			seen.Add(Shown(go));
		}
		Assert.Equal(new HashSet<Color> { Color.red, Color.yellow }, seen);
		info.ChangeColor(Color.white, 3);
		Host.Wait(1);
		Assert.Equal(Color.white, Shown(go));
	}

	// Only the method is needed, not a lander in a scene.
	static readonly object lander = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(HurtleLander));

	static Vector2 Intersect(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, Vector2 hit) {
		object[] args = { p1, p2, p3, p4, hit };
		// Invoke writes a by-reference argument's final value back into args, so args[4] holds the
		// result, or the passed-in value when nothing is written.
		typeof(HurtleLander).GetMethod("FindIntersect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lander, args);
		return (Vector2)args[4];
	}

	[Fact]
	public void FindIntersectGivesTheCrossingAndLeavesTheResultWhenSegmentsMiss() {
		// The first segment has slope 0.5, so it meets x = 492 at y = 246, inside the vertical
		// segment from -10000 to 10000.
		Vector2 hit = Intersect(new Vector2(0, 0), new Vector2(100000, 50000), new Vector2(492, -10000), new Vector2(492, 10000), Vector2.zero);
		Assert.Equal(492, hit.x, 2);
		Assert.Equal(246, hit.y, 2);
		// Parallel, and pointing away from the edge.
		Assert.Equal(Vector2.zero, Intersect(new Vector2(0, 0), new Vector2(0, 100000), new Vector2(492, -10000), new Vector2(492, 10000), Vector2.zero));
		// Heading towards -x, the segment could only reach x = 492 behind its start, so the zero
		// that was passed in comes back.
		Assert.Equal(Vector2.zero, Intersect(new Vector2(0, 0), new Vector2(-100000, 1), new Vector2(492, -10000), new Vector2(492, 10000), Vector2.zero));
	}

	[Fact]
	public void MathCirclesFollowTheirCallersConventions() {
		Math.SetupLookupTables();
		// For Point3OnCircle the angle runs from +x towards +y: a quarter turn with radius 2 gives
		// (0, 2).
		Vector3 p3 = Math.Point3OnCircle(Mathf.PI / 2, 2);
		Assert.Equal(0, p3.x, 3);
		Assert.Equal(2, p3.y, 3);
		Assert.Equal(0.7f, Math.GetAngle(Math.Point3OnCircle(0.7f, 3)), 3);
		Assert.Equal(-2.5f, Math.GetAngle(new Vector3(Mathf.Cos(-2.5f), Mathf.Sin(-2.5f), 0)), 3);
		// Measured from +y toward +x: a quarter turn on flat ground runs along it.
		Vector2 p2 = Math.Point2OnCircle(Mathf.PI / 2, 5);
		Assert.Equal(5, p2.x, 3);
		Assert.Equal(0, p2.y, 3);
		// The large argument is checked to 3 places instead of 4.
		Assert.Equal(Mathf.Sin(-7.3f), Math.Sin(-7.3f), 4);
		Assert.Equal(Mathf.Sin(12345.6f), Math.Sin(12345.6f), 3);
		// A fixed seed makes the random checks repeat from run to run.
		Random.seed = 3;
		Assert.Equal(1, Math.RandomPointOnCircle().magnitude, 4);
		Assert.True(Math.GetRandomPointInsideSphere().magnitude <= 1);
	}

	[Fact]
	public void SpeechBubbleStaysThroughSpaceThenHidesItself() {
		GameObject go = new GameObject("Bubble");
		go.AddComponent<TextMesh>();
		go.AddComponent<MeshRenderer>();
		SpeechBubbleInGame bubble = go.AddComponent<SpeechBubbleInGame>();
		// One frame is enough for the bubble to hide itself before any text is set.
		Engine.Frame();
		Assert.False(go.active);
		bubble.SetText("GOOD ONE\nBRO!", true, "");
		Host.Press("Space");
		Assert.True(go.active);
		Host.Wait(2.5f);
		Assert.False(go.active);
	}

	[Fact]
	public void ChargeKeepsItsLoopAndSwapsOnlyForAnotherClip() {
		AudioClip grind = new AudioClip(), swoosh = new AudioClip();
		Sound sound = Sound.GetInstance();
		// The same clip given twice plays only once and just takes the new volume of 0.4. A
		// different clip starts a second play and replaces the clip.
		sound.StartCharge(grind, 0.2f);
		sound.StartCharge(grind, 0.4f);
		Assert.Single(sound.charge.played);
		Assert.Equal(0.4f, sound.charge.volume);
		sound.StartCharge(swoosh, 0.4f);
		Assert.Equal(2, sound.charge.played.Count);
		Assert.Same(swoosh, sound.charge.clip);
	}
}
