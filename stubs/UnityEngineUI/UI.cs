// Stand-in for the engine's UI types (UnityEngine.UI, UnityEngine.EventSystems.UIBehaviour): values are kept, nothing is drawn or laid out.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		/// True while the component is enabled on an object active in the hierarchy.
		public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		Material m_Material;

		/// The material set on this graphic; without one, the shared default UI material.
		public virtual Material material
		{
			get { return m_Material ?? defaultGraphicMaterial; }
			set { m_Material = value; }
		}

		static Material s_Default;
		public static Material defaultGraphicMaterial
		{
			get { return s_Default ?? (s_Default = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" }); }
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public bool preserveAspect;
		float m_FillAmount = 1f;

		/// Sizes the RectTransform to the sprite's pixel size (at the sprite's pixels per unit against the
		/// canvas's 100), with both anchors together.
		public void SetNativeSize()
		{
			RectTransform rt = transform as RectTransform;
			if (sprite == null || rt == null) return;
			float scale = 100f / sprite.pixelsPerUnit;
			rt.anchorMax = rt.anchorMin;
			rt.sizeDelta = new Vector2(sprite.rect.width * scale, sprite.rect.height * scale);
		}

		/// The filled part, clamped to 0..1.
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
	}

	/// One vertex of a UI mesh.
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	/// An effect that edits the vertices of the Graphic on its object when its mesh is built (no mesh is built here).
	public abstract class BaseVertexEffect : UIBehaviour
	{
		public abstract void ModifyVertices(List<UIVertex> verts);
	}
}
