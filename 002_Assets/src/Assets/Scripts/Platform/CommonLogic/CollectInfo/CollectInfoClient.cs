/*
 * On wake, builds a TDCollect initialised with the CollectInfoKernel singleton and registers it
 * with CollectManager; app pause and quit go to the kernel.
 */
using UnityEngine;


public class CollectInfoClient : MonoBehaviour
{
    public CollectInfoClient()
    {
    }
    void Awake()
    {
        var td = new TDCollect();
        td.Init(Singleton<CollectInfoKernel>.Instance);

        Singleton<CollectManager>.Instance.Init(td);
    }

    void OnApplicationPause(bool pause)
    {
        Singleton<CollectInfoKernel>.Instance.PauseApplication(pause);
    }

    void OnApplicationQuit()
    {
        Singleton<CollectInfoKernel>.Instance.QuitApplication();
    }

}
