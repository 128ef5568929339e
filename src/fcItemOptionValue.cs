/*
 * Pairs an integer key with a float value, both zero by default.
 */
using UnityEngine;


public struct fcItemOptionValue
{
    public int _key;
    public float _value;


    public fcItemOptionValue(int key = 0, float value = 0.0f)
    {
        _key = key;
        _value = value;
    }
}
