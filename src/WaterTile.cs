/*
 * Links a water tile to PlanarReflection and WaterBase components, taken from its parent or else
 * from itself when they are not assigned. Each time the tile is about to render, it passes the
 * current camera to both. ExecuteInEditMode makes this run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour
{
	public PlanarReflection reflection;
	public WaterBase waterBase;
	#region Unity Methods
	public void Start()
	{
		AcquireComponents();
	}
	#endregion

	#region Private Methods
	private void AcquireComponents()
	{
		if(!reflection)
		{	
			if(transform.parent)
			{
				reflection = transform.parent.GetComponent<PlanarReflection>();
			}
			else
			{
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}
		if(!waterBase)
		{	
			if(transform.parent)
			{
				waterBase = transform.parent.GetComponent<WaterBase>();
			}
			else
			{
				waterBase = transform.GetComponent<WaterBase>();
			}
		}
	}
	#endregion

	#region Handlers
	/// <summary>
	/// Unity calls this once for each camera about to render the tile, so each camera is reported
	/// separately.
	/// </summary>
	public void OnWillRenderObject() 
	{
		if(reflection)
		{
			reflection.WaterTileBeingRendered(transform, Camera.current);
		}
		if(waterBase)
		{
			waterBase.WaterTileBeingRendered(transform, Camera.current);
		}
	}
	#endregion
}
