/*
 * Keeps reusable instances of one prefab: Borrow hands out an inactive copy and activates it, and
 * Return deactivates it and marks it free again. A new copy is instantiated only when every
 * existing copy is out. _borrowedCount tracks how many copies are outstanding, and it is what
 * Borrow uses to decide whether to grow the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool
{
    private GameObject _prefab;
    private int _borrowedCount = 0;
    private List<Poolable> _poolables = new List<Poolable>();
    public GameObjectPool(string prefabPath)
    {
        // If the prefab cannot be loaded, an error is logged and the pool keeps a null prefab.
        GameObject obj = Resources.Load<GameObject>(prefabPath);
        if (obj == null)
        {
            Debug.LogError("Can't load prefab at:" + prefabPath);
        }
        _prefab = obj;
        obj = null;
    }

    public GameObjectPool(GameObject prefab)
    {
        _prefab = prefab;
    }

	#region API
	public int BorrowedCount
	{
		get{
			return _borrowedCount;
		}
	}
	#endregion
	#region Resource api
    private Poolable CreateObject()
    {
        return new Poolable
        {
            obj = GameObject.Instantiate(_prefab),
            borrowable = true,
        };
    }

    public GameObject Borrow(bool insWhenBorrowFail = true)
    {
        // With 3 entries all borrowed, 3 >= 3 adds a fourth copy. If insWhenBorrowFail is false,
        // no copy is added, the scan finds nothing free, and the method returns null.
        if (_borrowedCount >= _poolables.Count && insWhenBorrowFail)
        {
            _poolables.Add(CreateObject());
        }

        foreach (Poolable p in _poolables)
        {
            if (p.borrowable)
            {
                p.borrowable = false;
                _borrowedCount++;
                p.obj.SetActive(true);
                return p.obj;
            }
        }

        return null;
    }

    public void Return(GameObject obj)
    {
        foreach (Poolable p in _poolables)
        {
            // Matching is by Equals on the instance. An object that is not in the pool only logs a
            // warning and leaves the count unchanged.
            if (p.obj.Equals(obj))
            {
                p.obj.SetActive(false);
                p.borrowable = true;
                _borrowedCount--;
                return;
            }
        }
        Debug.LogWarning("Returning object does not below the pool:" + obj.name);
    }

    public void Destroy()
    {
        foreach (var p in _poolables)
        {
            if (p != null)
            {
                UnityEngine.Object.Destroy(p.obj);
            }
        }
    }

	#endregion

    
    /// <summary>
    /// Holds one instantiated copy and whether it is free to lend.
    /// </summary>
    private class Poolable
    {
        public GameObject obj;
        public bool borrowable;
    }
}
