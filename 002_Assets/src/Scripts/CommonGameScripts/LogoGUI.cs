/*
 * Shows a sequence of full-screen logo textures, each for a set time, then starts loading the
 * "game" scene asynchronously and draws a loading bar, a loading label and a randomly chosen tip
 * texture over the last logo. Update advances the logo timer, OnGUI draws every frame, and the
 * progress drawing starts only once AsynInfo has been set by loadGameScene. Events from
 * PGIOSManager take over during movie playback: the screen turns black, the logo timer stops, and
 * when the movie ends the logo cycle restarts and scene activation is allowed. All loading UI
 * sizes scale by one screen-fit factor computed from UIBackgroundFit's reference size.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class LogoGUI : MonoBehaviour {

	/// <summary>
	/// Seconds each logo stays on screen; Update lowers it to 0.01 once the last logo is shown, so
	/// with 3 logos the first two show 2s each and the last only about one frame before loading
	/// starts.
	/// </summary>
	public float m_ADShowTime = 2;//广告时间
	public Texture[] m_Logos;

    #region-----------------------视频回调--------------------------
    /// <summary>
    /// Subscribed on enable and removed on disable so the static events never call into a disabled
    /// component.
    /// </summary>
    void OnEnable()
    {
        PGIOSManager.OnMoviePlayStart += OnMoviePlayStart;
         PGIOSManager.OnMoviePlayEnd += OnMoviePlayEnd;
    }
    void OnDisable()
    {
        PGIOSManager.OnMoviePlayStart -= OnMoviePlayStart;
        PGIOSManager.OnMoviePlayEnd -= OnMoviePlayEnd;
    }
    void OnMoviePlayStart()
    {
        Debug.LogError("LogoGUI--------OnMoviePlayStart");
        
        this.currentTexture = BlackTexure;
    }
    void OnMoviePlayEnd()
    {
        Debug.LogError("LogoGUI--------OnMoviePlayEnd");
        // Restarts the logo cycle from the first logo once playback ends.
        this.currentTexture = m_Logos[0];
        this.currentLogoIndex = 0;

        // AsynInfo stays null until the last logo has passed and loadGameScene has run.
        if (AsynInfo != null)
            AsynInfo.allowSceneActivation = true;
    }
    #endregion

	private int currentLogoIndex;
	void Start () {
		if (m_Logos.Length > 0)
		{
			this.currentTexture = m_Logos[0];
		}

		// Random.Range with ints excludes the upper bound, so with tipCount 20 this loads TIPS_1
		// through TIPS_20.
		curTexture = Resources.Load("Tips/TIPS_" + (Random.Range(0, tipCount) + 1).ToString()) as Texture;

        // Caps scaleRate so the tip fits the screen width; with width 1280, tip width 800 and fit
        // 1, rate is 1.6 and scaleRate stays 1.5, but at width 640 it drops to 0.8.
        float rate = Screen.width * 1.0f / this.curTexture.width / getWidthFit();

        if (scaleRate > rate)
        {
            scaleRate = rate;
        }
    }
	
    private Texture currentTexture;
    public Texture BlackTexure;
    public Texture WhiteTexure;
	float currentTime = 0;
	void Update () 
	{
        #region -----------------播放视频 回来后 出错 BUG 修改------
        // While a movie plays the timer does not advance, so the logo does not change underneath
        // it.
        if (PGIOSManager.mIns != null && PGIOSManager.mIns.isMoviePlaying)//是否是播放视频
            return;
        #endregion

		// Past the last logo nothing runs, so loadGameScene is started once per pass through the
		// logos.
		if(currentLogoIndex >= m_Logos.Length)
		return;

		if(currentLogoIndex + 1 == m_Logos.Length)
		{
			m_ADShowTime = 0.01f;
		}

		currentTime += Time.deltaTime;

		if(currentTime>=m_ADShowTime)
		{
			currentTime = 0;
			currentLogoIndex ++;

			if(currentLogoIndex>=m_Logos.Length)
			{
				StartCoroutine(loadGameScene());
			}else
			{
				this.currentTexture = m_Logos [currentLogoIndex];
			}
        }
	}
	
	float moveWidth = 0;
    private Texture curTexture;
    public Texture LoadingTex;
	void OnGUI()
	{
		// ScaleAndCrop fills the whole screen keeping the texture's aspect ratio and crops what
		// overflows.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),this.currentTexture,ScaleMode.ScaleAndCrop,false,0);

        refreshProgressUI();
    }

    public Texture BackGround0Tex;
    public Texture BackGround1Tex;
    public Texture SliderTex;

    public bool m_ShowLoadingBar = true;
    public float DeltaLoadH = 0;
    public UISprite LoadingBar;

    #region ---------屏幕适配使用------------
    private bool isFit = false;
    private float fitRate = 1;
    public float FitRate
    {
        get
        {
            if (!isFit)
            {
                isFit = true;
                // Geometric mean of the height and width ratios, computed once and cached; at
                // 1920x1080 against 1280x720 both ratios are 1.5 and the result is 1.5, at
                // 2560x1080 it is sqrt(1.5*2), about 1.73.
                fitRate = Mathf.Sqrt(1f * Screen.height / UIBackgroundFit.ManualHeight * Screen.width / UIBackgroundFit.ManualWidth);
            }
            return fitRate;
        }
    }

    /// <summary>
    /// Both axes use the same factor, so scaling stays uniform.
    /// </summary>
    private float getHeightFit()
    {
        return FitRate;
    }
    private float getWidthFit()
    {
        return FitRate;
    }
    #endregion

    public AsyncOperation AsynInfo { get; private set; }

    public float verticalOffset = 60f;

    public float verticalOffset2 = 30f;

    public float DeltaH = 1.32f;

    [SerializeField]
    private int tipCount = 20;
    IEnumerator loadGameScene()
    {
        AsynInfo = SceneManager.LoadSceneAsync("game");

        yield return AsynInfo;
    }

    [SerializeField]
    private float scaleRate = 1.5f;

    [SerializeField]
    private float scaleRate4Tex = 1.5f;

    [SerializeField]
    private float scaleRate4Tips = 1f;
    /// <summary>
    /// Layout stacks upward from the screen bottom in GUI coordinates, where y grows downward: the
    /// loading label sits lowest, the bar above it and the tip above the bar.
    /// </summary>
    void refreshProgressUI()
    {
        if (this.AsynInfo == null)
        {
            return;
        }


        if (m_ShowLoadingBar)
        {
            float bar1Width = BackGround1Tex.width * getWidthFit();
            float sliderWidth = SliderTex.width * getWidthFit();

            // Centres the thinner cover strip vertically inside the frame, with DeltaH as an extra
            // fixed nudge.
            float fontDeltaH = (this.BackGround0Tex.height - this.BackGround1Tex.height) * getHeightFit() / 2f + this.DeltaH;

            GUI.DrawTexture(new Rect((Screen.width - sliderWidth) / 2, Screen.height - GetLoadingTexHeight() - GetloadInfoHeight() + fontDeltaH + DeltaLoadH, sliderWidth, this.SliderTex.height * getHeightFit()), this.SliderTex);

            // The cover starts progress*sliderWidth to the right and shrinks by that much,
            // revealing the slider under it; at progress 0.5 with a 400px slider the left 200px
            // show.
            GUI.DrawTexture(new Rect((Screen.width - bar1Width) / 2 + AsynInfo.progress * sliderWidth, Screen.height - GetLoadingTexHeight() - GetloadInfoHeight() + fontDeltaH + DeltaLoadH, bar1Width - AsynInfo.progress * sliderWidth, BackGround1Tex.height * getHeightFit()), BackGround1Tex, ScaleMode.StretchToFill, false);

            // Frame drawn last so it sits over the slider and cover.
            GUI.DrawTexture(new Rect((Screen.width - BackGround0Tex.width * getWidthFit()) / 2, Screen.height - GetLoadingTexHeight() - GetloadInfoHeight() + DeltaLoadH, this.BackGround0Tex.width * getWidthFit(), this.BackGround0Tex.height * getHeightFit()), BackGround0Tex);
        }

        GUI.DrawTexture(new Rect((Screen.width - LoadingTex.width * getWidthFit() * scaleRate4Tex) / 2, Screen.height - GetloadInfoHeight(), LoadingTex.width * getWidthFit() * scaleRate4Tex, LoadingTex.height * getHeightFit()  * scaleRate4Tex), LoadingTex);

        GUI.DrawTexture(new Rect((Screen.width - curTexture.width * getWidthFit() * scaleRate4Tips) / 2, Screen.height - GetTipsTexHeight() - GetloadInfoHeight() - GetLoadingTexHeight(), this.curTexture.width * getWidthFit() * scaleRate4Tips, this.curTexture.height * getHeightFit() * scaleRate4Tips), this.curTexture);
    }

    /// <summary>
    /// Each height helper is half the scaled texture height plus a scaled offset.
    /// </summary>
    float GetloadInfoHeight()
    {
        return LoadingTex.height * getWidthFit() * scaleRate4Tex / 2 + verticalOffset * getWidthFit();
    }
    float GetTipsTexHeight()
    {
        return this.curTexture.height * getWidthFit() * scaleRate / 2 + verticalOffset2 * getWidthFit();
    }
    float GetLoadingTexHeight()
    {
        return this.BackGround0Tex.height * getWidthFit() * scaleRate / 2 + verticalOffset2 * getWidthFit();
    }


    #region-----奇怪动画--------------------------
    public Texture[] BigHeadTexArr;

    public float Height = 120;

    private int bigTexIndex = 0;

    private float bigTimer;

    public float BigAnimTime = 0.1f;

    public Texture[] ChickenTexArr;

    private int chickenTexIndex = 0;

    private float chickenTimer = 0;

    public float ChickenAnimTime = 0.1f;

    /// <summary>
    /// Moves to the next frame only after the timer exceeds BigAnimTime, wrapping to 0 at the array
    /// end; the frame that switches adds no deltaTime.
    /// </summary>
    private void drawBigHeadAnim()
    {
        if (this.bigTimer > this.BigAnimTime)
        {
            this.bigTimer = 0f;
            this.bigTexIndex++;
            if (this.bigTexIndex >= this.BigHeadTexArr.Length)
            {
                this.bigTexIndex = 0;
            }
        }
        else
        {
            this.bigTimer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Same frame stepping as the big-head animation, using its own timer and index.
    /// </summary>
    private void drawChickenAnim()
    {
        if (this.chickenTimer > this.ChickenAnimTime)
        {
            this.chickenTimer = 0f;
            this.chickenTexIndex++;
            if (this.chickenTexIndex >= this.ChickenTexArr.Length)
            {
                this.chickenTexIndex = 0;
            }
        }
        else
        {
            this.chickenTimer += Time.deltaTime;
        }
    }
    #endregion
}
