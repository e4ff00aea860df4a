/*
 * Slot reel entry that shows one given description in its label.
 */
using UnityEngine;

public class QZItem : MonoBehaviour
{
	public UILabel DesLab;

	public void InitItemDec(string info)
	{
		DesLab.SetText(info);
	}
}
