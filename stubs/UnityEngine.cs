// Stand-in for the Unity engine: the members the project calls. Transform.position is the parent's
// position plus localPosition; it applies no parent rotation or scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class SerializeField : Attribute {}

	public class Object {
		public string name;
		/// <summary>
		/// Copies only the transform values, a renderer's colour and the children; Unity clones
		/// every component.
		/// </summary>
		public static Object Instantiate(Object original) {
			Transform from = ((GameObject)original).transform, to = new GameObject(original.name).transform;
			(to.localPosition, to.localRotation, to.localScale) = (from.localPosition, from.localRotation, from.localScale);
			if(from.renderer != null) {
				to.gameObject.AddComponent<MeshRenderer>().material = new() { color = from.renderer.material.color };
			}
			foreach(Transform child in from) {
				((GameObject)Instantiate(child.gameObject)).transform.parent = to;
			}
			return to.gameObject;
		}
		/// <summary>
		/// Only detaches the object from its parent; Unity destroys it at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) => ((GameObject)obj).transform.parent = null;
	}

	public class GameObject : Object {
		public int layer;
		public Transform transform;
		internal List<Component> components = new();
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public MeshRenderer renderer => gameObject.components.OfType<MeshRenderer>().FirstOrDefault();
	}

	public class MonoBehaviour : Component {}

	/// <summary>
	/// Settable here; in Unity Camera.main is read-only.
	/// </summary>
	public class Camera : Component { public static Camera main; }

	public class MeshRenderer : Component { public Material material; }

	public class Material { public Color color; }

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new();
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale = new(1, 1, 1);
		public Transform parent {
			get;
			set {
				field?.children.Remove(this);
				field = value;
				value?.children.Add(this);
			}
		}
		public Vector3 position => (parent?.position ?? default) + localPosition;
		public Vector3 forward {
			get {
				Vector3 angles = localRotation.eulerAngles * (Mathf.PI / 180);
				return new Vector3(Mathf.Sin(angles.y) * Mathf.Cos(angles.x), -Mathf.Sin(angles.x), Mathf.Cos(angles.y) * Mathf.Cos(angles.x));
			}
		}
		public void LookAt(Vector3 target) {
			Vector3 d = target + position * -1;
			float degrees = 180 / Mathf.PI;
			localRotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * degrees, MathF.Atan2(d.x, d.z) * degrees, 0);
		}
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public struct Quaternion {
		/// <summary>
		/// Keeps the angles exactly as given, so -90 stays -90; Unity's eulerAngles reads back
		/// angles from 0 up to 360.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
		public static Quaternion Euler(Vector3 euler) => new() { eulerAngles = euler };
	}

	public struct Vector2 {
		public float x, y;
		public static Vector2 one => new() { x = 1, y = 1 };
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Sin(float f) => MathF.Sin(f);
		public static float Cos(float f) => MathF.Cos(f);
	}

	public static class Random {
		static System.Random generator = new();
		public static int seed { set => generator = new(value); }
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	/// <summary>
	/// Settable here; Unity's Time.time is read-only.
	/// </summary>
	public static class Time { public static float time; }
}
