/*
 * Flies a dropped object along a two-phase arc from OriPos to DestPos, then hands it to its
 * DropCoin, DropGem or ItemDrop component in the sorb state with a random angle. A PlayDeadAnim
 * overload must run first; Update does nothing until one sets startMove.
 */
using System;
using UnityEngine;

public class DropItemAnim : MonoBehaviour {

    public Vector3 OriPos { get; private set; }
    public Vector3 DestPos { get; private set; }

    bool startMove = false;

    bool coinFlag;

    bool ItemFlag = false;

    int itemValue;

    public void PlayDeadAnim(Vector3 _oriPos, bool _coinFlag, int _value)
    {
        // x is absolute in [-3, 3] rather than relative to the origin; y drops 1.5 and z shifts up
        // to 4 either way.
        DestPos = new Vector3(UnityEngine.Random.Range(-3.0f, 3.0f), _oriPos.y - 1.5f, _oriPos.z + UnityEngine.Random.Range(-4.0f, 4.0f));//各种随机数
        OriPos = _oriPos;
        startMove = true;
        this.coinFlag = _coinFlag;
        this.itemValue = _value;
    }

    public void PlayDeadAnim(Vector3 _oriPos, Vector3 _deltaPos, bool _coinFlag, int _value)
    {
        DestPos = _oriPos + _deltaPos;
        OriPos = _oriPos;
        startMove = true;
        this.coinFlag = _coinFlag;
        this.itemValue = _value;
    }

    /// <summary>
    /// Leaves coinFlag and itemValue as they were; ItemFlag is checked first on arrival.
    /// </summary>
    public void PlayDeadAnim(Vector3 _oriPos, Vector3 _deltaPos, bool _ItemFlag)
    {
        DestPos = _oriPos + _deltaPos;
        OriPos = _oriPos;
        startMove = true;
        this.ItemFlag = _ItemFlag;
    }

    void setDropCoin(int _value)
    {
        DropCoin dc = transform.GetComponent<DropCoin>();
        dc.m_Value = _value;
        dc.SetAngle(UnityEngine.Random.Range(30, 150));
        dc.SetState(DropCoinState.Coin_Sorb);
    }

    void setDropGem(int _value)
    {
        DropGem dg = transform.GetComponent<DropGem>();
        dg.m_Value = _value;
        dg.SetAngle(UnityEngine.Random.Range(30, 150));
        dg.SetState(DropGemState.Gem_Sorb);
    }

    void setDropItem()
    {
        ItemDrop itemDrop = transform.GetComponent<ItemDrop>();
        itemDrop.SetAngle(UnityEngine.Random.Range(30, 150));
        itemDrop.SetState(DropItemState.Item_Sorb);
    }

	// Update is called once per frame
    void Update()
    {
        if (startMove == false)
        {
            return;
        }

        float percent = 0.4f;
        // Phase one climbs toward a point 40% along and 1.8 higher while the remaining x share is
        // at least 0.4; going from x 0 to 2, that lasts until x passes 1.2.
        if ((DestPos.x - transform.position.x) /(DestPos.x-OriPos.x) >= percent)
        {
            Vector3 mid = new Vector3(OriPos.x + (DestPos.x - OriPos.x) * percent, OriPos.y + 1.8f, OriPos.z + (DestPos.z - OriPos.z) * percent);
            Vector3 dif = (mid - OriPos) * Time.deltaTime * 20;
            transform.position = transform.position + dif;
            return;
        }


        // Phase two moves toward DestPos until the remaining y share drops under 1/15; going from
        // y 0 to -1.5, it stops once y falls below -1.4.
        if ((DestPos.y - transform.position.y) / (DestPos.y - OriPos.y) >= 1/15f)
        {
            Vector3 mid = new Vector3(OriPos.x + (DestPos.x - OriPos.x) * percent, OriPos.y + 1.8f, OriPos.z + (DestPos.z - OriPos.z) * percent);
            Vector3 dif = (DestPos - mid) * Time.deltaTime * 10;
            transform.position = transform.position + dif;
        }
        else
        {
            startMove = false;
            if (ItemFlag)
                setDropItem();
            else if (coinFlag)
                setDropCoin(itemValue);
            else
                setDropGem(itemValue);
        }
    }
}
