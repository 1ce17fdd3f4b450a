/*
 * Acts as the in-between scene: on start it clears GlobalVar.ChangeScene and asynchronously loads
 * the scene whose name the previous screen stored in GlobalVar.GameData.SceneName.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection.Emit;
using UnityEngine.Networking;
using UnityEngine.Networking;
using System.Collections.Generic;

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class Loading : MonoBehaviour
{
	private GlobalVar Global;

	private AsyncOperation async;


	public virtual IEnumerator Start()
	{
		Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));

		Global.ChangeScene = false;

		async = ApplicationX.LoadLevelAsync(Global.GameData.SceneName);

		// Yielding the AsyncOperation suspends this coroutine until the load finishes.
		yield return async;
	}

	public virtual void Main()
	{

	}
}
