/*
 * Provides a string-keyed message hub with one lazily created instance. Each key maps to one
 * combined delegate. AddListener and ReleaseListener add or remove a callback taking zero to three
 * arguments, and Broadcast invokes the delegate with matching arguments. A key must always be used
 * with the same Callback shape, because every call casts the stored delegate to its own type.
 */
using System;
using System.Collections.Generic;

namespace Broadcast
{
public class BroadcastMsg
{
    private static BroadcastMsg _instance;

    /// <summary>
    /// The instance is created on first access and reused after that.
    /// </summary>
    public static BroadcastMsg Instance
    {
        get
        {
            if (_instance == null)
                _instance = new BroadcastMsg();
            return _instance;
        }
    }

    /// <summary>
    /// A null value means the key is registered but currently has no listeners.
    /// </summary>
    private Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

    public void AddListener(string key, Callback callback)
    {
        AllocDelegate(key);
        // On a new key the stored null casts to a null Callback, and null plus callback yields
        // just that callback.
        table[key] = (Callback)table[key] + callback;
    }

    public void AddListener<T>(string key, Callback<T> callback)
    {
        AllocDelegate(key);
        table[key] = (Callback<T>)table[key] + callback;
    }

    public void AddListener<T, U>(string key, Callback<T, U> callback)
    {
        AllocDelegate(key);
        table[key] = (Callback<T, U>)table[key] + callback;
    }

    public void AddListener<T, U, W>(string key, Callback<T, U, W> callback)
    {
        AllocDelegate(key);
        table[key] = (Callback<T, U, W>)table[key] + callback;
    }

    public void ReleaseListener(string key, Callback callback)
    {
        if (!table.ContainsKey(key))
            return;
        // Removing the last listener leaves null under the key, and the key itself stays
        // registered.
        table[key] = (Callback)table[key] - callback;
    }

    public void ReleaseListener<T>(string key, Callback<T> callback)
    {
        if (!table.ContainsKey(key))
            return;
        table[key] = (Callback<T>)table[key] - callback;
    }

    public void ReleaseListener<T, U>(string key, Callback<T, U> callback)
    {
        if (!table.ContainsKey(key))
            return;
        table[key] = (Callback<T, U>)table[key] - callback;
    }

    public void ReleaseListener<T, U, W>(string key, Callback<T, U, W> callback)
    {
        if (!table.ContainsKey(key))
            return;
        table[key] = (Callback<T, U, W>)table[key] - callback;
    }

    /// <summary>
    /// Drops the key together with every listener attached to it.
    /// </summary>
    public void ReleaseListener(string key)
    {
        ReleaseDelegate(key);
    }

    public void Broadcast(string key)
    {
        // Broadcasting registers an unknown key with a null delegate, so the null check that
        // follows skips the call.
        AllocDelegate(key);
        if (table[key] != null)
            ((Callback)table[key])();
    }

    public void Broadcast<T>(string key, T arg1)
    {
        AllocDelegate(key);
        if (table[key] != null)
            ((Callback<T>)table[key])(arg1);
    }

    public void Broadcast<T, U>(string key, T arg1, U arg2)
    {
        AllocDelegate(key);
        if (table[key] != null)
            ((Callback<T, U>)table[key])(arg1, arg2);
    }

    public void Broadcast<T, U, W>(string key, T arg1, U arg2, W arg3)
    {
        AllocDelegate(key);
        if (table[key] != null)
            ((Callback<T, U, W>)table[key])(arg1, arg2, arg3);
    }

    /// <summary>
    /// Removes every key and listener, for all argument counts.
    /// </summary>
    public void CleanUp()
    {
        table.Clear ();
    }

    private void AllocDelegate(string key)
    {
        if(!table.ContainsKey(key))
            table.Add(key, null);
    }
    
    private void ReleaseDelegate(string key)
    {
        if(table.ContainsKey(key))
        {
            table[key] = null;
            table.Remove(key);
        }
    }

    public BroadcastMsg()
    {
    }
}
}
