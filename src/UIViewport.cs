/*
 * Each LateUpdate, the two transforms are projected through the source camera, the main camera
 * unless one is set, into a normalized viewport rect for this camera. Orthographic size scales
 * with the rect's height.
 */
using UnityEngine;

/// <summary>
/// Resize the camera's viewport based on the source camera and the specified point.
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

	void Start() { mCam = GetComponent<Camera>(); if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport origin is bottom-left, so y comes from bottomRight and height is tl.y minus
			// br.y.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect)
				mCam.rect = rect;

			if (mCam.orthographicSize != size)
				mCam.orthographicSize = size;
		}
	}
}
