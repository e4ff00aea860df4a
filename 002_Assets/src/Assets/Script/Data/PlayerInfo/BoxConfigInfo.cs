/*
 * Loads the treasure box rows from the "CSV/TreatureBox" resource once, when the object is built,
 * and looks rows up by box type. A lookup returns the first row whose BoxTypeID matches, or null
 * if none does. GetUnlockGemNeed uses the matched row to turn the seconds left on an unlock into a
 * gem price.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxConfigInfo
{
    private IList<TreatureBox> boxConfigLst;

	public BoxConfigInfo()
	{
		boxConfigLst = CSVTools.LoadAndAnalyse<TreatureBox>("CSV/TreatureBox");
	}

    public TreatureBox GetTreatureBox(BoxData _box)
    {
        for (int i = 0; i < boxConfigLst.Count; i++)
        {
            if (boxConfigLst[i].BoxTypeID == _box.CurBoxType)
            {
                return boxConfigLst[i];
            }
        }

        return null;
    }

    public TreatureBox GetTreatureBox(BOX_TYPE _boxType)
    {
        for (int i = 0; i < boxConfigLst.Count; i++)
        {
            if (boxConfigLst[i].BoxTypeID == _boxType)
            {
                return boxConfigLst[i];
            }
        }

        return null;
    }

 
    public int GetUnlockGemNeed(BoxData _box, int _secondsLeft)
    {
        TreatureBox _treatureBox = GetTreatureBox(_box);
        // Seconds become minutes, the result is divided by BoxUnlockPer, and the quotient is
        // rounded up. For example, 150 s with BoxUnlockPer 2 gives 150 / 2 / 60 = 1.25, so the
        // price is 2 gems.
        return Mathf.CeilToInt(_secondsLeft * 1.0f / _treatureBox.BoxUnlockPer / 60.0f);
    }
}
