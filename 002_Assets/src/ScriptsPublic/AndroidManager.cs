/*
 * Creates one AndroidBase on the first read of CurAndroidObj and returns that same object
 * afterwards. The constructor is private.
 */
using UnityEngine;

public class AndroidManager
{
    private IAndroid curAndroidObj;
    private AndroidManager()
    {
        
    }

    public IAndroid CurAndroidObj
    {
        get {
            if (curAndroidObj == null)
            {
                curAndroidObj = new AndroidBase();
            }
            return curAndroidObj; }
    }
}
