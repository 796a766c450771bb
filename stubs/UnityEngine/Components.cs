// Stand-in for the Unity engine, not Unity's code: Animator, audio, renderers (which draw nothing),
// materials, colliders and Physics (sphere colliders only).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<string, KeyValuePair<float, string>> clips = new Dictionary<string, KeyValuePair<float, string>>();

		/// <summary>Host control: the trigger plays a clip of that length whose end sends the message.</summary>
		public void AddClip(string trigger, float length, string message)
		{
			clips[trigger] = new KeyValuePair<float, string>(length, message);
		}

		public void SetTrigger(string name)
		{
			KeyValuePair<float, string> clip;
			if (clips.TryGetValue(name, out clip))
				Host.After(clip.Key, this, () => SendMessage(clip.Value));
		}
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		float until = -1;

		public bool isPlaying { get { return Time.time < until; } }

		public void Play() { until = Time.time + (clip != null ? clip.length : 0); }

		/// <summary>
		/// Unlike Unity, volumeScale is ignored; the clip only makes isPlaying stay true until the
		/// later of the two end times.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) { until = System.Math.Max(until, Time.time + clip.length); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class TrailRenderer : Renderer
	{
		public float time;
	}

	public class LineRenderer : Renderer
	{
		/// <summary>
		/// The position is dropped in this stub, while Unity's LineRenderer keeps it for drawing
		/// the line.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Emits nothing in this stub, unlike Unity, which starts the system's particles.
		/// </summary>
		public void Play() { }
	}

	/// <summary>Nothing draws it, so its properties are not kept.</summary>
	public class Material : Object
	{
		public Material(string name) { this.name = name; }

		public void SetFloat(string property, float value) { }
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Texture2D : Object { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Shootable" };

		public static int NameToLayer(string layerName) { return System.Array.IndexOf(names, layerName); }

		public static int GetMask(params string[] layerNames)
		{
			return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
		}
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<SphereCollider, SphereCollider>> touching = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();

		static List<SphereCollider> Spheres()
		{
			return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<SphereCollider>()).Where(s => s.enabled).ToList();
		}

		/// <summary>The nearest sphere on the mask's layers that the ray enters within maxDistance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			foreach (var s in Spheres().Where(s => (layerMask & 1 << s.gameObject.layer) != 0))
			{
				var toCenter = s.worldCenter - ray.origin;
				float along = Vector3.Dot(toCenter, ray.direction);
				float off = s.radius * s.radius - (toCenter.sqrMagnitude - along * along);
				float distance = along - System.MathF.Sqrt(System.Math.Max(off, 0));
				if (off < 0 || distance < 0 || distance > maxDistance)
					continue;
				maxDistance = distance;
				hitInfo.collider = s;
				hitInfo.point = ray.origin + ray.direction * distance;
			}
			return hitInfo.collider != null;
		}

		/// <summary>Each pair of spheres that starts to overlap, one a trigger, sends OnTriggerEnter to both objects.</summary>
		internal static void Step()
		{
			var spheres = Spheres();
			var now = new HashSet<KeyValuePair<SphereCollider, SphereCollider>>();
			for (int i = 0; i < spheres.Count; ++i)
				for (int j = i + 1; j < spheres.Count; ++j)
				{
					var a = spheres[i];
					var b = spheres[j];
					float reach = a.radius + b.radius;
					// Unlike Unity, neither sphere needs a Rigidbody, the layer collision matrix
					// is not consulted, and only OnTriggerEnter is ever sent, never OnTriggerStay
					// or OnTriggerExit.
					if (!(a.isTrigger || b.isTrigger) || (a.worldCenter - b.worldCenter).sqrMagnitude > reach * reach)
						continue;
					var pair = new KeyValuePair<SphereCollider, SphereCollider>(a, b);
					now.Add(pair);
					if (touching.Contains(pair))
						continue;
					a.SendMessage("OnTriggerEnter", b);
					b.SendMessage("OnTriggerEnter", a);
				}
			touching = now;
		}
	}
}
