/*
 * Gives each subclass T one static instance. The getter first searches the scene, and only if
 * nothing is found does it create a new GameObject with T and call Init on it. Awake records the
 * first instance to wake, and OnApplicationQuit clears the reference.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T _instance;

    protected MonoSingleton()    {}

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    // 名称为单例类的名称
                    _instance = new GameObject("Singleton_" + typeof(T)).AddComponent<T>();

                    // Init runs only for an instance created here, not for one found in the scene.
                    _instance.Init();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// 不建议重写Awake方法 因为初始化应该在instance属性中统一完成 而不是先执行静态构造函数 后执行Awake方法
    /// </summary>
    void Awake() 
    {
        // Later instances neither replace the stored one nor get destroyed.
        if (_instance == null)
        {
            _instance = this as T;
        }
    }

    /// <summary>
    /// 静态类成员初始化方法
    /// </summary>
    protected virtual void Init() { }

    void OnApplicationQuit()
    {
        _instance = null;
    }
}
