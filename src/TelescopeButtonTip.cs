/*
 * Shows the keyboard key image or the joystick image on the Container/Key sprite, rechecked every
 * frame so it follows controller connection changes.
 */
using UnityEngine;

public class TelescopeButtonTip: MonoBehaviour
{
    SpriteRenderer Key;
    public Sprite[] KeysImages;

    public virtual void Start()
    {
        Key = transform.Find("Container").Find("Key").GetComponent<SpriteRenderer>();
        Check();
    }

    public virtual void Check()
    {
        if(!InputX.JoystickConnected)
        {
            // KeysImages needs at least two entries: 0 for keyboard, 1 for joystick.
            Key.sprite = KeysImages[0];
        }
        else
        {
            Key.sprite = KeysImages[1];
        }
    }

    public virtual void Update()
    {
        Check();
    }
}
