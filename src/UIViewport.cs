/*
 * Fits this camera's viewport to the screen area between two world anchors as seen by a source
 * camera. Start defaults the source to Camera.main, and LateUpdate recomputes each frame.
 */
using UnityEngine;

/// <summary>
/// Example script showing how to use an orthographic camera together with UI elements.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			var temp01 = sourceCamera.WorldToScreenPoint(topLeft.position);
			var temp02 = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// The rect is normalized with a bottom-left origin, so y comes from bottomRight. For
			// example, anchors at 200 and 600 px on an 800 px screen give x 0.25 and width 0.5.
			var rect = new Rect(temp01.x / Screen.width, temp02.y / Screen.height, (temp02.x - temp01.x) / Screen.width, (temp01.y - temp02.y) / Screen.height);
			var size = fullSize * rect.height;
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
