/*
 * Free-fly camera that moves only while the right mouse button is held. The Vertical and
 * Horizontal axes move it along its own forward and right directions, and mouse motion turns it.
 * Holding Left Shift triples the move speed.
 */
using UnityEngine;

public class fcCharacterMakerCamera : MonoBehaviour {

	const float CAMERA_SPEED = 10f;
	const float ROT_SPEED = 200f;

	//KeyCheck 만들기
	fcKeyCheck[] _key = new fcKeyCheck[2];
	
	void Start ()
	{
		_key[0] = new fcKeyCheck(KeyCode.Mouse1);
		_key[1] = new fcKeyCheck(KeyCode.LeftShift);
	}
	
	// Update is called once per frame
	void Update ()
	{
		foreach(fcKeyCheck key in _key)
		{
			key.Update();
		}
		
		// Both key checks are updated before this test, so releasing the button stops movement
		// from this frame onward.
		if (_key[0].p_bIspress == false)
			return;
		
		float _Speed = CAMERA_SPEED;
		
		if (_key[1].p_bIspress == true)
			_Speed = _Speed * 3.0f;
		
		float _Z = Input.GetAxis("Vertical") * Time.deltaTime * _Speed;
		float _X = Input.GetAxis("Horizontal") * Time.deltaTime * _Speed;
		
		
		transform.Translate(_X, 0, _Z);
		
		float mouseX = Input.GetAxis ("Mouse X") * Time.deltaTime * ROT_SPEED;
		float mouseY = Input.GetAxis ("Mouse Y") * Time.deltaTime * ROT_SPEED;
		// Mouse Y is negated so that moving the mouse up pitches the view up, because a positive X
		// rotation tilts the camera downward.
		transform.Rotate(-mouseY, mouseX, 0);
	}
}
