/// <summary>
/// Converts objects to strings and back, deserializing into any requested type T.
/// </summary>
public interface ISerialize
{
	T DeserializeObject<T>(string _srcValue);

	string SerializeObject(object _obj);
}
