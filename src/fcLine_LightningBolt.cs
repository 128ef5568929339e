using UnityEngine;

public class fcLine_LightningBolt : fcLine 
{
	private MeshRenderer[]	_lst_renderer	= null;
	// Use this for initialization 
	void Start () 
	{
		Init();

		// Each child renderer gets its own material instance with a random seed, so bolts do not
		// flicker in step.
		_lst_renderer = base.gameObject.GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer renderer in _lst_renderer)
		{
			renderer.material.SetFloat("_StartSeed", Random.Range(10,50));
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdatePoint();
	}
	
}
