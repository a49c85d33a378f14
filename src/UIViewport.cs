using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera"), ExecuteInEditMode, RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	private Camera mCam;

	// Use this for initialization
	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
		
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 vector = this.sourceCamera.WorldToScreenPoint(this.topLeft.position);
			Vector3 vector2 = this.sourceCamera.WorldToScreenPoint(this.bottomRight.position);
			// Screen y grows upward, so the bottom-right corner gives the rect's y. Corners at
			// (100,500) and (300,200) on a 1000x1000 screen give x 0.1, y 0.2, width 0.2, height
			// 0.3.
			Rect rect = new Rect((float)vector.x / (float)Screen.width, (float)vector2.y / (float)Screen.height, (vector2.x - vector.x) / ((float)Screen.width), (vector.y - vector2.y) / ((float)Screen.height));
			float num = this.fullSize * rect.height;
		
			
			if (rect != this.mCam.rect)
			{
				this.mCam.rect = rect;
			}

			
			if (this.mCam.orthographicSize != num)
			{
				this.mCam.orthographicSize = num;
			}
		}
	}
}
