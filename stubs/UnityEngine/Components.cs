// Stand-in for Unity's built-in components (UnityEngine): not Unity, only the members that the
// game's scripts use. Nothing is simulated or drawn: the components keep what they are told.
using System.Collections.Generic;

namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1;
		public float drag { get; set; }
		public bool useGravity { get; set; } = true;

		// Changes the velocity at once, as each force mode would over one frame.
		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) {
			if (mode == ForceMode.Force)
				velocity += force * (Time.deltaTime / mass);
			else if (mode == ForceMode.Acceleration)
				velocity += force * Time.deltaTime;
			else if (mode == ForceMode.Impulse)
				velocity += force / mass;
			else
				velocity += force;
		}
	}

	public class ConstantForce : Behaviour {
		public Vector3 torque { get; set; }
	}

	public class Collider : Component {
		public bool isTrigger { get; set; }

		// For Physics.Raycast, every collider is a sphere of this radius around its object.
		public float radius = 0.5f;
	}

	public class Collision {
		readonly GameObject other;

		// The host, standing in for the physics engine, makes one for each contact it reports.
		public Collision (GameObject other) {
			this.other = other;
		}

		public GameObject gameObject { get { return other; } }
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics {
		// The nearest collider on an active object that the ray meets within maxDistance; a sphere
		// that holds the origin is not hit.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit ();
			Vector3 along = direction / direction.magnitude;
			float nearest = maxDistance;
			foreach (Component component in Engine.components) {
				Collider collider = component as Collider;
				if (collider == null || !collider.gameObject.activeInHierarchy)
					continue;
				Vector3 toCentre = collider.transform.position - origin;
				float reach = Vector3.Dot (toCentre, along);
				float apart = Vector3.Dot (toCentre, toCentre) - reach * reach;
				float radius2 = collider.radius * collider.radius;
				if (toCentre.magnitude <= collider.radius || reach < 0 || apart > radius2)
					continue;
				float distance = reach - (float)System.Math.Sqrt (radius2 - apart);
				if (distance <= nearest) {
					nearest = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class AnimationClip : Object {
		// There are no clip files, so the host sets each clip's length.
		public float length { get; set; }
	}

	public class Animation : Behaviour {
		string playing;

		public void CrossFade (string animation) {
			playing = animation;
		}

		public void Stop () {
			playing = null;
		}

		public bool IsPlaying (string name) {
			return playing == name;
		}
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		readonly Dictionary<string, float> floats = new Dictionary<string, float> ();
		readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3> ();
		readonly Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion> ();
		readonly Dictionary<AvatarIKGoal, float> ikPositionWeights = new Dictionary<AvatarIKGoal, float> ();
		readonly Dictionary<AvatarIKGoal, float> ikRotationWeights = new Dictionary<AvatarIKGoal, float> ();

		// Set by the host: there is no controller asset to count the layers of.
		public int layerCount { get; set; } = 1;

		// What SetLookAtPosition and SetLookAtWeight were last given (the stand-in's own, for a reader).
		public Vector3 lookAtPosition { get; private set; }
		public float lookAtWeight { get; private set; }

		public Vector3 rootPosition { get { return transform.position; } }

		public void SetBool (string name, bool value) {
			bools[name] = value;
		}

		public bool GetBool (string name) {
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}

		public void SetFloat (string name, float value) {
			floats[name] = value;
		}

		// Eases toward the value: dampTime is about the time the gap takes to close.
		public void SetFloat (string name, float value, float dampTime, float deltaTime) {
			float current = GetFloat (name);
			float step = dampTime <= 0 ? 1 : System.Math.Min (1, deltaTime / dampTime);
			floats[name] = current + (value - current) * step;
		}

		public float GetFloat (string name) {
			float value;
			return floats.TryGetValue (name, out value) ? value : 0;
		}

		public void SetLookAtPosition (Vector3 lookAtPosition) {
			this.lookAtPosition = lookAtPosition;
		}

		public void SetLookAtWeight (float weight, float bodyWeight, float headWeight, float eyesWeight, float clampWeight) {
			lookAtWeight = weight;
		}

		public void SetIKPosition (AvatarIKGoal goal, Vector3 goalPosition) {
			ikPositions[goal] = goalPosition;
		}

		public void SetIKRotation (AvatarIKGoal goal, Quaternion goalRotation) {
			ikRotations[goal] = goalRotation;
		}

		public void SetIKPositionWeight (AvatarIKGoal goal, float value) {
			ikPositionWeights[goal] = value;
		}

		public void SetIKRotationWeight (AvatarIKGoal goal, float value) {
			ikRotationWeights[goal] = value;
		}

		public Vector3 GetIKPosition (AvatarIKGoal goal) {
			Vector3 value;
			return ikPositions.TryGetValue (goal, out value) ? value : new Vector3 ();
		}

		public Quaternion GetIKRotation (AvatarIKGoal goal) {
			Quaternion value;
			return ikRotations.TryGetValue (goal, out value) ? value : Quaternion.identity;
		}

		public float GetIKPositionWeight (AvatarIKGoal goal) {
			float value;
			return ikPositionWeights.TryGetValue (goal, out value) ? value : 0;
		}

		public float GetIKRotationWeight (AvatarIKGoal goal) {
			float value;
			return ikRotationWeights.TryGetValue (goal, out value) ? value : 0;
		}
	}

	public class GUIText : Behaviour {
		public string text { get; set; }
	}

	public class Camera : Behaviour {
		// The camera that is rendering, while OnWillRenderObject runs; else null.
		public static Camera current { get; internal set; }
	}
}
