/*
 * Drifts a cloud along x toward random targets between its sibling Min and Max markers. It keeps
 * its y, pins z to 0.4 and picks a new target on arrival or whenever it is outside that range.
 */
using UnityEngine;

public class Clound : MonoBehaviour
{
	float RandX;
	float RandSPD;

	Transform Max;
	Transform Min;

	public virtual  void Start ()
	{
		Max     = transform.parent.Find ("Max");
		Min     = transform.parent.Find ("Min");
		RandX   = Random.Range (Min.localPosition.x, Max.localPosition.x);
		// The speed is between 0.01 and 0.09 local units per second, fixed for the cloud's
		// lifetime.
		RandSPD = Random.Range (0.01f, 0.09f);
	}

	public virtual  void Update ()
	{
		transform.localPosition = Vector3.MoveTowards (transform.localPosition, new Vector3 (RandX, transform.localPosition.y, 0.4f), RandSPD * Time.deltaTime);
		if (transform.localPosition == new Vector3 (RandX, transform.localPosition.y, 0.4f) || transform.localPosition.x > Max.localPosition.x || transform.localPosition.x < Min.localPosition.x) {
			RandX   = Random.Range (Min.localPosition.x, Max.localPosition.x);
		}
	}

}
