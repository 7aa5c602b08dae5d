// Stand-in for the Unity engine: renderers, materials, shaders, textures, sprites, TextMesh, Light as plain data; nothing is drawn, so a texture's ReadPixels and Apply leave it as it is. Not the engine.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;

		// As in Unity: reading material gives this renderer its own copy of a shared one
		public Material material {
			get {
				if (mat != null && mat.owner != this) mat = new Material(mat) { owner = this, name = mat.name + " (Instance)" };
				return mat;
			}
			set { mat = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		internal Renderer owner;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(Shader shader) { name = shader.name; }
		public Material(Material source) {
			name = source.name; color = source.color; mainTexture = source.mainTexture;
		}
	}

	public class Texture : Object { }

	// Blank: no pixels nor size are kept; nothing renders here, so ReadPixels and Apply leave it as it is
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour { }
}
