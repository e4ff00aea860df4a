/// <summary>
/// Gives a view a readable and writable Model of type T.
/// </summary>
public interface IView<T>
{
	T Model
	{
		get;
		set;
	}
}
