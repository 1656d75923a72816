// Stand-in for Unity's rendering types (Camera, Material, Renderer, Light, RenderSettings...): they hold their values, nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine
{
	// A perspective or orthographic view along the transform's forward over the whole screen (Screen.width x Screen.height).
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public float aspect => (float)Screen.width / Screen.height;

		// Half the view's height at distance z in front of the camera.
		float HalfHeight(float z) => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;

		// Screen pixels (x, y) from the bottom left, z in world units in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = HalfHeight(p.z);
			Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * h * aspect, (p.y / Screen.height * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			return new Vector3((local.x / (h * aspect) + 1f) * 0.5f * Screen.width, (local.y / h + 1f) * 0.5f * Screen.height, local.z);
		}

		// From the near plane, through the screen point (orthographic: along forward).
		public Ray ScreenPointToRay(Vector3 p)
		{
			p.z = nearClipPlane;
			Vector3 o = ScreenToWorldPoint(p);
			return new Ray(o, orthographic ? transform.forward : o - transform.position);
		}
	}

	public class Shader : Object { }
	public class Texture : Object { }
	public class Sprite : Object { }

	// Colours by shader property name; "_Color" is the main colour.
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		public Texture mainTexture;
		internal Renderer owner;

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
			name = source.name + " (Instance)";
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string name) { colors.TryGetValue(name, out Color c); return c; }
		public void SetColor(string name, Color value) { colors[name] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		public bool receiveShadows = true;
		Material shared;

		// As in Unity: the first read gives this renderer its own copy of the material assigned to it.
		public Material material
		{
			get
			{
				if (shared != null && shared.owner != this) shared = new Material(shared) { owner = this };
				return shared;
			}
			set { shared = value; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	// Legacy particle renderer (Unity 2018.2 and earlier).
	public class ParticleRenderer : Renderer { }

	public class TextMesh : Component { public string text; }

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public LightShadows shadows;
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
		public static Color fogColor;
	}
}
