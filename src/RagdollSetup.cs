using UnityEngine;

//A simple class to manage all the ragdoll parts.
[System.Serializable]
public class RagdollSetup
{
	/// <summary>
	/// Each entry pairs one source bone with its ragdoll counterpart.
	/// </summary>
	public Transform originalBone;
	public Transform ragdollBone;
	
}
