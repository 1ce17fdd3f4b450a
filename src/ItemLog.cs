/*
 * One pickup entry that plays its sound on Start, slides to local x 0, waits two seconds and
 * slides back to x -5. It destroys itself on reaching x -5 or once its local y passes MaxY, and
 * all motion and the two-second count stop while the game is paused.
 */
using UnityEngine;

[System.Serializable]
public class ItemLog : MonoBehaviour
{
	private GlobalVar Global;

	public float Speed = 15;
	private bool Show;
	private float Count;
    public float MaxY = 1.2f;


	public virtual void Start()
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();

		GetComponent<AudioSource>().Play();
	}
	
	public virtual void Update()
	{
        if(!Global.Pause)
        {
		// At the default Speed of 15 this moves 30 units per second, crossing the 5 units from x
		// -5 in about a sixth of a second.
		if(!Show) transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0,transform.localPosition.y,10),Speed*2*Time.deltaTime);
		if(transform.localPosition == new Vector3(0,transform.localPosition.y,10)) Show = true;
		if(transform.localPosition.y > MaxY) Destroy(gameObject);

		if(Show)
		{
			Count += Time.deltaTime;
		
			if(Count >= 2)
			{
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(-5,transform.localPosition.y,10),Speed*2*Time.deltaTime);
			if(transform.localPosition == new Vector3(-5,transform.localPosition.y,10)) Destroy(gameObject);
			}
		}
        }
	}
}
