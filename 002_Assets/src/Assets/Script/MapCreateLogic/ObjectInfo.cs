/*
 * Plain holder for an object's name, tag, position and scale, set by the constructor.
 */
using UnityEngine;

public class ObjectInfo
{
    public string name;
    public string tag;
    public Vector3 pos;
    public Vector3 scale;
    public ObjectInfo(string _name, string _tag, Vector3 _pos, Vector3 _scale)
    {
        this.name = _name;
        this.tag = _tag;
        this.pos = _pos;
        this.scale = _scale;
    }
}
