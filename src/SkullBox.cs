/*
 * Interaction point: while an object tagged Player is inside the trigger, the Tip child is shown
 * and the box can be pressed. Pressing the interact key or button B while not paused turns off its
 * collider and removes this component, which ends all further interaction with it.
 */
using UnityEngine;

[System.Serializable]
public class SkullBox : MonoBehaviour
{
    GlobalVar Global;
    public GameObject Arrow, Soul;
    bool CanPress;

    void Start()
    {
        Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
    }

    void Update()
    {
        if (Global.Pause == false && (Input.GetKeyDown(Global.GameControl.InteractKey) || Input.GetButtonDown("B")))
            if (CanPress)
            {
                GetComponent<Collider2D>().enabled = false;
                CanPress = false;
                Destroy(GetComponent<SkullBox>());
            }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            CanPress = true;
            transform.Find("Tip").gameObject.SetActive(true);
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            CanPress = false;
            transform.Find("Tip").gameObject.SetActive(false);
        }
    }
}
