/*
 * A lazily created singleton that maps a resource path to a GameObjectPool, so callers can borrow
 * and return prefab instances by path. BorrowResource creates a pool for a path it has not seen
 * before. Destroy destroys each pool's instances and then empties the map, while Clear only drops
 * the map.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池管理类
/// </summary>
public class PoolManager
{

    #region 单例实现
    //静态私有对象
    private static PoolManager _instance;

    //构造函数
    private PoolManager()
    {
    }

    public static PoolManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PoolManager();
            }
            return _instance;
        }
    }
    #endregion
    public Dictionary<string, GameObjectPool> _resourcePool = new Dictionary<string, GameObjectPool>();
    private bool _insWhenBorrowFail = true;
    #region Resource api
    public bool InitResource(string path)
    {
        if (_resourcePool.ContainsKey(path))
        {
            return true;
        }

        GameObjectPool pool = new GameObjectPool(path);
        if (pool == null)
        {
            return false;
        }

        _resourcePool[path] = pool;

        return true;
    }

    public void Clear()
    {
        _resourcePool.Clear();
    }

    public void Destroy()
    {
        foreach (GameObjectPool pool in _resourcePool.Values)
        {
            pool.Destroy();
        }

        Clear();
    }

    public GameObject BorrowResource(string path,bool ins = true)
    {
        // The flag is passed straight to the pool. With false, a pool whose copies are all out
        // returns null instead of growing.
        _insWhenBorrowFail = ins;
        if (_resourcePool.ContainsKey(path))
        {
            return _resourcePool[path].Borrow(_insWhenBorrowFail);
        }
        else
        {
            GameObjectPool pool = new GameObjectPool(path);
            _resourcePool[path] = pool;
            return pool.Borrow(_insWhenBorrowFail);
        }
    }

    public void ReturnResource(string path, GameObject go)
    {
        // An object whose path has no pool is destroyed instead of being pooled.
        if (_resourcePool.ContainsKey(path) == false)
        {
            GameObject.Destroy(go);
            return;
        }
        _resourcePool[path].Return(go);
    }
    #endregion
}
