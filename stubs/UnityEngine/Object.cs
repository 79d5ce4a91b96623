// Stand-in for the Unity engine: objects in one scene, their components, and the behaviours that the
// player loop runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null and tests false.
		public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null) && !exists.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object {
			// Only a GameObject can be copied here. Unity also copies a component along with its
			// object, where this cast throws.
			Transform from = ((GameObject)(Object)original).transform;
			return Instantiate(original, from.position, from.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject copy = Copy((GameObject)(Object)original, original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		// Components are copied field by field; behaviours start again, children are copied below.
		static GameObject Copy(GameObject original, string name) {
			GameObject copy = new GameObject(name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.components.Clear();
			foreach (Component component in original.components) {
				// The copy is shallow, so list and array fields stay shared with the original. In
				// Unity the copy gets its own.
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
					behaviour.started = false;
				if (clone is Transform transform) {
					transform.parentTransform = null;
					transform.children = new List<Transform>();
					copy.transform = transform;
				}
				copy.components.Add(clone);
			}
			foreach (Transform child in original.transform.children) {
				Transform childCopy = Copy(child.gameObject, child.name).transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}

		public static void Destroy(Object obj) => PlayerLoop.pendingDestroys.Add(obj);
		public static void DestroyObject(Object obj) => Destroy(obj);

		internal static void Remove(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject gameObject) {
				GameObject.all.Remove(gameObject);
				foreach (Component component in gameObject.components)
					component.destroyed = true;
				foreach (Transform child in gameObject.transform.children.ToArray())
					Remove(child.gameObject);
				gameObject.transform.parent?.children.Remove(gameObject.transform);
			} else if (obj is Component component) {
				component.gameObject.components.Remove(component);
			}
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

		public static Object[] FindObjectsOfType(Type type) =>
			GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Transform transform { get; internal set; }

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			all.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		/// <summary>
		/// This matches the whole name only. Unity's Find also takes a path of names joined by
		/// slashes.
		/// </summary>
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

		// The components of type T on the objects active in the scene.
		internal static List<T> Active<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

		public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

		// Public List fields start empty, as Unity's serializer leaves them; a Transform type
		// (RectTransform) takes the place of the plain one.
		public T AddComponent<T>() where T : Component {
			T component = Activator.CreateInstance<T>();
			foreach (var field in typeof(T).GetFields())
				if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(List<>))
					field.SetValue(component, Activator.CreateInstance(field.FieldType));
			component.gameObject = this;
			if (component is Transform transform) {
				components.Remove(this.transform);
				this.transform = transform;
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy)
				return default;
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}
}
