/*
 * Recycles nine water tiles in a 3 by 3 grid so that water always surrounds the main camera. Each
 * Update rounds the camera position to a 120-unit cell. For every cell crossed since the last
 * frame, it moves the trailing row or column three tiles ahead and rotates the array so its slots
 * stay in spatial order. ChangeWater switches which nine serialized objects form the grid, based
 * on SceneBuilder's road type, and keeps the tiles' horizontal positions.
 */
using UnityEngine;

public class WaterBuild : MonoBehaviour
{
    /// <summary>
    /// Slot index is 3*row+column. Row 0 holds the largest z and column 0 the smallest x, and the
    /// move methods preserve that order.
    /// </summary>
    static readonly int WaterNumber = 9;
    private int GRID_SIZE = 120;
    public GameObject[] m_GridObjSerilizationArray;
    private GameObject[] m_GridArray;
    public Material m_WaterMat;
    private int m_x, m_z;
    public float scrollSpeed = 0.5f;
    // Use this for initialization
    void Start()
    {
        // The grid starts with the first nine serialized tiles. m_x and m_z start at cell 0, so
        // the first Update shifts the grid as far as the camera's starting cell.
        m_GridArray = new GameObject[WaterNumber];
        for (int i = 0; i < WaterNumber; ++i)
        {
            m_GridArray[i] = m_GridObjSerilizationArray[i];
        }
    }

    public void ChangeWater()
    {
        Vector3[] oldPos = new Vector3[WaterNumber];
        for (int i = 0; i < WaterNumber; ++i)
        {
            oldPos[i] = m_GridArray[i].transform.position;
        }
        // ROAD_HIGH uses serialized entries 9 to 17 and every other road type uses entries 0 to 8,
        // so that case needs 18 entries.
        if (SceneBuilder.m_pIns.CurRoadType == RoadShapeType.ROAD_WALL)
        {
            for (int i = 0; i < WaterNumber; ++i)
            {
                m_GridArray[i] = m_GridObjSerilizationArray[i];
            }
        }
        else if (SceneBuilder.m_pIns.CurRoadType == RoadShapeType.ROAD_HIGH)
        {
            for (int i = 0; i < WaterNumber; ++i)
            {
                m_GridArray[i] = m_GridObjSerilizationArray[i + 9];
            }
        }
		else
		{
			for (int i = 0; i < WaterNumber; ++i)
			{
                m_GridArray[i] = m_GridObjSerilizationArray[i];
			}
		}
        // Each new tile takes the x and z of the slot it replaces but keeps its own height.
        for (int i = 0; i < WaterNumber; ++i)
        {
            Vector3 p = m_GridArray[i].transform.position;
            m_GridArray[i].transform.position = new Vector3(oldPos[i].x, p.y, oldPos[i].z);
        }
    }

	void ProcessWaterMove()
	{
		float offset = Time.time * scrollSpeed;
		m_WaterMat.mainTextureOffset = new Vector2(offset, 0);
	}

    // Update is called once per frame
    void Update()
    {
        Transform transform = Camera.main.transform;
        Vector3 mainCameraPos = transform.position;
        // Adding or subtracting half a cell before integer division, which truncates toward zero,
        // rounds to the nearest cell. For example, x = 59 gives 119/120 = 0, x = 60 gives 1, and x
        // = -61 gives -121/120 = -1.
        int tempX = (int)mainCameraPos.x;
        if (tempX >= 0)
        {
            tempX += GRID_SIZE / 2;
        }
        else
        {
            tempX -= GRID_SIZE / 2;
        }
        int tempZ = (int)mainCameraPos.z;
        if (tempZ >= 0)
        {
            tempZ += GRID_SIZE / 2;
        }
        else
        {
            tempZ -= GRID_SIZE / 2;
        }
        tempX /= GRID_SIZE;
        tempZ /= GRID_SIZE;
        // There is one shift per crossed cell, so a camera jump of several cells moves the grid
        // several times in one frame.
        if (tempZ > m_z)
        {
            for (int i = 0; i < tempZ - m_z; ++i)
            {
                Z_Move_Add_One();
            }
        }
        else if (tempZ < m_z)
        {
            for (int i = 0; i < m_z - tempZ; ++i)
            {
                Z_Move_Sub_One();
            }
        }
        if (tempX > m_x)
        {
            for (int i = 0; i < tempX - m_x; ++i)
            {
                X_Move_Add_One();
            }
        }
        else if (tempX < m_x)
        {
            for (int i = 0; i < m_x - tempX; ++i)
            {
                X_Move_Sub_One();
            }
        }
        // These are stored only after shifting, so the next frame compares against the cell the
        // grid was last centred on.
        m_x = tempX;
        m_z = tempZ;
    }
    private void SwapGameObject(ref GameObject objA, ref GameObject objB)
    {
        GameObject temp = objA;
        objA = objB;
        objB = temp;
    }
    /// <summary>
    /// When the camera moves one cell toward +z, the back row (slots 6 to 8) jumps 360 forward. The
    /// six swaps then turn the rows (A,B,C) into (C,A,B), so the moved row becomes row 0.
    /// </summary>
    private void Z_Move_Add_One()
    {
        //将最下一横排的位置设置到最上一排
        m_GridArray[6].transform.position = m_GridArray[6].transform.position + new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[7].transform.position = m_GridArray[7].transform.position + new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[8].transform.position = m_GridArray[8].transform.position + new Vector3(0, 0, GRID_SIZE * 3);
        //交换数组
        SwapGameObject(ref m_GridArray[0], ref m_GridArray[6]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[7]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[8]);
        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }
    /// <summary>
    /// This mirrors Z_Move_Add_One: the front row jumps 360 back and the rows (A,B,C) become
    /// (B,C,A).
    /// </summary>
    private void Z_Move_Sub_One()
    {
        //将最上一横排的位置设置到最下一排
        m_GridArray[0].transform.position = m_GridArray[0].transform.position - new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[1].transform.position = m_GridArray[1].transform.position - new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[2].transform.position = m_GridArray[2].transform.position - new Vector3(0, 0, GRID_SIZE * 3);
        //交换数组
        SwapGameObject(ref m_GridArray[0], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[5]);
        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }
    /// <summary>
    /// When the camera moves one cell toward +x, column 0 of each row jumps 360 right. The two
    /// swaps per row then turn (a,b,c) into (b,c,a).
    /// </summary>
    private void X_Move_Add_One()
    {
        //将每行最后一格式移动到第一格
        m_GridArray[0].transform.position = m_GridArray[0].transform.position + new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[3].transform.position = m_GridArray[3].transform.position + new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[6].transform.position = m_GridArray[6].transform.position + new Vector3(GRID_SIZE * 3, 0, 0);
        //交换数组
        SwapGameObject(ref m_GridArray[0], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[3], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[6], ref m_GridArray[7]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }
    /// <summary>
    /// This mirrors X_Move_Add_One for -x: column 2 jumps 360 left and each row becomes (c,a,b).
    /// </summary>
    private void X_Move_Sub_One()
    {
        //将每行第一格位置移动到最后一格
        m_GridArray[2].transform.position = m_GridArray[2].transform.position - new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[5].transform.position = m_GridArray[5].transform.position - new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[8].transform.position = m_GridArray[8].transform.position - new Vector3(GRID_SIZE * 3, 0, 0);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[0]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[6]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }
}
