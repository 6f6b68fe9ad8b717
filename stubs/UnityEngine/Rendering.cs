// Engine stand-in (UnityEngine): rendering and text. Nothing is drawn; materials keep their color and texture,
// texts are reported to the host, the orthographic camera maps screen and world points, and a renderer that
// enters or leaves the main camera's view calls OnBecameVisible / OnBecameInvisible.
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; } = 64;
		public int height { get; set; } = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Mesh : Object { }

	public class Material : Object
	{
		public Material() { }
		public Material(Material source)
		{
			if (source == null) return;
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public Vector2 mainTextureOffset { get; set; }
		/// <summary>
		/// Only "_Color" is stored and any other property name is ignored, while Unity sets
		/// whatever color property the shader names.
		/// </summary>
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
	}

	public class Renderer : Component
	{
		bool m_Enabled = true;
		Material m_Material;
		bool instanced;
		internal bool wasVisible;
		/// <summary>Scene data: the size of what is drawn, in local units (bounds for visibility).</summary>
		public Vector3 size = Vector3.one;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material sharedMaterial
		{
			get { return m_Material ?? (m_Material = new Material { name = gameObject.name }); }
			set { m_Material = value; }
		}
		public Material material
		{
			get
			{
				if (!instanced) { m_Material = new Material(sharedMaterial); instanced = true; }
				return m_Material;
			}
			set { m_Material = value; instanced = true; }
		}
		internal override void OnCloned(Component original) { instanced = false; wasVisible = false; }
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh { name = gameObject.name }); } set { m_Mesh = value; } }
	}

	public class Camera : Behaviour
	{
		float m_Aspect = -1f;
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float aspect { get { return m_Aspect > 0 ? m_Aspect : (float)Screen.width / Screen.height; } set { m_Aspect = value; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects())
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					Camera c = go.components.OfType<Camera>().FirstOrDefault(x => x.enabled);
					if (c != null) return c;
				}
				return null;
			}
		}

		/// <summary>
		/// The mapping is always orthographic, even when orthographic is false, whereas Unity
		/// projects through the perspective frustum in that case; WorldToScreenPoint below makes
		/// the same assumption.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float x = (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect;
			float y = (p.y / Screen.height * 2f - 1f) * orthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
				(local.y / orthographicSize + 1f) * 0.5f * Screen.height, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
		}

		bool Sees(Renderer r)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (r.transform.position - transform.position);
			Vector3 s = Vector3.Scale(r.transform.lossyScale, r.size) * 0.5f;
			float hw = orthographicSize * aspect, hh = orthographicSize;
			return local.z >= nearClipPlane && local.z <= farClipPlane
				&& local.x + Mathf.Abs(s.x) > -hw && local.x - Mathf.Abs(s.x) < hw
				&& local.y + Mathf.Abs(s.y) > -hh && local.y - Mathf.Abs(s.y) < hh;
		}

		internal static void UpdateVisibility()
		{
			Camera[] cameras = Engine.SceneObjects().Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray();
			foreach (GameObject go in Engine.SceneObjects())
			{
				foreach (Renderer r in go.components.OfType<Renderer>().ToArray())
				{
					bool visible = r.enabled && go.activeInHierarchy && cameras.Any(c => c.Sees(r));
					if (visible == r.wasVisible) continue;
					r.wasVisible = visible;
					go.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	public class Font : Object { }

	public class GUISkin : Object { }

	public class GUIStyle { }

	public class TextMesh : Component
	{
		string m_Text = string.Empty;
		public string text
		{
			get { return m_Text; }
			set { m_Text = Engine.ShownText(gameObject, m_Text, value); }
		}
	}

	public class GUIText : Behaviour
	{
		Material m_Material;
		string m_Text = string.Empty;
		public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
		public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
		public int fontSize { get; set; }
		internal override void OnCloned(Component original) { m_Material = null; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string m_Text = string.Empty;
		public string text
		{
			get { return m_Text; }
			set { m_Text = Engine.ShownText(gameObject, m_Text, value); }
		}
		public bool supportRichText { get; set; }
	}
}

namespace UnityEngine.UI
{
	// A uGUI button. Scene data: its OnClick calls as set in the inspector (an object and a method name).
	public class Button : Behaviour
	{
		public readonly System.Collections.Generic.List<System.Tuple<GameObject, string>> onClick = new System.Collections.Generic.List<System.Tuple<GameObject, string>>();
		public bool interactable { get; set; } = true;

		// What the event system does when the button is pressed: nothing if a CanvasGroup above it blocks it.
		public bool Click()
		{
			if (!interactable || !isActiveAndEnabled) return false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
					if (!g.interactable || !g.blocksRaycasts) return false;
			foreach (var call in onClick) call.Item1.SendMessage(call.Item2);
			return true;
		}
	}
}
