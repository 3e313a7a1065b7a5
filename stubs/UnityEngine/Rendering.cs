// Stand-in for the engine's renderers and assets (UnityEngine): Renderer, SpriteRenderer, TextMesh, Material, Shader, Texture, Texture2D, Sprite, Font; values are kept, nothing is drawn.
namespace UnityEngine
{
	public class Shader : Object
	{
		/// A shader of that name (each call gives a new handle with the name).
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		// The renderer this material was made for by Renderer.material.
		internal Renderer owner;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

		/// A copy of the source material's values.
		public Material(Material source)
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			name = source.name;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		public Sprite() { pixelsPerUnit = 100f; }

		/// A sprite showing rect (pixels) of texture; pivot is relative (0..1) in the rect.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}

		/// Local bounds in world units, around the pivot.
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
				Vector3 center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f);
				return new Bounds(center, size);
			}
		}
	}

	public class Font : Object
	{
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;

		/// This renderer's own material: when the shared one is not yet its own, the first read replaces it
		/// by a copy, as the engine does (a copy of the renderer made by Instantiate copies again).
		public Material material
		{
			get
			{
				if (sharedMaterial != null && !ReferenceEquals(sharedMaterial.owner, this))
				{
					sharedMaterial = new Material(sharedMaterial);
					sharedMaterial.owner = this;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				if (value != null && value.owner == null) value.owner = this;
			}
		}

		/// World box: the local box (a unit square) moved and scaled with the object.
		public Bounds bounds
		{
			get
			{
				Bounds local = LocalBounds();
				Vector3 scale = transform.lossyScale;
				Vector3 size = Vector3.Scale(local.size, scale);
				return new Bounds(transform.position + Vector3.Scale(local.center, scale),
					new Vector3(System.Math.Abs(size.x), System.Math.Abs(size.y), System.Math.Abs(size.z)));
			}
		}

		protected virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f)); }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		protected override Bounds LocalBounds() { return sprite != null ? sprite.bounds : new Bounds(Vector3.zero, Vector3.zero); }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
