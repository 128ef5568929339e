/*
 * Holds one static wind vector for spring bones. Each Update sets it to _wind_direction scaled by
 * Perlin noise sampled along time, so strength varies smoothly between about zero and the full
 * direction. Instance holds whichever component ran Start last.
 */
using UnityEngine;

public class fcSpringWind : MonoBehaviour
{
    //風向
    public Vector3 _wind_direction = Vector3.zero;
    private static Vector3 _wind_force = Vector3.zero;

    //反射此物件
    private static fcSpringWind _instance;
    public static fcSpringWind Instance
    {
        get { return _instance; }
    }

    //外部取得目前風力
    public static Vector3 GetWindForce()
    {
        return _wind_force;
    }

    //初始化
    private void Start()
    {
        _instance = this;
    }

    //目前風力
    private void Update()
    {
        _wind_force = _wind_direction * Mathf.PerlinNoise(Time.time, 0f);
    }

}
