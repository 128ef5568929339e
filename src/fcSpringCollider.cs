/*
 * Gives a spring collision sphere, centred on this transform, its radius, 0.1 by default.
 */
using UnityEngine;

public class fcSpringCollider : MonoBehaviour
{
    public float _collider_radius = 0.1f;
}
