/*
 * Defines two value types for road layout data. OrnamentPos places an ornament by position and Y
 * rotation. RoadBlock describes a block by ID, depth, Y rotation and shape, and the shape defaults
 * to WALL when it is omitted.
 */
using UnityEngine;

/// <summary>
/// 障碍信息结构
/// </summary>
public struct OrnamentPos
{
    public Vector3 m_Pos;
    public OrnamentID m_ID;
    public float m_YRotate;

    public OrnamentPos( Vector3 pos, OrnamentID id, float rotate )
    {
        m_Pos = pos;
        m_ID = id;
        m_YRotate = rotate;
    }
}

public struct RoadBlock
{
    public BlockID m_ID;
    public SectionShapeType m_Shape;
    public float m_Depth;
    public float m_YRotate;

    public RoadBlock( BlockID id, float depth, float rotate, SectionShapeType shape = SectionShapeType.WALL )
    {
        m_ID = id;
        m_Depth = depth;
        m_YRotate = rotate;
        m_Shape = shape;
    }

    /// <summary>
    /// 获取BlockID
    /// </summary>
    public BlockID GetBlockID()
    {
        return m_ID;
    }
}
