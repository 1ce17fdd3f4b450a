/*
 * A crow that sits until the player comes within 4 units. It then plays its sound, switches to the
 * Fly animation and flies up and away from the player at random speeds. It destroys itself once it
 * is more than 2 units beyond the background's Min or Max x.
 */
using UnityEngine;

public class Crow : MonoBehaviour
{
	GameObject Player;
	Animator Animator;

	Transform Max;
	Transform Min;

	bool StartFly;

	float XSpeed;
	float YSpeed;
	float ScaleX;

	public virtual  void Start ()
	{
		Player = GameObject.Find ("Player");
		Animator = GetComponent<Animator> ();

		Max = Camera.main.transform.Find ("BG").Find ("Max");
		Min = Camera.main.transform.Find ("BG").Find ("Min");

		// Horizontal speed is between 6 and 7 and vertical speed between 0.5 and 3.5, both in
		// units per second.
		XSpeed = Random.Range (6.0f, 7.0f);
		YSpeed = Random.Range (0.5f, 3.5f);
	}

	public virtual void FixedUpdate ()
	{
		if (!StartFly) {
			if (Vector2.Distance ((Vector2) Player.transform.position, (Vector2) this.transform.position) <= 4f) {
				GetComponent<AudioSource>().Play ();
				Animator.SetBool ("Fly", true);
				// With the player to the right, XSpeed is negated so the crow flies left;
				// otherwise it keeps its positive XSpeed and flies right.
				if (Player.transform.position.x > transform.position.x) {
					transform.localScale = transform.localScale = new Vector3 (1f, transform.localScale.y, transform.localScale.z);
					XSpeed = XSpeed * -1;
					ScaleX = 1;
				} else {
					transform.localScale = transform.localScale = new Vector3 (-1f, transform.localScale.y, transform.localScale.z);
					ScaleX = -1;
				}
				StartFly = true;
			}
		} else {
			// Inside FixedUpdate, Time.deltaTime returns the fixed step.
			transform.position = new Vector3 (transform.position.x + XSpeed * Time.deltaTime, transform.position.y, transform.position.z);
			transform.position = new Vector3 (transform.position.x, transform.position.y + YSpeed * Time.deltaTime, transform.position.z);
			// Min and Max sit under the camera's BG, so the limits move with the camera.
			if (transform.position.x > Max.position.x + 2 || transform.position.x < Min.position.x - 2) {
				Destroy (gameObject);
			}
		}
	}

}
