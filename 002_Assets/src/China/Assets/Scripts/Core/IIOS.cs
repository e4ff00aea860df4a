/// <summary>
/// Invokes named methods, static or on an instance, with params arguments; each form either returns
/// nothing or returns a value of type T0.
/// </summary>
public interface IIOS<T>
{	
	void CallStatic(string _methodName, params object[] _params);
	
	T0 CallStatic<T0>(string _methodName, params object[] _params);
	
	T0 Call<T0>(string _methodName, params object[] _params);
	
	void Call(string _methodName, params object[] _params);	
}
