/// <summary>
/// Produces a T from a single string parameter.
/// </summary>
public interface IClassInit<T>
{
	T Init(string _param);
}
