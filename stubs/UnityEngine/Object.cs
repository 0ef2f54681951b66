// Stand-in for Unity's scene objects (UnityEngine): not Unity, only the members that the game's
// scripts use, doing what the scripts rely on.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object x, Object y) {
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals (x, y);
		}

		public static bool operator != (Object x, Object y) {
			return !(x == y);
		}

		public static implicit operator bool (Object exists) {
			return exists != null;
		}

		public override bool Equals (object other) {
			return (other == null || other is Object) && this == (Object)other;
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		public override string ToString () {
			return name + " (" + GetType ().FullName + ")";
		}

		// Copies a GameObject with its components and children; references inside the copied
		// hierarchy are pointed at the copies.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			GameObject copy = Copy ((GameObject)original, copies);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object made in copies.Values) {
				if (made is Transform || made is GameObject)
					continue;
				for (System.Type type = made.GetType (); type != typeof (Component); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue (made);
						if (value is Object && copies.ContainsKey ((Object)value))
							field.SetValue (made, copies[(Object)value]);
						else if (value is IDictionary)
							field.SetValue (made, System.Activator.CreateInstance (value.GetType (), value));
					}
				}
			}
			return copy;
		}

		static GameObject Copy (GameObject original, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject (original.name);
			copy.tag = original.tag;
			copy.SetActive (original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components) {
				if (component is Transform)
					continue;
				Component made = (Component)component.MemberwiseClone ();
				if (made is MonoBehaviour)
					((MonoBehaviour)made).awoken = ((MonoBehaviour)made).started = false;
				copy.Attach (made);
				copies[component] = made;
			}
			foreach (Transform child in original.transform)
				Copy (child.gameObject, copies).transform.SetParent (copy.transform);
			return copy;
		}

		public static void Destroy (Object obj, float t = 0) {
			if ((object)obj != null)
				Engine.destroys.Add (new KeyValuePair<Object, double> (obj, Engine.time + t));
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject kept = target as GameObject ?? ((Component)target).gameObject;
			kept.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		bool active = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component> ();
		readonly Transform _transform;

		public GameObject (string name) {
			this.name = name;
			_transform = new Transform ();
			Attach (_transform);
			Engine.objects.Add (this);
		}

		public Transform transform { get { return _transform; } }

		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public void SetActiveRecursively (bool state) {
			active = state;
			foreach (Transform child in _transform)
				child.gameObject.SetActiveRecursively (state);
		}

		internal void Attach (Component component) {
			component.gameObject = this;
			components.Add (component);
			Engine.components.Add (component);
		}

		public T GetComponent<T> () {
			foreach (Component component in components) {
				if (component is T)
					return (T)(object)component;
			}
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			Attach (component);
			return component;
		}

		// This object and its children, leaving out the inactive ones.
		public T[] GetComponentsInChildren<T> () {
			List<T> found = new List<T> ();
			AddComponentsInChildren (found);
			return found.ToArray ();
		}

		void AddComponentsInChildren<T> (List<T> found) {
			if (!activeInHierarchy)
				return;
			foreach (Component component in components) {
				if (component is T)
					found.Add ((T)(object)component);
			}
			foreach (Transform child in _transform)
				child.gameObject.AddComponentsInChildren (found);
		}

		// Calls the named method, public or private, on every script of this object; a method that
		// returns IEnumerator runs as a coroutine. Inactive objects get no messages.
		public void SendMessage (string methodName, object value = null) {
			if (!activeInHierarchy)
				return;
			foreach (Component component in components.ToArray ()) {
				if (component is MonoBehaviour)
					Engine.Call ((MonoBehaviour)component, methodName, value);
			}
		}

		public static GameObject Find (string name) {
			foreach (GameObject found in Engine.objects) {
				if (found.name == name && found.activeInHierarchy)
					return found;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		// Runs the routine up to its first yield now, then on through the frames.
		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume (new Engine.Routine { owner = this, steps = routine });
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Transform : Component, IEnumerable {
		Transform _parent;
		readonly List<Transform> children = new List<Transform> ();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);

		// Position and rotation compose through the parents; scale does not.
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				SetParent (value);
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		internal void SetParent (Transform value) {
			if ((object)_parent != null)
				_parent.children.Remove (this);
			_parent = value;
			if ((object)value != null)
				value.children.Add (this);
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public IEnumerator GetEnumerator () {
			return children.ToArray ().GetEnumerator ();
		}

		public Transform FindChild (string name) {
			foreach (Transform child in children) {
				if (child.name == name)
					return child;
			}
			return null;
		}

		public void Translate (float x, float y, float z) {
			position += rotation * new Vector3 (x, y, z);
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle);
		}

		public void LookAt (Transform target) {
			Vector3 direction = target.position - position;
			if (direction.magnitude > 0)
				rotation = Quaternion.LookRotation (direction);
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}

		public Vector3 InverseTransformPoint (Vector3 position) {
			return Quaternion.Inverse (rotation) * (position - this.position);
		}
	}
}
