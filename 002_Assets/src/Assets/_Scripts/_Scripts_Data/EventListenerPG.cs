/*
 * A persistent singleton that receives movie playback messages and mirrors them into
 * isMoviePlaying and two static events.
 */
using UnityEngine;

public class PGIOSManager : MonoBehaviour {
    public static PGIOSManager mIns = null;
    void Awake()
    {
        mIns = this; 
        DontDestroyOnLoad(this);
    }
    public bool isMoviePlaying = false;

    public static event EventResultNoParam OnMoviePlayStart = null;
    public static event EventResultNoParam OnMoviePlayEnd = null;

    // Use this for initialization
    void Start () {

    }

    protected void onXcodePlayMovie2Unity(string _msg) {
        Debug.Log(name + " OnXcodePlayMovie2Unity():" + _msg);
        // Any message starting with START marks playback as started; every other message,
        // including an empty one, counts as the end.
        if (_msg.StartsWith("START"))
        {
            isMoviePlaying = true;
            if (OnMoviePlayStart != null)
                OnMoviePlayStart();
        }
        else
        {
            isMoviePlaying = false;
            if (OnMoviePlayEnd != null)
                OnMoviePlayEnd();
        }
    }
}
