/*
 * Stores the I360SDK passed to Init and exposes it through Cur360SDK; its constructor is private.
 */
using UnityEngine;

public class SDK4360Control
{
    private I360SDK cur360SDK;

    private SDK4360Control()
    {
        
    }
    public I360SDK Cur360SDK
    {
        get { return cur360SDK; }
    }

    public void Init(I360SDK _cur360SDK)
    {
        cur360SDK = _cur360SDK;
    }
}
