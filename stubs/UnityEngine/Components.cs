// Stand-in for the Unity engine's rendering, audio and animation components and assets. They are
// inert holders of their values: what the screen shows is read from them (the text meshes that are
// on, the renderers that are enabled). Art assets are blank placeholders named after their path.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Font : Object { }
	public class AudioClip : Object { }
	public class PhysicMaterial : Object { }
	public class TextAsset : Object
	{
		public string text;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public int renderQueue;
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			color = source.color;
			renderQueue = source.renderQueue;
			properties = new Dictionary<string, object>(source.properties);
		}
		public void SetColor(string property, Color value) { properties[property] = value; }
		public void SetFloat(string property, float value) { properties[property] = value; }
		public void SetTexture(string property, Texture value)
		{
			if (property == "_MainTex") mainTexture = value; else properties[property] = value;
		}
		public void SetTextureOffset(string property, Vector2 value) { properties[property + "_Offset"] = value; }
		public void SetTextureScale(string property, Vector2 value) { properties[property + "_Scale"] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool ownMaterial;
		// As in Unity, the first use of material gives this renderer its own copy.
		public Material material
		{
			get
			{
				if (!ownMaterial) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
		public Material[] materials { get { return new[] { material }; } }
		public Material[] sharedMaterials { get { return new[] { sharedMaterial }; } }
	}

	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer
	{
		public float time;
		public float startWidth, endWidth;
	}
	public class ParticleRenderer : Renderer
	{
		public float velocityScale;
	}

	public class Mesh : Object
	{
		public void CombineMeshes(CombineInstance[] combine) { }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh = new Mesh();
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
		public Color color = Color.white;
		public float characterSize = 1;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minSize, maxSize;
		public float minEmission, maxEmission;
		public float minEnergy, maxEnergy;
		public Vector3 localVelocity, rndVelocity, worldVelocity;
		public void Emit() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool isPlaying;
		public int timesPlayed;
		public void Play() { isPlaying = true; timesPlayed++; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool Play() { return true; }
		public bool Play(string name) { playing = name; return true; }
		public void CrossFade(string name) { playing = name; }
		public void CrossFade(string name, float fadeLength) { playing = name; }
		public void Rewind() { }
		public void Rewind(string name) { }
		public void Stop() { playing = null; }
	}

	public class Animator : Behaviour
	{
		public string state;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void Play(string name) { state = name; }
		public void Play(string name, int layer) { state = name; }
		public void CrossFade(string name, float transition) { state = name; }
		public void CrossFade(string name, float transition, int layer) { state = name; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetLayerWeight(int layer, float weight) { }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color;
		public Rect pixelInset;
	}
}
