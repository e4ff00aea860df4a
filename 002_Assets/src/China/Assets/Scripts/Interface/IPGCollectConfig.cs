/// <summary>
/// Supplies the collection Url as a string.
/// </summary>
public interface IPGCollectConfig
{
	string Url
	{
		get;
	}
}
