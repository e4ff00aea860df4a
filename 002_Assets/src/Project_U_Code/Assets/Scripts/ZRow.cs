// 简单的键值行：K 与 V（以及 V2）
public class ZRow<T1, T2>
{
	public T1 K;
	public T2 V;

	public ZRow(T1 _k, T2 _v)
	{
		K = _k;
		V = _v;
	}
}

public class ZRow<T1, T2, T3>
{
	public T1 K;
	public T2 V;
	public T3 V2;

	public ZRow(T1 _k, T2 _v, T3 _v2)
	{
		K = _k;
		V = _v;
		V2 = _v2;
	}
}
