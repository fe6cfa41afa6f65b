/*
 * Serializable pool entry: the object to copy, the copy count and an expand flag, which
 * ObjectPooler reads when it registers pools.
 */
using UnityEngine;

[System.Serializable]
public class ObjectPoolItem
{
    public GameObject objectToPool;
    public int amountToPool;
    public bool shouldExpand;
}
