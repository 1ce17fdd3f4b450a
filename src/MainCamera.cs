/*
 * Moves the camera in one of three ways: a fixed-offset follow of the Player, a damped follow that
 * holds the player at a set screen point, or a tween to a target and back. A short horizontal
 * shake can be layered on top. DampMove picks the follow mode, and IsFollowPlayer turns following
 * off during MoveCamera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[System.Serializable]
public class MainCamera : MonoBehaviour
{
	private GlobalVar Global;

	private Vector3 Offset;
	private GameObject Player;

	public bool IsCameraIdle = false;
	public float dampTime = 0.3f;
	private Vector3 velocity = Vector3.zero;

	public bool DampMove;
	public bool IsFollowPlayer = true;
	public float TweenTime;
	public float DelayTime;
	private float Shake;

	private Vector3 point;
	private Vector3 delta;
	private Vector3 destination;


	public virtual void Start() 
	{
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		Player = GameObject.Find("Player");

		Offset = transform.position;
	}



	public virtual void TweenComplete()
	{

	}

	public virtual void MoveCamera(Transform Target, float TT, float DT)
	{
		TweenTime = TT;
		DelayTime = DT;

		IsFollowPlayer = false;

		// A call made while the camera is already tweening is ignored, though it still turns
		// following off.
		if (!LeanTween.isTweening(gameObject))
			LeanTween.move(gameObject, Target.position, TweenTime).setOnComplete(ReturnCamera);
	}

	public virtual void ReturnCamera()
	{
		LeanTween.move(gameObject, new Vector3(Player.transform.position.x, Player.transform.position.y + 1.9f, -10), TweenTime).setOnComplete(TweenComplete).setDelay(DelayTime);
	}

	public virtual void Shaking(float ShakePower)
	{
		// For example, a power of 10 gives a shake of 0.025 units, applied every 0.01 s for 0.4 s.
		Shake = ShakePower * 0.0025f;
		InvokeRepeating("CameraShake", 0, 0.01f);
		Invoke("StopShaking", 0.4f);
	}

	public virtual void CameraShake()
	{
		if (!(Shake <= 0))
		{
			// Random.value lies in 0..1, so the offset lies between -Shake and +Shake; it is added
			// to the current x, so offsets add up until the follow code sets the position again.
			float shakeOffset = Random.value * Shake * 2 - Shake;
			Vector3 shakenPosition = transform.position;
			shakenPosition.x = shakenPosition.x + shakeOffset;
			transform.position = shakenPosition;
		}
	}

	public virtual void StopShaking()
	{
		CancelInvoke("CameraShake");
	}

	public virtual void LateUpdate()
	{
		if (IsFollowPlayer && !DampMove)
			transform.position = Player.transform.position + Offset;
	}

	public virtual void FixedUpdate()
	{
		if (DampMove && !Global.PlayerDeath && IsFollowPlayer)
		{
			point = (Vector3)Camera.main.WorldToViewportPoint(Player.transform.position);
			// delta is the player's distance from viewport point (0.5, 0.35), centred horizontally
			// and 35% up from the bottom, so the camera steers to put the player there.
			delta = Player.transform.position - (Vector3)Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.35f, point.z));
			destination = transform.position + delta;
			transform.position = (Vector3)Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}

		if (!(Vector2.Distance((Vector2)transform.position, (Vector2)destination) >= 0.01f))
			IsCameraIdle = true;
		else
			IsCameraIdle = false;
	}

	public virtual void Main()
	{

	}
}
