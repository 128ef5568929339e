using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// fc frame base.
/// interface for Base.
/// </summary>
public interface fcFrameBase
{
	/// <summary>
	/// Setting time duraution which is current.
	/// </summary>
	/// <value>The p time.</value>
	float p_fTime
	{
		// Holds the step's time value that Execute is driven against.
		get; set;
	}
	
	/// <summary>
	/// Execute the specified parent and current_time.
	/// </summary>
	void Execute(GameObject parent, float current_time, bool is_visible = true);

	/// <summary>
	/// Ends the process.
	/// </summary>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	void EndProcess(GameObject parent);
	
	/// <summary>
	/// Gets the list of resources to preload.
	/// </summary>
	List<string> GetPreloadList();

}

public enum fcFrameTargetMoveType
{
	None = 0,
	
	TargetToThis,
	ThisToTarget,
}
