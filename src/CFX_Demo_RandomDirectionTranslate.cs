/*
 * Moves an object each frame in a direction that is random but fixed at Start, with optional extra
 * movement along gravity.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour {

    private Vector3 dir;
    public float speed = 30f;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public bool gravity;

    void Start () {
        // The three random values are normalized, and Scale then keeps only the axes set in axis;
        // with the default forward axis only z survives, giving a value between 0 and 1 before
        // baseDir is added.
        dir = new Vector3(Random.Range(0.0f,360.0f), Random.Range(0.0f,360.0f), Random.Range(0.0f,360.0f)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }
    
    void Update () {
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity) {
            // This moves by a fixed offset per second rather than accumulating velocity, so the
            // fall does not speed up.
            transform.Translate(Physics.gravity * Time.deltaTime);
        }
    }
}
