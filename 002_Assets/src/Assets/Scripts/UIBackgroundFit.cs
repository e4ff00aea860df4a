/*
 * On Start it caches the main panel's game container and calls AdaptiveUI, so
 * MainPanelLogic.m_pIns must already exist.
 */
using UnityEngine;

public class UIBackgroundFit : MonoBehaviour
{
    public Transform[] LastBG;

    public static readonly int ManualWidth = 486;
    public static readonly int ManualHeight = 864;

    private UIWidget gameContainer;

	void Start ()
    {
        gameContainer = MainPanelLogic.m_pIns.GameContainer;
        AdaptiveUI();
    }
	
	private void AdaptiveUI()
    {
    }

    public static void AdaptiveLastBG(UISprite _bg, int _width = 488)
    {
    }
}
