/*
 * Shows dialog text on a label either all at once or one character per interval. It exposes
 * ShowOver so dialog code can tell whether typing has finished. SetStr starts a new text, and
 * Update then drives the reveal each frame.
 */
using UnityEngine;

public class UIDialogShow : MonoBehaviour
{
	public static UIDialogShow m_pIns;

	public string Str;
	/// <summary>
	/// StrBak keeps the full text for ShowTextAll while Str shrinks as characters are shown.
	/// </summary>
	public string StrBak;
    public bool ShowOver;
	public UILabel ContentTxt;

	public bool ActiveOneByOne;
	private float intervalTimer;
	public float IntervalTime = 0.15f;

	private void Awake()
	{
		m_pIns = this;
	}

	private void Start()
	{
		init();
	}

	#region init functions
	private void init()
	{
		ExMethod.SetText(this.ContentTxt, string.Empty);
		Str = string.Empty;
		StrBak = string.Empty;
	}
	#endregion

	private void Update()
	{
		// Nothing is drawn until SetStr gives a non-empty text.
		if (Str == string.Empty)
			return;

		if (!ActiveOneByOne)
			ShowTextAll();
		else
			showOneByOneLogic();
	}

	private void showOneByOneLogic()
	{
		if (!ShowOver)
		{
            intervalTimer += Time.deltaTime;

            // The timer is reset to zero rather than reduced, so at most one character appears per
            // frame; at 0.15 seconds, "Hi" takes about 0.3 seconds to finish.
            if (intervalTimer > IntervalTime)
            {
				intervalTimer = 0;

				showTextOneByOne();
			}
		}
	}

    public void SetStr(string _str, UILabel _label = null, bool _shouldOneByOne = true)
    {
        ActiveOneByOne = _shouldOneByOne;
        Str = _str;

        StrBak = _str;
        ContentTxt = _label;

        if (null != ContentTxt)
        {
            ExMethod.SetText(ContentTxt, string.Empty);
        }

        ShowOver = false;
    }

    private void showTextOneByOne()
    {
        if (Str.Length >= 1)
        {
            ExMethod.AddText(ContentTxt,Str.Substring(0, 1));
            Str = Str.Substring(1);
        }

        if (Str.Equals(string.Empty))
        {
            ShowOver = true;
            StrBak = string.Empty;
        }
    }

	public void ShowTextAll()
	{
        ExMethod.SetText(ContentTxt, StrBak);
		ShowOver = true;
	}
}
