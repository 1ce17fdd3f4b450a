/*
 * Manages one entry in the joystick-mapping list. It hides itself when outside the limits and,
 * when highlighted, starts remapping on Confirm if a joystick is present. Escape cancels the
 * mapping.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[Serializable]
public class JoystickButton : MonoBehaviour
{
	private GlobalVar Global;
	
	private TextMesh Text;
	
	private JoystickMappingScrollView JoystickMapping;
	
	private SpriteRenderer SpriteRenderer;
	
	private SpriteRenderer IconSprite;
	
	public Transform UpLimit;
	
	public Transform DownLimit;
	
	public int ID;
	
	public bool IsAxis;
	
	public float StartPosY;
	
	public virtual void  OnEnable()
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Text = transform.Find("Text").gameObject.GetComponent<TextMesh>();
		JoystickMapping = transform.parent.gameObject.GetComponent<JoystickMappingScrollView>();
		SpriteRenderer = GetComponent<SpriteRenderer>();
		IconSprite = transform.Find("Icon").gameObject.GetComponent<SpriteRenderer>();
		// Each enable puts the entry back at StartPosY.
		transform.localPosition = new Vector3(transform.localPosition.x, StartPosY, transform.localPosition.z);
	}
	
	public virtual IEnumerator  MappingStart()
	{
		if (!IsAxis) {Text.text = JoystickMapping.GameSystem.JoypadPressKey;}
		else {Text.text = JoystickMapping.GameSystem.JoypadMoveAxis;}
		JoystickMapping.MenuSoundEffect.SendMessage("PlayAudio", 1);
		yield return new WaitForEndOfFrame();
		// MapButton is set only after the frame ends, so it reads false for the rest of this
		// frame.
		JoystickMapping.MapButton = true;
	}
	
	public virtual void  HideShow(int Index)
	{
		// Index becomes the alpha, so 0 hides the entry and 1 shows it.
		SpriteRenderer.color = new Color(SpriteRenderer.color.r, SpriteRenderer.color.g, SpriteRenderer.color.b, Index);
		Text.color = new Color(Text.color.r, Text.color.g, Text.color.b, Index);
		IconSprite.color = new Color(IconSprite.color.r, IconSprite.color.g, IconSprite.color.b, Index);
	}
	
	public virtual void  Update()
	{
		// The 0.02 margin keeps an entry that sits right at a limit visible.
		if (transform.localPosition.y - 0.02f > UpLimit.localPosition.y)
		{
			HideShow(0);
		}
		else
		{
			if (transform.localPosition.y + 0.02f < DownLimit.localPosition.y)
			{
				HideShow(0);
			}
			else
			{
				HideShow(1);
			}
		}
		// Only the entry whose ID matches the parent's IDCount reacts to input.
		if (ID == JoystickMapping.IDCount)
		{
			if (!JoystickMapping.MapButton)
			{
				if (Input.GetKeyDown(Global.GameControl.Confirm) || Input.GetButtonDown(Global.GameControl.JoystickButtonA))
				{
					if (InputX.JoystickConnected)
					{
						StartCoroutine(MappingStart());
					}
					else
					{
						// With no joystick connected, a sound plays and mapping does not start.
						JoystickMapping.MenuSoundEffect.SendMessage("PlayAudio", 0);
					}
				}
			}
			if (JoystickMapping.MapButton && Input.GetKeyDown(KeyCode.Escape))
			{
				JoystickMapping.MenuSoundEffect.SendMessage("PlayAudio", 1);
				StartCoroutine(JoystickMapping.MapComplete(false));
			}
		}
	}
	
	public virtual void  Main()
	{
	}
}
