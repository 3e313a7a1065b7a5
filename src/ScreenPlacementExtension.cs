/*
 * Places a transform at a screen anchor point, offset inward by pixels, in world space at the
 * transform's current depth. Each GameObject and Transform overload defaults the camera to
 * Camera.main and the offset to zero, then calls DoScreenPlacement.
 */
using UnityEngine;

public static class ScreenPlacementExtension
{	
	public static void ScreenPlacement(this GameObject target, ScreenPosition position)
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}

	public static void ScreenPlacement (this Transform target, ScreenPosition position) 
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) 
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) 
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}

	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		Vector3 screenPosition = Vector3.zero;
		// Depth for ScreenToWorldPoint is the z difference between target and camera, so the
		// object keeps its own z plane.
		float distanceBetweenCameraAndPlacement = -renderingCamera.transform.position.z + target.position.z;
		
		// Offsets count inward from the named edge: x is added from the left and subtracted from
		// the right, y is subtracted from the top. On an 800x600 screen, UpperRight with (10, 20)
		// maps pixel (790, 580). Middle anchors use integer halves and add x, subtract y.
		switch(position)
		{
		case ScreenPosition.UpperLeft:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceBetweenCameraAndPlacement));
			break;
		case ScreenPosition.UpperMiddle:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceBetweenCameraAndPlacement));
			break;
		case ScreenPosition.UpperRight:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceBetweenCameraAndPlacement));
			break;
		case ScreenPosition.Left:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceBetweenCameraAndPlacement));
			break;
		case ScreenPosition.Middle:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceBetweenCameraAndPlacement));
			break;
		case ScreenPosition.Right:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceBetweenCameraAndPlacement));
			break;
		case ScreenPosition.LowerLeft:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, distanceBetweenCameraAndPlacement));
			break;
		case ScreenPosition.LowerMiddle:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, distanceBetweenCameraAndPlacement));
			break;
		case ScreenPosition.LowerRight:
			screenPosition = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, distanceBetweenCameraAndPlacement));
			break;
		}
		
		// A value matched by no case leaves screenPosition at Vector3.zero, moving the object to
		// the world origin.
		target.transform.position = screenPosition;
	}
}
