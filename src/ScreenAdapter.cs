using UnityEngine;

/// <summary>
/// Keeps HUD and menu parts at a fixed distance from the edges of the main camera's view, whatever
/// the screen's aspect.
/// </summary>
public static class ScreenAdapter
{
	// Puts the transform that many units in from the left edge of the view.
	public static void LeftAnchor (Transform target, float units)
	{
		Camera cam = Camera.main;
		float edge = cam.transform.position.x - cam.orthographicSize * cam.aspect;
		target.position = new Vector3(edge + units, target.position.y, target.position.z);
	}

	// Puts the transform that many units in from the right edge of the view.
	public static void RightAnchor (Transform target, float units)
	{
		Camera cam = Camera.main;
		float edge = cam.transform.position.x + cam.orthographicSize * cam.aspect;
		target.position = new Vector3(edge - units, target.position.y, target.position.z);
	}
}
