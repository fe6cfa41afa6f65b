using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class ObjectPooler : MonoBehaviour
{
    public static ObjectPooler SharedInstance;
    public List<ObjectPoolItem> itemsToPool;
    public List<List<GameObject>> pooledObjectsList = new List<List<GameObject>>();
    public List<GameObject> pooledObjects = new List<GameObject>();

    private void Awake()
    {
        SharedInstance = this;
        List<ObjectPoolItem> items = itemsToPool;
        itemsToPool = new List<ObjectPoolItem>();
        foreach (ObjectPoolItem item in items) AddObject(item.objectToPool, item.amountToPool, item.shouldExpand);
    }

    /// <summary>
    /// Returns the first copy of the index-th registered object that is inactive in the hierarchy,
    /// or null when all of them are active. This method never instantiates anything.
    /// </summary>
    public GameObject GetPooledObject(int index) 
    {
        for (var i = 0; i < pooledObjectsList[index].Count; i++)
        {
            if (pooledObjectsList[index][i].activeInHierarchy == false) 
            {
                return pooledObjectsList[index][i];
            }
        }
        return null;
    }

    /// <summary>
    /// Collects every inactive copy of the index-th registered object. An empty list means every
    /// one of them is active.
    /// </summary>
    public List<GameObject> GetAllPooledObjects(int index) 
    {
        var list = new List<GameObject>();
        for (int i = 0; i < pooledObjectsList[index].Count; i++)
        {
            if (pooledObjectsList[index][i].activeInHierarchy == false) 
            {
                list.Add(pooledObjectsList[index][i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Registers GO and creates amt deactivated copies of it in the shared list and in its own
    /// list. Returns the new shared list size: 3 existing objects plus the default 3 gives 6.
    /// </summary>
    public int AddObject(GameObject GO, int amt = 3, bool exp = true) {
        itemsToPool.Add(new ObjectPoolItem(){amountToPool = amt, objectToPool = GO, shouldExpand = exp});
        pooledObjectsList.Add(new List<GameObject>());
        for (int i = 0; i < amt; i++)
        {
            GameObject gameObject = (GameObject)Instantiate(GO);
            pooledObjects.Add(gameObject);
            pooledObjectsList[pooledObjectsList.Count - 1].Add(gameObject);
            // The copy is deactivated so that GetPooledObject sees it as free.
            gameObject.SetActive(false);
        }
        return pooledObjects.Count;
    }

}
