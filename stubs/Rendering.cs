// Stand-in for Unity 3's rendering-side components and assets (UnityEngine is not available here): they draw
// nothing but keep the state the scripts set and read (Renderer, Material, Texture2D pixels, TextMesh, Camera, particles).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool isEnabled = true;
		Material instanceMaterial;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		// Created on first use, one instance per renderer.
		public Material material
		{
			get
			{
				// Unlike Unity, where this getter clones the material the renderer already shares,
				// this stub makes a blank Material whose only colour is a white _Color and which
				// has no texture.
				if (instanceMaterial == null) instanceMaterial = new Material();
				return instanceMaterial;
			}
		}

		internal override void CopyState(Component source)
		{
			Renderer r = (Renderer)source;
			isEnabled = r.isEnabled;
			if (r.instanceMaterial != null) instanceMaterial = new Material(r.instanceMaterial);
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];
		internal float startWidth = 1f, endWidth = 1f;

		public void SetVertexCount(int count)
		{
			System.Array.Resize(ref positions, System.Math.Max(0, count));
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= positions.Length) Debug.LogError("LineRenderer.SetPosition index out of bounds!");
			else positions[index] = position;
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		internal override void CopyState(Component source)
		{
			base.CopyState(source);
			LineRenderer l = (LineRenderer)source;
			positions = (Vector3[])l.positions.Clone();
			startWidth = l.startWidth;
			endWidth = l.endWidth;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material()
		{
			colors["_Color"] = Color.white;
		}

		internal Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			mainTexture = source.mainTexture;
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture { get; set; }

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.clear;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}
	}

	public class Texture : Object
	{
		internal int texWidth, texHeight;

		protected Texture() { }

		public int width { get { return texWidth; } }
		public int height { get { return texHeight; } }
	}

	// A CPU-side pixel buffer, rows from the bottom; only mip level 0 exists.
	public sealed class Texture2D : Texture
	{
		readonly Color[] pixels;

		public Texture2D(int width, int height)
		{
			texWidth = width;
			texHeight = height;
			pixels = new Color[width * height];
			// A fresh Unity texture is filled with a light grey (205/255).
			Color fill = new Color(0.8039216f, 0.8039216f, 0.8039216f, 0.8039216f);
			for (int i = 0; i < pixels.Length; i++) pixels[i] = fill;
		}

		// Out-of-range coordinates are clamped to the edge.
		public Color GetPixel(int x, int y)
		{
			if (pixels.Length == 0) return Color.clear;
			return pixels[Index(x, y)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (pixels.Length == 0) return;
			pixels[Index(x, y)] = color;
		}

		int Index(int x, int y)
		{
			x = Mathf.Clamp(x, 0, texWidth - 1);
			y = Mathf.Clamp(y, 0, texHeight - 1);
			return y * texWidth + x;
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) { return GetPixels(x, y, blockWidth, blockHeight, 0); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel)
		{
			Color[] block = new Color[System.Math.Max(0, blockWidth) * System.Math.Max(0, blockHeight)];
			if (!InBounds(x, y, blockWidth, blockHeight))
			{
				Debug.LogError("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + texWidth + ") or (" + y + " + " + blockHeight + " > " + texHeight + ")");
				return block;
			}
			for (int j = 0; j < blockHeight; j++)
				System.Array.Copy(pixels, (y + j) * texWidth + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors) { SetPixels(x, y, blockWidth, blockHeight, colors, 0); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel)
		{
			if (!InBounds(x, y, blockWidth, blockHeight))
			{
				Debug.LogError("Texture rectangle is out of bounds (" + x + " + " + blockWidth + " > " + texWidth + ") or (" + y + " + " + blockHeight + " > " + texHeight + ")");
				return;
			}
			if (colors == null || colors.Length < blockWidth * blockHeight)
			{
				Debug.LogError("SetPixels: array size is less than the block size");
				return;
			}
			for (int j = 0; j < blockHeight; j++)
				System.Array.Copy(colors, j * blockWidth, pixels, (y + j) * texWidth + x, blockWidth);
		}

		bool InBounds(int x, int y, int w, int h)
		{
			return x >= 0 && y >= 0 && w >= 0 && h >= 0 && x + w <= texWidth && y + h <= texHeight;
		}

		// Nothing to upload.
		public void Apply() { }
	}

	public sealed class TextMesh : Component
	{
		string meshText = "";

		public string text
		{
			get { return meshText; }
			set { meshText = value; }
		}

		internal override void CopyState(Component source) { meshText = ((TextMesh)source).meshText; }
	}

	// An orthographic camera centred on its transform.
	public sealed class Camera : Behaviour
	{
		float size = 5f;

		public float orthographicSize
		{
			get { return size; }
			set { size = value; }
		}

		// Screen (width/2, height/2) is the camera's centre; half the screen height is orthographicSize world units;
		// screen z is the distance along the camera's forward axis.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unitsPerPixel = 2f * size / Screen.height;
			Vector3 local = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
			return transform.position + transform.TransformDirection(local);
		}

		internal override void CopyState(Component source)
		{
			base.CopyState(source);
			size = ((Camera)source).size;
		}
	}

	// Legacy particles: nothing is simulated; Emit calls are counted in `emitted`.
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
		public float minEnergy = 3f;
		public float maxEnergy = 3f;
		public float minEmission = 50f;
		public float maxEmission = 50f;
		public Vector3 worldVelocity;
		public Vector3 localVelocity;
		public Vector3 rndVelocity;
		public int emitted;

		public void Emit(int count)
		{
			if (count > 0) emitted += count;
		}

		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color) { emitted++; }

		internal override void CopyState(Component source) { emitted = 0; }
	}
}
