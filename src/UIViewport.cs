/*
 * Shows a second camera's view inside a screen region framed by two marker transforms. Every
 * LateUpdate projects the markers through the source camera, turns them into this camera's
 * normalized viewport rectangle, and scales its orthographic size with the region's height.
 */
using UnityEngine;

/// <summary>
/// This script makes it possible to create picture-in-picture effect, where a sub-region of the screen will contain a different camera's view.
/// For instance it's useful for creating mini-map in the corner of the screen (although to simply clip one UIPanel to another don't use this script -- use UIPanel and it's Clipping ability instead).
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
		// Falls back to the main camera. LateUpdate uses sourceCamera without a null check.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rects are fractions of the screen with y measured from the bottom, so y
			// comes from the lower marker. On a 1000x500 screen with topLeft at (100,400) and
			// bottomRight at (300,200), the rect is x 0.1, y 0.4, w 0.2, h 0.4.
			Rect rect = new Rect(
				topLeftPos.x / Screen.width,
				bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height);

			// With fullSize 1 and a rect height of 0.4, the orthographic size is 0.4.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
