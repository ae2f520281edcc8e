// A plain stand-in for the Unity engine: only the members that the scripts, the example and the tests call,
// and the engine's part, the scene and its frame loop (Engine). It draws nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Math;

namespace UnityEngine;

public class HeaderAttribute : System.Attribute
{
	public HeaderAttribute(string header) { }
}

public struct Vector3(float x, float y, float z)
{
	public float x = x, y = y, z = z;
	public static Vector3 down => new(0f, -1f, 0f);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static float Distance(Vector3 a, Vector3 b) =>
		(float)Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
	public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
	/// <summary>
	/// Ignores the angles and gives a default quaternion, unlike Unity, which builds the rotation
	/// from them.
	/// </summary>
	public static Quaternion Euler(Vector3 euler) => new();
}

public static class Mathf
{
	public static float Clamp(float value, float min, float max) => Min(Max(value, min), max);
}

public static class Random
{
	static readonly System.Random random = new();
	// Both ends can come.
	public static float Range(float min, float max) => (float)(min + ((double)max - min) * random.Next(int.MaxValue) / (int.MaxValue - 1));
	// The upper end never comes.
	public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
	public static float deltaTime { get; internal set; }
	public static float time { get; internal set; }
}

public static class Debug
{
	public static void DrawRay(Vector3 start, Vector3 dir) { }
}

public class Object
{
	internal bool destroyed;
	public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

	/// <summary>
	/// Takes effect at once and removes a destroyed component from its object, whereas Unity defers
	/// destruction until the end of the frame; a destroyed GameObject stays in this stub's scene
	/// list.
	/// </summary>
	public static void Destroy(Object obj)
	{
		obj.destroyed = true;
		if (obj is Component c) c.gameObject.components.Remove(c);
	}

	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
	{
		var g = new GameObject(original.name + "(Clone)") { tag = original.tag };
		g.transform.position = position;
		foreach (var c in original.components) g.Add((Component)c.MemberwiseClone());
		return g;
	}

	public static T FindObjectOfType<T>() => Engine.Active().OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
	internal readonly List<Component> components = [];
	public string name, tag = "Untagged";
	public readonly Transform transform;
	public bool activeSelf { get; private set; } = true;

	public GameObject(string name)
	{
		this.name = name;
		transform = new Transform { gameObject = this };
		Engine.objects.Add(this);
	}

	/// <summary>
	/// Both lookups here also return inactive or destroyed objects, unlike Unity, which returns
	/// only active ones; an unknown tag gives null here, where Unity throws.
	/// </summary>
	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);
	public T AddComponent<T>() where T : Component, new() => Add(new T());
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public void SetActive(bool value) => activeSelf = value;

	internal T Add<T>(T component) where T : Component
	{
		component.gameObject = this;
		components.Add(component);
		return component;
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
	public Vector3 position;
	public Transform parent { get; private set; }
	public void SetParent(Transform parent) => this.parent = parent;
}

public class MeshRenderer : Component { }
public class MeshFilter : Component { }
public class Collider : Component { }

// A box of this size, centred on its transform.
public class BoxCollider : Collider
{
	public Vector3 size;
}

public struct Ray(Vector3 origin, Vector3 direction)
{
	public Vector3 origin = origin, direction = direction;
}

public struct RaycastHit
{
	public Collider collider { get; internal set; }
}

public static class Physics
{
	// The nearest collider that the ray meets within maxDistance.
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
	{
		hitInfo = new RaycastHit();
		foreach (var box in Engine.Active().OfType<BoxCollider>())
		{
			float near = 0f, far = maxDistance;
			Vector3 o = ray.origin, d = ray.direction, c = box.transform.position, s = box.size;
			if (Slab(o.x, d.x, c.x, s.x, ref near, ref far) && Slab(o.y, d.y, c.y, s.y, ref near, ref far)
				&& Slab(o.z, d.z, c.z, s.z, ref near, ref far))
			{
				maxDistance = near;
				hitInfo.collider = box;
			}
		}
		return hitInfo.collider;
	}

	// Narrows [near, far] to where the ray is within the box on one axis.
	static bool Slab(float origin, float dir, float centre, float size, ref float near, ref float far)
	{
		if (dir == 0f) return Abs(origin - centre) <= size / 2;
		float a = (centre - size / 2 - origin) / dir, b = (centre + size / 2 - origin) / dir;
		near = Max(near, Min(a, b));
		far = Min(far, Max(a, b));
		return near <= far;
	}
}

public class WaitForSeconds(float seconds)
{
	internal readonly float seconds = seconds;
}

public class MonoBehaviour : Component
{
	public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

// The engine's part: the scene's objects and the frame loop.
public static class Engine
{
	internal static readonly List<GameObject> objects = [];
	static readonly HashSet<MonoBehaviour> started = [];
	static readonly List<(IEnumerator routine, float at)> waiting = [];

	internal static IEnumerable<Component> Active() => objects.Where(o => o.activeSelf).SelectMany(o => o.components);

	// Empties the scene and sets the clock back to 0.
	public static void NewScene()
	{
		objects.Clear();
		started.Clear();
		waiting.Clear();
		Time.time = 0f;
	}

	// Each active behaviour's Start once, then every Update, then the coroutines whose wait has passed.
	public static void Frame(float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Time.time += deltaTime;
		var behaviours = Active().OfType<MonoBehaviour>().ToList();
		foreach (var b in behaviours)
			if (started.Add(b)) Call(b, "Start");
		foreach (var b in behaviours) Call(b, "Update");
		foreach (var w in waiting.Where(w => w.at <= Time.time).ToList())
		{
			waiting.Remove(w);
			Resume(w.routine);
		}
	}

	internal static void Resume(IEnumerator routine)
	{
		// Each yielded value must be a WaitForSeconds: null or any other yield throws here, unlike
		// Unity, which accepts them.
		if (routine.MoveNext()) waiting.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
	}

	static void Call(MonoBehaviour b, string method) =>
		b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
}
