/*
 * Max-level notice that shows one role picture chosen by index, a role name and a scale-in tween.
 */
using UnityEngine;

public class MaxLevelTip : MonoBehaviour {

	[SerializeField] public GameObject[] rolePicArrObj;
	[SerializeField] public UILabel roleNameTxt;
	[SerializeField] public TweenScale maxLevelTween;

	public void ShowMaxLevel(int _index,string _roleName) {
		for(int i=0;i<rolePicArrObj.Length;++i) {
			rolePicArrObj[i].SetActive(false);
		}
		// _index must fall within rolePicArrObj; all other pictures were hidden by the loop above.
		rolePicArrObj[_index].SetActive(true);
		roleNameTxt.SetText(_roleName);
		maxLevelTween.ResetToBeginning();
		maxLevelTween.PlayForward();
		gameObject.SetActive(true);
	}

	public void Invoke_CloseMaxLevel() {
		PopPackageLogic.m_pIns.Invoke_CloseMaxLevel();
		gameObject.SetActive(false);
	}
}
