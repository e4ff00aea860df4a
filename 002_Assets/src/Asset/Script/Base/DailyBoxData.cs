/// <summary>
/// Owns the single free and star daily-box models, created on first access, so every view of a type
/// shares one model and its timer.
/// </summary>
public class DailyBoxData
{
	public static DailyBoxData m_pIns { get { return Singleton<DailyBoxData>.Instance; } }
	private DailyBoxFree curDailyBoxFree;
	public DailyBoxFree CurDailyBoxFree
	{
		get
		{
			if(curDailyBoxFree == null)
			{
				curDailyBoxFree = new DailyBoxFree();
			}
			return curDailyBoxFree;
		}
	}

	private DailyBoxStar curDailyBoxStar;
	public DailyBoxStar CurDailyBoxStar
	{
		get
		{
			if(curDailyBoxStar == null)
			{
				curDailyBoxStar = new DailyBoxStar();
			}
			return curDailyBoxStar;
		}
	}

	private DailyBoxData()
	{

	}
}
