/*
 * Plain spawn data for an item: position, rotation, scale, a numeric type and Rate, which defaults
 * to 100.
 */
using UnityEngine;

public struct ItemCreateInfo {
	public Vector3 ItemPos;
	public int ItemType;
	public int Rate;
	public Vector3 Rot;
	public Vector3 Scale;

	public ItemCreateInfo(Vector3 _itemPos, Vector3 _rot, Vector3 _scale, int _itemType, int _rate = 100) {
		ItemPos = _itemPos;
		ItemType = _itemType;
		Rate = _rate;
		Rot = _rot;
		Scale = _scale;
	}
}
