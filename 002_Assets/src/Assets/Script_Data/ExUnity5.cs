/*
 * Extension methods for GameObject and Component that call GetComponent again on every use,
 * without caching. They return null when the component is absent.
 */
using UnityEngine;

// Unity5 去掉的 renderer/collider/rigidbody/animation 快捷属性，改为取组件的扩展方法
public static class ExUnity5
{
	public static Renderer Renderer(this GameObject _obj) { return _obj.GetComponent<Renderer>(); }
	public static Renderer Renderer(this Component _com) { return _com.GetComponent<Renderer>(); }
	public static Collider Collider(this GameObject _obj) { return _obj.GetComponent<Collider>(); }
	public static Collider Collider(this Component _com) { return _com.GetComponent<Collider>(); }
	public static Rigidbody Rigidbody(this GameObject _obj) { return _obj.GetComponent<Rigidbody>(); }
	public static Rigidbody Rigidbody(this Component _com) { return _com.GetComponent<Rigidbody>(); }
	public static Animation Animation(this GameObject _obj) { return _obj.GetComponent<Animation>(); }
	public static Animation Animation(this Component _com) { return _com.GetComponent<Animation>(); }
}
