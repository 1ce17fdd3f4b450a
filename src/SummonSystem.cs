/*
 * Empty MonoBehaviour whose constructor, Start, Update and Main do nothing.
 */
using UnityEngine;

public class SummonSystem : MonoBehaviour
{
	public SummonSystem()
	{
	}
	
	
	public virtual void  Start ()
	{
	}
	
	public virtual void  Update ()
	{
	}
	
	public virtual void  Main ()
	{}
}
