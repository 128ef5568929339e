/*
 * Drops a shadow plane onto the terrain by casting a ray down from above the parent each Update;
 * the setters adjust the cached material and horizontal size.
 */
using UnityEngine;

[ExecuteInEditMode]
public class fcShadow_Plane : MonoBehaviour 
{
    public float _alpha = 1.0f;
	private Material    _material   = null;
	private Ray         _ray;

    void Awake()
    {
        _material = GetComponent<Renderer>().material;
		_ray = new Ray (transform.position, Vector3.down);
    }

    public void SetColor(Color color)
    {
        if (_material != null)
        {
            _material.color = color;
        }
    }

    public void SetTexture(Texture texture)
    {
        if (_material != null)
        {
            _material.mainTexture = texture;
        }
    }

    public void SetScale(float scale)
    {
        transform.localScale = new Vector3(scale, 1, scale);
    }

	void Update () 
    {
		// Starting one unit above the parent lets the ray still hit ground at or slightly above
		// the parent's position.
		_ray.origin = transform.parent.position + Vector3.up;
        RaycastHit hit;
        if (Physics.Raycast(_ray, out hit, Mathf.Infinity, fcSingleton<fcLayer>.Instance.p_pick_terrain))
        {
            if(hit.transform != null)
            {
                transform.position = hit.point;
            }
        }
	}
}
