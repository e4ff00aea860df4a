/*
 * Registers IView<T> views in a pool keyed by S, where S must convert to T.
 */
using System.Collections.Generic;
public interface IViewManager<S, T> where S : T
{
	void AddRegist(IView<T> _view);

	void RemoveRegist(IView<T> _view);

	IDictionary<S, IView<T>> Pool
	{
		get;
		set;
	}
}
