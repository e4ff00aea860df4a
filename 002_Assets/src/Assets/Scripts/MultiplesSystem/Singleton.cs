/*
 * Lazily creates one T per closed generic type on first read, under a double-checked lock.
 * Non-public constructors are allowed, and the setter ignores assignments.
 */
using System;

public class Singleton<T> where T : class
{
    #region

    private static T _instance;
    private static readonly object lockHelper = new object();

    public static T Instance
    {
        get
        {
            if (_instance == null) //double-check
            {
                lock (lockHelper)
                {
                    if (_instance == null)
                    {
                        _instance = ((T)Activator.CreateInstance(typeof(T), true)); //参数 True 表示允许私有构造
                    }
                }
            }
            return _instance;
        }
        set { }
    }

    #endregion
}
