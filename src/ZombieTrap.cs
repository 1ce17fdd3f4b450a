/*
 * When a "PlayerCollider" enters the trigger, sends "ActiveZombieTrap" to Zombie on every entry.
 * DontRequireReceiver means no error if nothing handles it.
 */
using UnityEngine;

[System.Serializable]
public class ZombieTrap : MonoBehaviour
{
    public GameObject Zombie;

    //---------------
    //--{ On Events }-------
    //---------------
    //進入觸發區域
    public virtual void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag == "PlayerCollider") {
            Zombie.SendMessage("ActiveZombieTrap",SendMessageOptions.DontRequireReceiver);//啟用殭屍Trap
        }
    }
}
