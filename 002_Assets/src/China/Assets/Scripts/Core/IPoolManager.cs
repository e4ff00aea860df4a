/*
 * Pools values under keys. Registration adds or removes key-value pairs, CachePool maps each key
 * to a list of values, and Get and Cache fetch or store by key; S must convert to T.
 */
using System.Collections.Generic;

public interface IPoolManager<S, T> where S : T
{
	void AddRegist(S _keyType, T _valueType);

	void RemoveRegist(S _keyType, T _valueType);

	IDictionary<S, IList<T>> CachePool
	{
		get;
		set;
	}

	T Get(S _key);

	void Cache(S _key, T _value);
}
