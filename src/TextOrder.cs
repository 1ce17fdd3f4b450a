/*
 * Applies the SortingOrder field to this object's MeshRenderer once, when Awake runs.
 */
using System;
using UnityEngine;

[Serializable]
public class TextOrder : MonoBehaviour
{
    public int SortingOrder;

    public virtual void Awake()
    {
        GetComponent<MeshRenderer>().sortingOrder = SortingOrder;
    }

    public virtual void Main()
    {
    }

}
