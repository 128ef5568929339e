/*
 * Static camera-rect entry points whose method bodies perform no work.
 */
using UnityEngine;

public class fcAspectUtility : MonoBehaviour {

    public static void UpdateAllCameraRect()
    {
    }
    public static void SetCameraRect(Camera taget_cam)
    {
    }
}
