using UnityEngine;
using System;

[Serializable]
public class AudioDistance : MonoBehaviour{
	private GlobalVar Global;
	private GameObject Player;
	
	private AudioSource Sound;
	
	private float Distance;
	private float Perc;
	public int MaxDistance = 30;
	
	public bool EveryFrame = true;
	
	
	public virtual void Start () {
		this.Global = (GlobalVar)GameObject.Find("GlobalVar").GetComponent(typeof(GlobalVar));
		this.Player = GameObject.Find("Player");
		this.Sound = GetComponent<AudioSource>();
	}
	
	public virtual void Remove () {
		Destroy(gameObject);
	}
	
	public virtual float SetAudio () {
		this.Distance = Vector2.Distance(this.transform.position, this.Player.transform.position);
		// 100f / MaxDistance is float division: 30 gives 3.33, so 10 units away is Perc 33.3 and
		// volume about 0.67. A MaxDistance over 100 gives a scale below 1.
		this.Perc = this.Distance * (100f / this.MaxDistance);
		// Past MaxDistance the value turns negative; AudioSource clamps volume to the 0..1 range.
		this.Sound.volume = (100 - this.Perc) / 100;
		
		return this.Sound.volume;
	}
	
	public virtual void Update () {
		if (this.EveryFrame) SetAudio();
	}
}
