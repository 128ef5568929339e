/*
 * Shows or hides a coloured circle under a target: SetTagetCircle reuses a circle among the
 * target's children or instantiates the prefab by name, parents it at the origin with scale 10,
 * tints it and enables its renderer; DisalbeTagetCircle only disables the renderer, leaving the
 * object for reuse.
 */
using UnityEngine;

public class fcTagetCircle : MonoBehaviour 
{
	public const string _target_circle_name = "TagetCircle";

	public static void SetTagetCircle(GameObject taget, Color color, float scale)
	{
		if (taget == null) return;

        GameObject gameobject   = null;
		fcTagetCircle comp = taget.GetComponentInChildren<fcTagetCircle>();

		if (comp == null)
		{
			gameobject = fcSingleton<fcResourceManager>.Instance.LoadPrefabAndInstantiate(_target_circle_name);
            gameobject.SetActive(true);
			comp = gameobject.GetComponent<fcTagetCircle>();
		}

        comp.gameObject.transform.parent = taget.gameObject.transform;
        comp.transform.localPosition = Vector3.zero;
        comp.transform.localScale = Vector3.one * 10;
        Renderer rend = comp.GetComponent<Renderer>();

        // With two or more materials, only the second one is tinted.
        if (rend.materials.Length >= 2)
        {
            rend.materials[1].color = color;
        }
        else
            rend.material.color = color;

        rend.enabled = true;
	}

	public static void DisalbeTagetCircle(GameObject taget)
	{
		if (taget == null) return;
		fcTagetCircle comp = taget.GetComponentInChildren<fcTagetCircle>();

		if (comp != null)
		{
			comp.GetComponent<Renderer>().enabled = false;
		}
	}
}
