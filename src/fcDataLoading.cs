/*
 * Loads game data through the data manager, passing the progress field by reference, then sets
 * progress to one.
 */
using UnityEngine;

public class fcDataLoading {

	public float _load_progress;

	public void Loading()
	{
		_load_progress = 0.0f;;

		if( !fcSingleton<fcDataManager>.Instance.LoadData(ref _load_progress))
		{

		}

		_load_progress = 1.0f;
	}
}
