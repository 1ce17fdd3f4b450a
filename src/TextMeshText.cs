/*
 * Sets this object's TextMesh to GameSystem.DataOverwrite on start, finding GameSystem by object
 * name rather than under the main camera as the other scripts do.
 */
using UnityEngine;
using System;
using System.Reflection.Emit;
using UnityEngine.Networking;
using UnityEngine.Networking;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class TextMeshText : MonoBehaviour
{
	private GameSystem GameSystem;


	public virtual void Start()
	{
		GameSystem = (GameSystem)GameObject.Find("GameSystem").GetComponent(typeof(GameSystem));
		GetComponent<TextMesh>().text = GameSystem.DataOverwrite;
	}

	public virtual void Main()
	{

	}
}
