/*
 * Gives each object a random tint and destroys the per-renderer material copy when the object is
 * destroyed.
 */
using UnityEngine;

public class fcParticleMaterial : MonoBehaviour
{
    void Awake()
    {
        // Reading Renderer.material creates an instance for this renderer, which OnDestroy then
        // destroys.
        Material mat = GetComponent<Renderer>().material;
        mat.color = new Color(Random.value, Random.value, Random.value);
        GetComponent<Renderer>().material = mat;
    }

    void OnDestroy()
    {
        DestroyImmediate(GetComponent<Renderer>().material);

    }
}
