/*
 * Anchors its transform to the right and/or left screen edge with offset X on enable, and again
 * every frame when EveryFrame is set. With both flags set, the left anchor is applied last.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenAdapt : MonoBehaviour {
	public Single X;
	public Boolean Right;
	public Boolean Left;
	public Boolean EveryFrame;

	public virtual void OnEnable (){
		if(Right){
			ScreenAdapter.RightAnchor(transform, X);
		}
		if(Left){
			ScreenAdapter.LeftAnchor(transform, X);
		}
	}

	public virtual void Update (){
		if(EveryFrame){
			if(Right){
				ScreenAdapter.RightAnchor(transform, X);
			}
			if(Left){
				ScreenAdapter.LeftAnchor(transform, X);
			}
		}
	}

	public void Main(){}
}
