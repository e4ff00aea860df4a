/*
 * Editor helper that keeps the level id to test in Resources/Other/EditorLevel.txt and, when
 * FastLevelTest is set at Awake, schedules Step1 to Step8 to drive the game from the start panel
 * through level setup into a run. Step7 runs play at five times speed and Step8 returns it to
 * normal.
 */
using System;
using UnityEngine;

/// <summary>
/// Edit mode lets Update clear FastLevelTest whenever the game is not playing.
/// </summary>
[ExecuteInEditMode]
public class EditorLevelStatic : MonoBehaviour
{
    public LevelRoadConfig _curLevelData;
    public int _curLevelId;
	
	public bool FastLevelTest = false;
    public int CurLevelId
    {
        get
        {
            // Reads the file on every get and ignores _curLevelId; int.Parse throws if the trimmed
            // text is empty or not a number.
            string path = Application.dataPath + "/Resources/Other/EditorLevel.txt";

            string content = MemoryTools.ReadFile(path);
            return int.Parse(content.Trim(new[]{'\r', '\n'}));
        }
        set
        {
            // Stores the value and overwrites the file, so the next get returns it.
            _curLevelId = value;
            string path = Application.dataPath + "/Resources/Other/EditorLevel.txt";

            string content = _curLevelId.ToString();
            MemoryTools.WriteFile(path, content);
        }
    }

    private static EditorLevelStatic _instance;
    public static EditorLevelStatic Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find("EditorLevelStatic");
                if (go != null)
                {
                    EditorLevelStatic com = go.GetComponent<EditorLevelStatic>();
                    _instance = com;
                }
            }
            return _instance;
        }
        // Ignores the value and clears the cache, so the next get searches for the object named
        // EditorLevelStatic again.
        set { _instance = null; }
    }

	public void Init()
	{
		_instance = this;
	}

	void Awake()
	{
		// The flag is read only here, so FastLevel has an effect only if it is called before this
		// Awake runs.
		if (FastLevelTest)
        {
			Invoke("Step1", 0.3f);
			Invoke("Step2", 0.5f);
			Invoke("Step3", 0.8f);
			Invoke("Step4", 1.0f);
			Invoke("Step5", 1.3f);
			Invoke("Step6", 1.6f);
            // Step6 and Step7 share the 1.6-second delay.
            Invoke("Step7", 1.6f);
            Invoke("Step8", 14.0f);
        }
    }

	public void FastLevel()
	{

	    FastLevelTest = true;
    }


    public void Step1()
    {
        Debug.LogError("Step1");
        InitPanelLogic.m_pIns.Invoke_CharacterPanel();
    }

    public void Step2()
    {
        GameRunningData.m_pIns.loadLoadedHeroInfoMap(true);
        CharacterPanelLogic.m_pIns.Invoke_StartGame();
    }

    public void Step3()
    {
        
        UILogic.m_pIns.BringIn(PANEL_NAME.LEVELINFO_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
        GameRunningData.m_pIns.InitLevelInfo(EditorLevelStatic.Instance.CurLevelId);
        LevelRoadConfigManager.Instance.InitLevelInfo(EditorLevelStatic.Instance.CurLevelId);
        LevelFinishLogic.Instance.InitLevelInfo();
        SceneBuilder.m_pIns.FirstRoadType = BoxContentManager.Instance.GetLevelInfo(EditorLevelStatic.Instance.CurLevelId).InitSceneType;
    }
    public void Step4()
    {
    }
    public void Step5()
    {
        // Repeats Step3's setup; Step4 in between is empty.
        UILogic.m_pIns.BringIn(PANEL_NAME.LEVELINFO_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);

        GameRunningData.m_pIns.InitLevelInfo(EditorLevelStatic.Instance.CurLevelId);
        LevelRoadConfigManager.Instance.InitLevelInfo(EditorLevelStatic.Instance.CurLevelId);
        LevelFinishLogic.Instance.InitLevelInfo();
        SceneBuilder.m_pIns.FirstRoadType = BoxContentManager.Instance.GetLevelInfo(EditorLevelStatic.Instance.CurLevelId).InitSceneType;
    }
    public void Step6()
    {
        LevelInfoPanelLogic.m_pIns.Invoke_StartGame();
    }
    public void Step7()
    {
        Time.timeScale = 5f;
    }

    public void Step8()
    {
        Time.timeScale = 1f;
    }

	void OnApplicationQuit()
    {
		// Clears the flag on quit as well, matching what Update does outside play mode.
		FastLevelTest = false;
    }

    void Update()
    {
		if (!Application.isPlaying)
		{
			FastLevelTest = false;
		}
    }

}
