/*
 * Drives the role's growth into, and shrinking out of, the titan state. Alongside the size it
 * handles a short slow-motion burst on entry, the run animation speed, and a ShakeFactor that
 * tracks the size. Shared state lives in the TitanRunningData singleton: OnTitanStateChangeHandler
 * sets BeTitaning or BeDeTitaning, and CallUpdate, run each frame, advances whichever flag is set
 * until the target scale is reached. Init must run first, because every path uses the stored
 * RoleControl.
 */
using UnityEngine;


// Role titan state logic.
public class TitanLogicClient {
    private TitanRunningData titanRunningData = Singleton<TitanRunningData>.Instance;

    private RoleControl curRoleControl; // current RoleControl

    private Vector3 oriScale = Vector3.one; // ori role scale

    private float oriRunAnimSpeed = 1f;

    private bool beInSlip;
    private bool activeSlipCount;
    private float oriTimeScale = 1f;
    private float slipTimer;

    /// <summary>
    /// This is the Time.timeScale used during the entry slow motion. Because Time.deltaTime is
    /// scaled, the 0.15 of slipTime lasts about 0.15 / 0.08, roughly 1.9 real seconds.
    /// </summary>
    private float slipTimeScaleWhenTitan = 0.08f;

    private float slipTime = 0.15f;

    public float ShakeFactor = 10f;
    private float minShakeFactor = 2f;
    private float maxShakeFactor = 10f;
    private float shakeFactorRate = 10f;

    // init
    public void Init ( RoleControl _roleControl ) {
        curRoleControl = _roleControl;
    
        ShakeFactor = minShakeFactor;
    }

    public void OnTitanStateChangeHandler ( bool _beInTitanState ) {

        titanRunningData.BeInTitanState = _beInTitanState;

        // update ShakeFactor
        if ( RoleRunLogic.m_pIns.IsResetTitan ) {
            ShakeFactor = minShakeFactor;

            ResetTitan();
            return;
        }


        if ( titanRunningData.BeInTitanState ) {
            CameraFocus.m_pIns.SetPreTitanFollow();

            // The original scale and speed are captured only when no transition is running. This
            // way, re-entering mid-shrink keeps the real original rather than the enlarged size.
            if(!titanRunningData.BeDeTitaning && !titanRunningData.BeTitaning) {
                oriScale = curRoleControl.transform.localScale;
                oriRunAnimSpeed = curRoleControl.m_runAnimationSpeed;
            }

            // Without ActiveRunAnimDelta the speed switches at once; with it, titaning ramps the
            // speed down frame by frame.
            if (!titanRunningData.ActiveRunAnimDelta) {
                curRoleControl.m_runAnimationSpeed = titanRunningData.RunSpeedInTitan;
                curRoleControl.ContinueAnim();
            }

            // Slow motion starts only on the first entry, not on repeated calls while the role is
            // already growing.
            if (!titanRunningData.BeTitaning) {
                setSlip();
                activeSlipCount = true;
            }

            titanRunningData.BeTitaning = true;
            titanRunningData.BeDeTitaning = false;

            if (PKProgressbar.m_pIns != null) {
                // If the role is behind the NPC on z (a negative difference), the PK health
                // display is hidden.
                float delPos = PKProgressbar.m_pIns.RoleInfo.CurPos.z - PKProgressbar.m_pIns.NPCInfo.CurPos.z;
                if (delPos < 0f) {
                    PKProgressbar.m_pIns.CouldShowPKHP = false;

                    NPCViewLogic.m_pIns.HideHP();
                }
            }


        } else {
            if (!titanRunningData.ActiveRunAnimDelta) {
                curRoleControl.m_runAnimationSpeed = oriRunAnimSpeed;
                curRoleControl.ContinueAnim();
            }

            titanRunningData.BeTitaning = false;
            // The sound plays only on the first exit call, not on repeated calls while shrinking.
            if (!titanRunningData.BeDeTitaning) {
                SoundController.m_pIns.PlaySoundByName("PostTitan", false);
            }
            titanRunningData.BeDeTitaning = true;

            if (PKProgressbar.m_pIns != null) {
                PKProgressbar.m_pIns.CouldShowPKHP = true;
            }
        }
    }

    // set slip
    private void setSlip () {
        // WARNING: avoid operator twice.
        curRoleControl.RestoreTimeScale();

        // This guard stops oriTimeScale from recording the already-slowed 0.08 if the method is
        // called twice.
        if ( !beInSlip ) {
            beInSlip = true;

            oriTimeScale = Time.timeScale;
            Time.timeScale = slipTimeScaleWhenTitan;
        }
    }

    // reset slip
    public void ResetSlip () {
        if ( beInSlip ) {
            beInSlip = false;
            Time.timeScale = oriTimeScale;
        }

        activeSlipCount = false;
        slipTimer = 0f;

        curRoleControl.RestoreTimeScale();
    }

    // slip count
    private void slipCount () {
        if ( !activeSlipCount ) { return; }

        if ( slipTimer < slipTime ) {
            slipTimer += Time.deltaTime;
        } else {
            slipTimer = 0f;
            activeSlipCount = false;
            ResetSlip();
        }
    }



    // titaning
    private void titaning () {
        if ( !titanRunningData.BeTitaning ) { return; }

        // Size is judged from x alone. With oriScale 1, TitaningRate 5 and TitanRate 3.5, the role
        // gains 2.5 at 5 per scaled second, which takes about 0.5 scaled seconds. The snap to
        // exactly TitanRate removes the last frame's overshoot.
        if ( ( curRoleControl.transform.localScale.x / oriScale.x ) >= titanRunningData.TitanRate ) {
            ShakeFactor = maxShakeFactor;

            curRoleControl.transform.localScale = oriScale * titanRunningData.TitanRate;
            titanRunningData.BeTitaning = false;

            if (titanRunningData.ActiveRunAnimDelta) {
                curRoleControl.m_runAnimationSpeed = titanRunningData.RunSpeedInTitan;
                curRoleControl.ContinueAnim();
            }
        } else {
            curRoleControl.transform.localScale += ( Vector3.one * Time.deltaTime * titanRunningData.TitaningRate );
            // ShakeFactor rises 10 per second and can pass the maximum by one frame's step until
            // the snap above sets it to exactly 10.
            if ( ShakeFactor <= maxShakeFactor  ) ShakeFactor += Time.deltaTime * shakeFactorRate;

            if(titanRunningData.ActiveRunAnimDelta && curRoleControl.m_runAnimationSpeed >= titanRunningData.RunSpeedInTitan) {
                curRoleControl.m_runAnimationSpeed -= Time.deltaTime * titanRunningData.RunAnimDeltaSpeed;
            }
        }
    }

    // de titaning
    private void deTitaning () {
        if ( !titanRunningData.BeDeTitaning ) { return; }

        // Shrinking ends once x is back at or below the original. The scale is then snapped, the
        // speed is restored if it was ramped, and the camera returns to its post-titan follow.
        if ( ( curRoleControl.transform.localScale.x / oriScale.x ) <= 1 ) {
            ShakeFactor = minShakeFactor;

            curRoleControl.transform.localScale = oriScale;
            titanRunningData.BeDeTitaning = false;

            if (titanRunningData.ActiveRunAnimDelta) {
                curRoleControl.m_runAnimationSpeed = oriRunAnimSpeed;
                curRoleControl.ContinueAnim();
            }

            CameraFocus.m_pIns.SetPostTitanFollow();
        } else {
            curRoleControl.transform.localScale -= ( Vector3.one * Time.deltaTime * titanRunningData.TitaningRate );
            if ( ShakeFactor >= minShakeFactor  ) ShakeFactor -= Time.deltaTime * shakeFactorRate;

            if(titanRunningData.ActiveRunAnimDelta && curRoleControl.m_runAnimationSpeed <= oriRunAnimSpeed) {
                curRoleControl.m_runAnimationSpeed += Time.deltaTime * titanRunningData.RunAnimDeltaSpeed;
            }
        }
    }

    // reset
    public void Reset () {
        // Each flag is cleared before snapping so the next CallUpdate does not resume that
        // transition.
        if (titanRunningData.BeTitaning) {
            titanRunningData.BeTitaning = false;
            ResetTitan();
        }

        if (titanRunningData.BeDeTitaning) {
            titanRunningData.BeDeTitaning = false;
            ResetTitan();
        }

        ShakeFactor = minShakeFactor;
        ResetSlip();
    }

    // reset titan
    public void ResetTitan () {
        curRoleControl.transform.localScale = oriScale;
        curRoleControl.m_runAnimationSpeed = oriRunAnimSpeed;
    }

    // call update
    public void CallUpdate () {
        // The handler never leaves both flags set, so at most one of titaning and deTitaning
        // changes the scale per frame.
        slipCount();
        titaning();
        deTitaning();
    }
}
