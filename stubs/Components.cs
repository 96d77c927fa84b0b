// Stand-in for the UnityEngine components and assets that the scripts use (Material, Renderer,
// TextMesh, Mesh, MeshFilter, AudioClip, AudioSource, Collider, CharacterController, Collision,
// Camera) and for Physics, which tests rays and spheres against the colliders' boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Material : Object {
		public Color color = new Color (1, 1, 1);
		public Vector2 mainTextureOffset;
		Dictionary<string, Color> colors = new Dictionary<string, Color> ();

		public void SetColor (string name, Color value) {
			colors [name] = value;
		}

		public Color GetColor (string name) {
			return colors.GetValueOrDefault (name);
		}

		protected override Object Clone () {
			var copy = (Material)base.Clone ();
			copy.colors = new Dictionary<string, Color> (colors);
			return copy;
		}
	}

	/// <summary>
	/// material makes the renderer's own copy of the shared material on first use.
	/// </summary>
	public class Renderer : Component {
		Material shared;
		bool own;

		public Material sharedMaterial {
			get { return shared; }
			set { shared = value; own = false; }
		}

		public Material material {
			get {
				if (!own) {
					shared = shared == null ? new Material () : Object.Instantiate (shared);
					own = true;
				}
				return shared;
			}
		}
	}

	public class TextMesh : Component {
		public string text;
		public Color color;
	}

	public class Mesh : Object {
		public Bounds bounds;
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh ();
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	/// <summary>
	/// A box of the given size round the object's position, along the world axes.
	/// </summary>
	public class Collider : Component {
		public bool enabled = true;
		public Vector3 size = Vector3.one;
	}

	public class CharacterController : Collider {
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.Live<Camera> ().FirstOrDefault (c => c.enabled && c.tag == "MainCamera"); }
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}

	public static class Physics {
		static IEnumerable<Collider> Colliders () {
			return Engine.Live<Collider> ().Where (c => c.enabled);
		}

		/// <summary>
		/// The nearest box that the ray enters within maxDistance, on a layer in layerMask.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (var c in Colliders ()) {
				if ((layerMask & 1 << c.gameObject.layer) == 0)
					continue;
				Vector3 o = ray.origin - c.transform.position, d = ray.direction, h = c.size / 2;
				float enter = float.NegativeInfinity, exit = hitInfo.distance;
				Slab (o.x, d.x, h.x, ref enter, ref exit);
				Slab (o.y, d.y, h.y, ref enter, ref exit);
				Slab (o.z, d.z, h.z, ref enter, ref exit);
				if (enter >= 0 && enter <= exit)
					hitInfo = new RaycastHit { collider = c, distance = enter };
			}
			return hitInfo.collider != null;
		}

		static void Slab (float origin, float direction, float half, ref float enter, ref float exit) {
			if (direction == 0) {
				if (Math.Abs (origin) > half)
					exit = float.NegativeInfinity;
				return;
			}
			float t1 = (-half - origin) / direction, t2 = (half - origin) / direction;
			enter = Math.Max (enter, Math.Min (t1, t2));
			exit = Math.Min (exit, Math.Max (t1, t2));
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Colliders ().Where (c => {
				Vector3 o = position - c.transform.position, h = c.size / 2;
				return new Vector3 (Gap (o.x, h.x), Gap (o.y, h.y), Gap (o.z, h.z)).magnitude <= radius;
			}).ToArray ();
		}

		static float Gap (float offset, float half) {
			return Math.Max (Math.Abs (offset) - half, 0);
		}
	}
}
