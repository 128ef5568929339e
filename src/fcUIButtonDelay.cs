/*
 * Blocks repeated clicks by disabling this object's collider on each NGUI click and re-enabling it
 * after p_delay seconds, 0.3 by default.
 */
using UnityEngine;

public class fcUIButtonDelay : MonoBehaviour {
	float _delay = 0.3f;
	public float p_delay
	{	get{ return _delay;	} 
		set{ _delay = value;	}
	}

	void OnClick()
	{
		if (this.gameObject.GetComponent<Collider >() != null)
		{
			gameObject.GetComponent<Collider>().enabled = false;
			Invoke("EnableCollider", _delay);
		}
	}
	void EnableCollider()
	{
		gameObject.GetComponent<Collider>().enabled = true;
	}
}
