/*
 * Each button of the confirm dialog takes its label from GameSystem.ConfirmDialog[ID - 1]. While
 * its ID matches the parent DialogConfirm's IDCount, it turns on its Light child and moves the
 * shared Cursor to its own height.
 */
using UnityEngine;

[System.Serializable]
public class DialogConfirmButton : MonoBehaviour
{
	private GlobalVar Global;
	private GameSystem GameSystem;
	public int ID;
	private DialogConfirm DialogConfirm;
	private GameObject ButtonLight;
	private Transform Cursor;

	public virtual void Start ()
	{
		Global = GameObject.Find ("GlobalVar").GetComponent<GlobalVar> ();
		this.GameSystem = Camera.main.transform.Find ("GameSystem").GetComponent<GameSystem> ();
		this.DialogConfirm = transform.parent.GetComponent<DialogConfirm> ();
		ButtonLight = transform.Find ("Light").gameObject;
		Cursor = transform.parent.Find ("Cursor");
		transform.Find ("Text").GetComponent<TextMesh> ().text = this.GameSystem.ConfirmDialog [ID - 1];
	}

	public virtual void Update ()
	{
		// A button that is not selected only turns its light off, so the cursor follows whichever
		// button matches.
		if (ID == this.DialogConfirm.IDCount) {
			ButtonLight.SetActive (true);
			var TempPosCur = Cursor.localPosition;
			Cursor.localPosition = new Vector3 (Cursor.localPosition.x, transform.localPosition.y, TempPosCur.z);
		} else {
			ButtonLight.SetActive (false);
		}
	}

	public virtual void Main ()
	{
	}
}
