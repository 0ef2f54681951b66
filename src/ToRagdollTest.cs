using UnityEngine;

public class ToRagdollTest : MonoBehaviour {

	// The animated body and the ragdoll are children of the enemy's root, which keeps running.
	public GameObject body;
	public GameObject ragdoll;
	public RagdollSetup[] bones;

	/// <summary>
	/// Each ragdoll bone takes its original bone's pose, then the ragdoll replaces the animated body.
	/// </summary>
	public void Dead () {
		foreach (RagdollSetup bone in bones) {
			bone.ragdollBone.position = bone.originalBone.position;
			bone.ragdollBone.rotation = bone.originalBone.rotation;
		}
		ragdoll.SetActive (true);
		body.SetActive (false);
	}
}
