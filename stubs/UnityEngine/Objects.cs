// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt here: objects, components,
// behaviours and the transform hierarchy, written from the scripts' calls. The frame loop that
// drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get => objectName;
			set => objectName = value;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Copies a GameObject with its children and their components, and returns the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component from)
				{
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object made in map.Values)
			{
				if (made is MonoBehaviour behaviour && behaviour.gameObject.activeInHierarchy)
				{
					Host.Wake(behaviour);
				}
			}
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			copy.transform.AttachTo(parent);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component part in source.components)
			{
				if (!(part is Transform))
				{
					map[part] = copy.Attach((Component)Activator.CreateInstance(part.GetType()));
				}
			}
			foreach (Transform child in source.transform)
			{
				CopyTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// Public fields, as the inspector would keep them; one that points into the copied
		// hierarchy points at the copy's counterpart.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = field.GetValue(from);
				if (value is Object inside && map.TryGetValue(inside, out Object counterpart))
				{
					value = counterpart;
				}
				field.SetValue(to, value);
			}
			to.CopyState(from);
		}

		/// <summary>Removes the object at the end of this frame; Destroy(null) does nothing.</summary>
		public static void Destroy(Object obj) => Destroy(obj, 0);

		/// <summary>Removes the object once the given seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj != null)
			{
				Host.ScheduleDestroy(obj, t);
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.Objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public Collider collider => (Collider)GetComponent(typeof(Collider));
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
		public Renderer renderer => (Renderer)GetComponent(typeof(Renderer));
		public Light light => (Light)GetComponent(typeof(Light));

		/// <summary>Active itself and all its parents, and in the scene, not a prefab.</summary>
		public bool activeInHierarchy
		{
			get
			{
				Transform parent = transform.parent;
				return activeSelf && !destroyed && (parent == null ? !prefab : parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value) => activeSelf = value;

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		/// <summary>Host: the first component of that kind.</summary>
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		/// <summary>Host: adds a component; a behaviour wakes on the next frame.</summary>
		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		internal Component Attach(Component part)
		{
			part.owner = this;
			components.Add(part);
			return part;
		}

		/// <summary>The first active object of that name, else null.</summary>
		public static GameObject Find(string name)
		{
			return Host.Objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the method of that name on every behaviour of this object, with the value where
		/// the method takes one; a method that returns IEnumerator starts as a coroutine.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (activeInHierarchy)
			{
				foreach (Component part in components.ToArray())
				{
					if (part is MonoBehaviour behaviour && behaviour.enabled && !behaviour.destroyed)
					{
						Host.Call(behaviour, methodName, value);
					}
				}
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public string tag => owner.tag;
		public Collider collider => owner.collider;
		public Rigidbody rigidbody => owner.rigidbody;
		public Light light => owner.light;

		public override string name => owner.name;

		public Component GetComponent(Type type) => owner.GetComponent(type);

		/// <summary>Copies what the inspector would keep beyond the public fields.</summary>
		internal virtual void CopyState(Component from)
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		/// <summary>Runs the coroutine at once up to its first yield, then each frame as it asks.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartRoutine(this, routine);
		}

		/// <summary>
		/// Stops the coroutines started under that name. Only StartCoroutine(string) names one, and
		/// no script here uses it, so nothing stops.
		/// </summary>
		public void StopCoroutine(string methodName)
		{
		}

		/// <summary>Calls this behaviour's own method of that name, taking no parameters, after a delay.</summary>
		public void Invoke(string methodName, float time)
		{
			Host.Schedule(this, methodName, time, -1);
		}

		/// <summary>As Invoke, then again every repeatRate seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.Schedule(this, methodName, time, repeatRate);
		}
	}

	/// <summary>Position, rotation and scale, and the place in the hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get => parentTransform;
			set => SetParent(value, true);
		}

		public Transform root => parentTransform == null ? this : parentTransform.root;

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			AttachTo(newParent);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		internal void AttachTo(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
			set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		internal Vector3 TransformPoint(Vector3 point)
		{
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
		}

		static float Divide(float a, float b) => b == 0 ? 0 : a / b;

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		/// <summary>Moves along this object's own axes.</summary>
		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		/// <summary>Turns about this object's own axes, by Euler angles in degrees.</summary>
		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z, Space.Self);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
			if (relativeTo == Space.Self)
			{
				localRotation = localRotation * turn;
			}
			else
			{
				rotation = turn * rotation;
			}
		}

		/// <summary>Turns the forward axis toward the target, keeping up toward world up.</summary>
		public void LookAt(Transform target)
		{
			Vector3 direction = target.position - position;
			if (direction != Vector3.zero)
			{
				rotation = Quaternion.LookRotation(direction, Vector3.up);
			}
		}

		/// <summary>The children, in order.</summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
