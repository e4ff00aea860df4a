/// <summary>
/// Accepts push info as a single string.
/// </summary>
public interface IPGPush
{
	void SetPushInfo( string _str );
}
