/*
 * Base component for showing one Item; Init stores it for subclasses.
 */
using UnityEngine;

/// <summary>
/// 视图物品
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class ViewItem<T> : MonoBehaviour where T : Item
{
    protected T item;

    #region

    public virtual void Init(T _item)
    {
        item = _item;
    }

    #endregion
}
