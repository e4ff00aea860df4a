/*
 * Plain spawn data for a study item: position, rotation, scale, StudyItemType and Rate, which
 * defaults to 100.
 */
using UnityEngine;

public struct CreateInfo4SI {
	public Vector3 ItemPos;
	public StudyItemType SIType;
	public int Rate;
	public Vector3 Rot;
	public Vector3 Scale;
	public CreateInfo4SI(Vector3 _itemPos, Vector3 _rot, Vector3 _scale, StudyItemType _siType, int _rate = 100) {
		ItemPos = _itemPos;
		SIType = _siType;
		Rate = _rate;
		Rot = _rot;
		Scale = _scale;
	}
}
