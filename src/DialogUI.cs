/*
 * Slides two bars in and out with LeanTween for dialogs and cutscenes. ShowBars activates them and
 * moves them to y -4.8 and 4.8 over T seconds. HideBars moves them to -7 and 7 and deactivates
 * both once Bar2's tween ends. SetConfirm shows or hides the Confirm object.
 */
using UnityEngine;

[System.Serializable]
public class DialogUI : MonoBehaviour
{
	public GameObject Bar1;
	public GameObject Bar2;
	public GameObject Confirm;
	private GameObject ControlTip;
	private GameObject NpcName;

	public virtual void Start ()
	{
		NpcName = Bar1.transform.Find ("Name").gameObject;
		ControlTip = Bar1.transform.Find ("ControlTip").gameObject;
	}

	public virtual void ShowBars (float T, bool NpcDialog)
	{
		Bar1.SetActive (true);
		Bar2.SetActive (true);
		LeanTween.moveLocal (Bar1, new Vector3 (0, -4.8f, 0), T);
		LeanTween.moveLocal (Bar2, new Vector3 (0, 4.8f, 0), T);
		
		if (NpcDialog) {
			Vector3 TempPosName = NpcName.transform.position;
			// Camera x minus aspect times orthographic size is the left edge of the view, so the
			// name sits one unit inside it.
			NpcName.transform.position = new Vector3 ((Camera.main.transform.position.x - (Camera.main.aspect * Camera.main.orthographicSize)) + 1, TempPosName.y, TempPosName.z);
			ControlTip.SetActive (true);
		}
	}

	public virtual void HideBars (float T)
	{
		Vector3 TempPosName = NpcName.transform.position;
		NpcName.transform.position = new Vector3 (-15, TempPosName.y, TempPosName.z);
		LeanTween.cancel(NpcName);
		LeanTween.moveLocal (Bar1, new Vector3 (0, -7, 0), T);
		LeanTween.moveLocal (Bar2, new Vector3 (0, 7, 0), T).setOnComplete (Deactive);
		ControlTip.SetActive (false);
	}

	public virtual void Deactive ()
	{
		Bar1.SetActive (false);
		Bar2.SetActive (false);
	}

	public virtual void SetConfirm (bool Active)
	{
		if (Active) {
			Confirm.SetActive (true);
		} else {
			Confirm.SetActive (false);
		}
	}

	public virtual void Main ()
	{
	}
}
