/*
 * Destroys itself when its boss is missing at start or later, or is active with the Death flag
 * set.
 */
using UnityEngine;

[System.Serializable]
public class BossGround : MonoBehaviour {
	
	public GameObject Boss;
	public Animator BossAnimator;
	
	void Start () {
		if(Boss != null){
			BossAnimator = Boss.GetComponent<Animator>();
		}
		else {
			Destroy(gameObject);
		}
	}

	void Update () {
		if(Boss == null || Boss.activeSelf == true && BossAnimator.GetBool("Death") == true){
			Destroy(gameObject);
		}
	}
}
