/*
 * Counts play time into GlobalVar.GameData as hours, minutes and seconds, adding one second for
 * each whole second of frame time.
 */
using UnityEngine;
using System;
using System.Reflection.Emit;
using UnityEngine.Networking;
using UnityEngine.Networking;

[Serializable]
public class PlayTime : MonoBehaviour
{
	private GlobalVar Global;
	private float TimeCount;


	public virtual void Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
	}


	public virtual void Update()
	{
		TimeCount = TimeCount + Time.deltaTime;

		if (TimeCount >= 1)
		{
			Global.GameData.Sec = Global.GameData.Sec + 1;
			// The counter resets to 0, not to the leftover fraction.
			TimeCount = 0;
		}


		// The carries run in order within one frame, so 59:59 plus one second becomes the next
		// hour at 0:00.
		if (Global.GameData.Sec > 59)
		{
			Global.GameData.Sec = 0;
			Global.GameData.Min = Global.GameData.Min + 1;
		}

		if (Global.GameData.Min > 59)
		{
			Global.GameData.Min = 0;
			Global.GameData.Hour = Global.GameData.Hour + 1;
		}
	}

	public virtual void Main()
	{

	}
}
