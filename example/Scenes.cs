/*
 * Builds each scene in code, as Unity would load it from a scene file: the objects, the scripts' components and the
 * inspector fields they expect. Art and sound are blank placeholders. One file a scene: Scenes.<SceneName>.cs.
 */
using UnityEngine;

static partial class Scenes {

	public static void Register() {
		Engine.RegisterScene("IntroScene", IntroScene);
		Engine.RegisterScene("ShipScene", ShipScene);
		Engine.RegisterScene("ShipLaunch", ShipLaunch);
		Engine.RegisterScene("Plummet", Plummet);
		Engine.RegisterScene("CrashLand", CrashLand);
		Engine.RegisterScene("HighFive", HighFive);
		Engine.RegisterScene("HighFiveWin", HighFiveWin);
		Engine.RegisterScene("Shop", Shop);
		Engine.RegisterScene("Credits", Credits);
	}

	// An active scene object at the local position (x, y, z), under parent when one is given.
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A new active object holding a T.
	static T Add<T>(string name, float x = 0, float y = 0, float z = 0, Transform parent = null) where T : Component {
		return Obj(name, x, y, z, parent).AddComponent<T>();
	}

	// Marks a finished object, with its children, as an asset that the scripts only clone.
	static T Prefab<T>(T component) where T : Component {
		Engine.Prefab(component.gameObject);
		return component;
	}

	// A text label: a TextMesh and its renderer.
	static TextMesh Text(GameObject go, string text = "") {
		TextMesh mesh = go.AddComponent<TextMesh>();
		go.AddComponent<MeshRenderer>();
		mesh.text = text;
		return mesh;
	}

	// Blank placeholder sounds.
	static AudioClip[] Clips(string name, int count = 1) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) {
			clips[i] = new AudioClip();
			clips[i].name = name + i;
		}
		return clips;
	}

	// A blank placeholder picture.
	static Texture2D Blank() {
		return new Texture2D(4, 4);
	}

	static ParticleEmitter Emitter(string name, Transform parent = null) {
		return Add<ParticleEmitter>(name, 0, 0, 0, parent);
	}

	static Camera MainCamera(float orthographicSize, float x = 0, float y = 0) {
		Camera camera = Add<Camera>("Main Camera", x, y, -10);
		camera.orthographicSize = orthographicSize;
		return camera;
	}

	// The black fader (with the sprite it fades) and, but in IntroScene, the Escape watcher.
	static Fader Basics(bool escape = true) {
		if (escape) {
			Add<EscapeWatcher>("EscapeWatcher");
		}
		GameObject fader = Obj("Fader", 0, 0, -5);
		fader.AddComponent<Sprite>();
		return fader.AddComponent<Fader>();
	}
}
