/*
 * Runs a timed bounce for a PK-mode NPC. StartBounce swaps in a forward speed and locks the speed
 * manager, unless the NPC is dashing, then triggers a jump and starts a timer. Update advances
 * that timer on each unpaused frame. Once the timer passes the bounce length, it calls StopBounce,
 * which restores the saved speed and the running state. The bounce flag is mirrored onto PKControl
 * so other code sees it.
 */
using UnityEngine;

public class NPCBounceTrickLogic : MonoBehaviour
{
    public PKControl CurCtrl;
    public bool BInBounceState;

    public float SpeedBack
    {
        get;
        private set;
    }

    /// <summary>
    /// Starts true so that a StopBounce before any bounce does not overwrite RunSpeed with an unset
    /// SpeedBack; true also means the bounce left the dash speed untouched.
    /// </summary>
    public bool InDashWhenStart = true;
    private float BounceTimeLength;
    private float timer;

    public void RestoreSpeed()
    {
        if (BInBounceState)
        {
            StopBounce();
        }
    }

    public void StartBounce(float _zSpeed, float _yHeight, float _speedFactor)
    {
        // Undoes an unfinished non-dash bounce first; otherwise the branch below would save the
        // previous bounce's forced speed as SpeedBack, and the real speed would never come back.
        if (BInBounceState && !InDashWhenStart)
        {
            CurCtrl.RunSpeed = SpeedBack;
            CurCtrl.CurSpeedManager.UnLockSpeed();
            CurCtrl.CurCharacterState = CharacterState.Running;
        }
        CurCtrl.CurAccLogic.RestoreSpeed();

        if (CurCtrl.BeInDash)
        {
            InDashWhenStart = true;
        }
        else
        {
            InDashWhenStart = false;
            SpeedBack = CurCtrl.RunSpeed;
            CurCtrl.RunSpeed = _zSpeed;
            CurCtrl.CurSpeedManager.LockSpeed(_speedFactor);
        }

        // The timer ends the bounce after twice the time GetTimeLength returns for this height; a
        // nonzero length is what arms checkEndThisBounce.
        BounceTimeLength = CurCtrl.GetTimeLength(_yHeight) * 2;
        CurCtrl.ActiveJump();
        timer = 0;

        BInBounceState = true;
        CurCtrl.BInBounceState = true;
    }

    public void StartBounce(BounceTrick _bounceTrick)
    {
        StartBounce(_bounceTrick.ZSpeed, _bounceTrick.YHeight, _bounceTrick.SpeedFactor);
		SoundController.m_pIns.PlaySoundByName("Eatfruit", false);
    }

    public void StopBounce()
    {
        if (!InDashWhenStart)
        {
            CurCtrl.RunSpeed = SpeedBack;
        }
        InDashWhenStart = true;
        CurCtrl.CurSpeedManager.UnLockSpeed();
        CurCtrl.CurCharacterState = CharacterState.Running;

        BInBounceState = false;
        CurCtrl.BInBounceState = false;
    }

    void Update()
    {
        if(GameUIController.m_pIns.m_PauseGame)
            return;
        checkEndThisBounce();
    }

    private void checkEndThisBounce()
    {
        if (BounceTimeLength > 0)
        {
            if (timer > BounceTimeLength)
            {
                StopBounce();
                timer = 0;
                BounceTimeLength = 0;
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
    }

    public void Reset()
    { 
        InDashWhenStart = true;
    	// InDashWhenStart is forced true first, so this StopBounce skips restoring RunSpeed from
    	// SpeedBack before SpeedBack is cleared.
    	StopBounce();
       
        BInBounceState = false;
        SpeedBack = 0;
        BounceTimeLength = 0;
        timer = 0;
    }
}
