/*
 * An obstacle box with yaw rotation, position, scale and the two sector indices it joins. GetShape
 * returns its footprint outline in the XZ plane.
 */
using UnityEngine;

/// <summary>
/// 障碍
/// </summary>
public class fcMapInfoObstacle : fcMapInfoBase
{
    //旋转
    [fcXmlMapData("Rotation", true)]
    public float _rotation = 0;
    //位置
    [fcXmlMapData("Position", true)]
    public Vector3 _position = Vector3.zero;
    //缩放
    [fcXmlMapData("Scale", true)]
    public Vector3 _scale = Vector3.one;
    //扇区链接
    [fcXmlMapData("SectorGate", true)]
    public int[] _sector_gate = new int[2] { 0, 0 };

    /// <summary>
    /// 障碍物2D形状
    /// </summary>
    /// <returns></returns>
    public Vector2[] GetShape()
    {
        Vector2[] points = new Vector2[]
		{
			new Vector2(0.5f, 0.5f),
			new Vector2(0.5f, -0.5f),
			new Vector2(-0.5f, -0.5f),
			new Vector2(-0.5f, 0.5f)
		};

        Vector2 scale2d = new Vector2(_scale.x, _scale.z);
        // Uses half-angle sine and cosine: scalar²−degree² is cos θ and 2·scalar·degree is sin θ.
        // This gives x' = x cos θ + y sin θ and y' = y cos θ − x sin θ. At 90° the point (1,2)
        // becomes (2,−1), matching the yaw the gizmo box uses.
        float degree = Mathf.Sin(_rotation * Mathf.Deg2Rad * .5f);
        float scalar = Mathf.Cos(_rotation * Mathf.Deg2Rad * .5f);

        for (int i = 0; i < points.Length; ++i)
        {
            points[i] = Vector2.Scale(points[i], scale2d);

            float x = 2 * ((scalar) * points[i].y * degree) + points[i].x * (scalar * scalar - degree * degree);
            float y = 2 * ((-scalar) * points[i].x * degree) + points[i].y * (scalar * scalar - degree * degree);

            points[i].Set(x, y);
        }

        return points;
    }
}
