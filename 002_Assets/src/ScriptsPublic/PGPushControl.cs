/*
 * Forwards SetPushInfo to the IPGPush given to Init, so Init must run first.
 * ProjectViewControl.Awake supplies a PGPush.
 */
using UnityEngine;

public class PGPushControl : IPGPush
{

    private IPGPush curPGPush;
    private PGPushControl()
    {
        
    }

    protected IPGPush CurPGPush
    {
        get { return curPGPush; }
    }

    public void Init(IPGPush _curPGPush)
    {
        curPGPush = _curPGPush;
    }

    public void SetPushInfo(string _str)
    {
        CurPGPush.SetPushInfo(_str);
    }
}
