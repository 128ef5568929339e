/*
 * Base behaviour with do-nothing virtual hooks; OnBack reports false by default.
 */
using UnityEngine;

public class fcUIGlobal : MonoBehaviour {

	#region SCENE_CONTROLL
	virtual public void ChangeScene(fcE_UI_TYPE type, int part){}
	#endregion

	#region ACTIVE_EVENTS
	virtual public bool OnBack() { return false; }
	#endregion
}
