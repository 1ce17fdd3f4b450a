/*
 * Switches a crystal between two looks: Active shows Sprites[1] and enables the child "Platform",
 * and Deactive shows Sprites[0] and disables it.
 */
using UnityEngine;

[System.Serializable]
public class CrystalPlatform : MonoBehaviour
{
	public Sprite[] Sprites;
	private SpriteRenderer SpriteRenderer;
	private GameObject Platform;

	public virtual void Start ()
	{
		SpriteRenderer = GetComponent<SpriteRenderer> ();
		Platform = transform.Find ("Platform").gameObject;
	}

	public virtual void Active ()
	{
		SpriteRenderer.sprite = Sprites [1];
		Platform.SetActive (true);
	}

	public virtual void Deactive ()
	{
		SpriteRenderer.sprite = Sprites [0];
		Platform.SetActive (false);
	}

	public virtual void Main ()
	{
	}
}
