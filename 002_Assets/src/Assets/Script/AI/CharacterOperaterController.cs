/*
 * Attaches a separate operater model, borrowed by Character.Init, under OperaterRoot, resets its
 * local position, rotation and scale, then starts it idling. PlayOperaterState does nothing until
 * Init has run, and Character skips Init for preloaded bosses.
 */
using UnityEngine;

public class CharacterOperaterController : MonoBehaviour {
    public GameObject OperaterRoot;

    private AnimaController _operaterAnimaCtrl;

    public AnimaController OperaterAnimaCtrl
    {
        get
        {
            return _operaterAnimaCtrl;
        }
    }

    private Character _character;

    public void Init(Character character, GameObject operater)
    {
        _character = character;
        _operaterAnimaCtrl = operater.GetComponent<AnimaController>();
        _operaterAnimaCtrl.transform.parent = null;
        _operaterAnimaCtrl.transform.parent = OperaterRoot.transform;
        _operaterAnimaCtrl.transform.localPosition = Vector3.zero;
        _operaterAnimaCtrl.transform.localEulerAngles = Vector3.zero;
        _operaterAnimaCtrl.transform.localScale = Vector3.one;
        PlayOperaterState(AnimaStateType.AnimaStateIdle);
    }

    public void PlayOperaterState(AnimaStateType stateType)
    {
        if (_operaterAnimaCtrl != null)
        {
            _operaterAnimaCtrl.ChangeState(stateType);
        }
    }
}
