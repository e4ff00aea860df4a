/*
 * Shows a list of items in an NGUI grid, reusing view objects keyed by item ID. ShowMailInfo first
 * parks every mapped view, hidden, under a sibling container. For each item it then reuses that
 * item's mapped view, else takes one from cachedLst, else instantiates the prefab, and moves the
 * view back into the grid before re-laying out. Views whose IDs drop out of the list stay mapped
 * but hidden; only deleteItem returns a view to cachedLst.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 视图管理器
/// </summary>
/// <typeparam name="T"></typeparam>
/// <typeparam name="V"></typeparam>
public abstract class ViewManager<T, V> : MonoBehaviour where T : Item where V : ViewItem<T>
{
    #region

    private GameObject father
    {
        get
        {
            if (null == _father)
            {
                _father = uiGridObj.gameObject;
            }
            return _father;
        }
    }

    /// <summary>
    /// Created on first use as a sibling of the grid with an identity local transform; it holds
    /// hidden views outside the grid's layout.
    /// </summary>
    private GameObject fatherCopy
    {
        get
        {
            if (null == _fatherCopy)
            {
                _fatherCopy = new GameObject();
                _fatherCopy.transform.parent = father.transform.parent;
                _fatherCopy.transform.localScale = Vector3.one;
                _fatherCopy.transform.localPosition = Vector3.zero;
                _fatherCopy.transform.localRotation = Quaternion.identity;
            }
            return _fatherCopy;
        }
    }

    #endregion

    #region Show

    public void RefreshShow()
    {
        uiGridObj.repositionNow = true;
        uiGridObj.Reposition();
        //激活或关闭ScrollView控件，为了刷新ScrollView
        scrollView.gameObject.SetActive(false);
        scrollView.gameObject.SetActive(true);
    }

    public virtual void ShowMailInfo(IList<T> _lst)
    {
        //遍历所有缓存的Item，将其父容器变为cached
        foreach (var mItem in cacheMap)
        {
            mItem.Value.transform.parent = fatherCopy.transform;
            mItem.Value.gameObject.SetActive(false);
        }
        for (var i = 0; i < _lst.Count; i++)
        {
            var tMailItem = _lst[i];
            if (!cacheMap.ContainsKey(tMailItem.ID))
            {
                V mailUIItem;
                if (cachedLst.Count == 0)
                {
                    var go = NGUITools.AddChild(father, viewItemPrefab.gameObject);
                    mailUIItem = go.GetComponent<V>();
                }
                else
                {
                    mailUIItem = cachedLst[0];
                    cachedLst.Remove(mailUIItem);
                }
                mailUIItem.Init(tMailItem);
                cacheMap.Add(tMailItem.ID, mailUIItem);
            }
            else
            {
                // An ID that is already mapped, including a repeated ID in the same list, re-inits
                // the same view, so the view shows the last item with that ID.
                cacheMap[tMailItem.ID].Init(tMailItem);
            }
            cacheMap[tMailItem.ID].gameObject.SetActive(true);
            // Reparenting back under the grid puts the view into the layout that RefreshShow
            // recomputes.
            cacheMap[tMailItem.ID].transform.parent = father.transform;
            cacheMap[tMailItem.ID].transform.localScale = Vector3.one;
        }
        RefreshShow();
    }

    protected void deleteItem(int _id)
    {
        foreach (var pair in cacheMap)
        {
            if (pair.Key == _id)
            {
                cachedLst.Add(pair.Value);
                pair.Value.transform.parent = fatherCopy.transform;
                pair.Value.gameObject.SetActive(false);
                break;
            }
        }
        cacheMap.Remove(_id);
        // Only flags the grid; unlike ShowMailInfo, this does not call Reposition or toggle the
        // scroll view. An unknown ID changes nothing.
        uiGridObj.repositionNow = true;
    }

    #endregion

    [SerializeField]
    protected UIScrollView scrollView;

    [SerializeField]
    protected UIGrid uiGridObj;

    private GameObject _father;
    private GameObject _fatherCopy;

    [SerializeField]
    private V viewItemPrefab;

    /// <summary>
    /// Views released by deleteItem, waiting for reuse before any new prefab instance is made.
    /// </summary>
    protected IList<V> cachedLst = new List<V>();

    /// <summary>
    /// Maps each item ID to the view currently assigned to it, whether visible or parked.
    /// </summary>
    protected Dictionary<int, V> cacheMap = new Dictionary<int, V>();
}
