// Stand-in for the Unity engine: renderers, materials, shaders, textures, sprites, TextMesh, Light as plain data; nothing is drawn. Not the engine.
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
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; name = shader.name; }
		public Material(Material source) {
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	// Blank: no pixels are kept
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
			new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour { }
}
