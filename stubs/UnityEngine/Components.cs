// A plain stand-in for the Unity engine, written for this project: the engine's components, kept as
// plain state (nothing is drawn or heard), the camera and the 2D point test.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	/// <summary>Alive from the start until stopped.</summary>
	public class ParticleSystem : Component
	{
		bool stopped;

		public bool IsAlive(bool withChildren) { return !stopped; }
		public void Stop(bool withChildren) { stopped = true; }
	}

	/// <summary>Screen and world coordinates are the same.</summary>
	public class Camera : Behaviour
	{
		public float aspect;

		public static Camera main
		{
			get { return GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	public class Collider2D : Behaviour
	{
		internal virtual bool Holds(Vector2 point) { return false; }
	}

	/// <summary>A box of the given size centred on its object's position.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;

		internal override bool Holds(Vector2 point)
		{
			Vector3 centre = transform.position;
			return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).FirstOrDefault(c => c.enabled && c.Holds(point));
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
