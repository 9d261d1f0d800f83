// Stand-in for the Unity engine: renderers, text, physics, particles and sound. Nothing is drawn
// and nothing is heard: they hold their values, and a played clip is written as a line.
namespace UnityEngine {

	public class Texture : Object {
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Material : Object {
		public Color color = new Color (1, 1, 1);
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public void SetTextureOffset (string propertyName, Vector2 offset) {
			mainTextureOffset = offset;
		}
	}

	public class Font : Object {
		public Material material;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
		public string sortingLayerName;
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Color color = new Color (1, 1, 1);
	}

	public class TextMesh : Component {
		public string text = "";
		public Font font;
	}

	public class ParticleSystem : Component {
		public Color startColor;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;

		public void Play () {
			Debug.Log ("play " + clip.name);
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Debug.Log ("play " + clip.name);
		}
	}

	// Forces change the velocity; the host moves the body and slows it by drag each frame
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float drag;

		public void AddForce (Vector2 force) {
			velocity = velocity + force * Time.deltaTime;
		}
	}

	// A box the size of the transform's scale
	public class Collider2D : Component {
	}
}
