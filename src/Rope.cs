/*
 * While the player hangs from a rope whose target collider belongs to this object, each frame
 * holds the player 1.55 units below the rope's height and leaves x and z unchanged.
 */
using UnityEngine;

[System.Serializable]
public class Rope : MonoBehaviour
{
    GameObject Player;
    PlayerControl PlayerControl;

	void Start ()
    {
        Player = GameObject.Find("Player");
        PlayerControl = Player.GetComponent<PlayerControl>();
	}

    void Update()
    {
        if (PlayerControl.RopeHang == true && PlayerControl.RopeTarget != null && PlayerControl.RopeTarget.collider.gameObject == gameObject)
            Player.transform.position = new Vector3(Player.transform.position.x, transform.position.y - 1.55f, Player.transform.position.z);
    }
}
