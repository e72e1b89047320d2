// Unity engine stand-in: renderer-side types as plain data holders (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;

		// Placeholder art has no material asset: each renderer starts with a plain one.
		Material m_SharedMaterial = new Material(Shader.Find("Diffuse"));
		[System.NonSerialized] bool instanced;

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set
			{
				m_SharedMaterial = value;
				instanced = false;
			}
		}

		// As in Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!instanced && m_SharedMaterial != null)
				{
					m_SharedMaterial = new Material(m_SharedMaterial);
					instanced = true;
				}
				return m_SharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		// The mesh's box (or the text's estimated box) through the transform; a point at the position otherwise.
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				if (filter != null && filter.sharedMesh != null)
					return Collider.WorldBox(transform, filter.sharedMesh.bounds);
				TextMesh text = GetComponent<TextMesh>();
				if (text != null)
					return Collider.WorldBox(transform, text.EstimatedBounds());
				return new Bounds(transform.position, Vector3.zero);
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		// Every shader the game names is taken to be built in; one object per name.
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s))
			{
				s = new Shader { name = name };
				shaders[name] = s;
			}
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

		// For a material a view names as an asset.
		Material() : this(Shader.Find("Diffuse")) { }

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
			textureScales = new Dictionary<string, Vector2>(source.textureScales);
			textureOffsets = new Dictionary<string, Vector2>(source.textureOffsets);
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float v;
			return floats.TryGetValue(propertyName, out v) ? v : 0f;
		}

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public void SetTextureScale(string propertyName, Vector2 scale) { textureScales[propertyName] = scale; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffsets[propertyName] = offset; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		public Bounds bounds
		{
			get
			{
				if (vertices.Length == 0)
					return new Bounds(Vector3.zero, Vector3.zero);
				Bounds b = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices)
					b.Encapsulate(v);
				return b;
			}
		}

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}

		// Nothing is lit, so no normals are kept.
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		// Reading mesh gives the filter a mesh if it has none.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null)
					sharedMesh = new Mesh();
				return sharedMesh;
			}
			set { sharedMesh = value; }
		}
	}

	public class Texture : Object
	{
		internal int m_Width;
		internal int m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	// No pixels are kept: a texture is its size.
	public class Texture2D : Texture
	{
		// For a texture a view names as an asset that has no picture file.
		Texture2D() : this(8, 8) { }

		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		// The size read from a PNG or JPEG header; other data gives Unity's 8x8 stand-in picture.
		internal static Texture2D FromImage(byte[] data)
		{
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
				return new Texture2D(BigEndian(data, 16, 4), BigEndian(data, 20, 4));
			for (int i = 2; data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + BigEndian(data, i + 2, 2))
				if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC3)
					return new Texture2D(BigEndian(data, i + 7, 2), BigEndian(data, i + 5, 2));
			return new Texture2D(8, 8);
		}

		static int BigEndian(byte[] data, int offset, int count)
		{
			int v = 0;
			for (int i = 0; i < count; i++)
				v = v << 8 | data[offset + i];
			return v;
		}
	}

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public float characterSize = 1f;

		// Each character taken as a square of characterSize.
		internal Bounds EstimatedBounds()
		{
			return new Bounds(Vector3.zero, new Vector3(text.Length * characterSize, characterSize, 0f));
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// Editor drawing: nothing is drawn.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
