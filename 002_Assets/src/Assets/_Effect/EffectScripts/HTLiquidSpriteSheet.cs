/*
 * Animates liquid materials from one sprite sheet. Start cuts Tex into one texture per frame, and
 * Update picks a frame from the elapsed time and assigns it to three materials while scrolling
 * their offsets. Mat and mat4Bend share one offset, Mat2 scrolls on its own, and each material has
 * its own tiling scale. All of this runs only while ConditionController's WaterLiquid exists and
 * is active.
 */
using UnityEngine;

public class HTLiquidSpriteSheet : MonoBehaviour
{
    private Texture2D[] _diffuseTexture;
    public Vector2 scrollSpeed;
    private float _startTime;// 记录程序开始的时间
    private Vector2 currentOffset = new Vector2();

    public Material Mat;
    public Texture2D Tex;

    [SerializeField]
    private Material mat4Bend;

    private Vector2 currentOffset2 = new Vector2();
    public Material Mat2;
    public Vector2 scrollSpeed2;

    private float index;

    #region 序列帧参数
    public int uvAnimationTileX = 8;
    public int uvAnimationTileY = 8;
    public int spriteCount = 64;
    public int framesPerSecond = 26;

    #endregion

    #region 贴图参数
    public Vector2 textureSize = new Vector2(1f, 1f);
    [SerializeField]
    private Vector2 textureSize4Bend = new Vector2(30F,15F);
    public Vector2 textureSize2 = new Vector2(1f, 1f);
    #endregion

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        _diffuseTexture = new Texture2D[spriteCount];
        InitSpriteTexture();
        _startTime = Time.time;
    }

    void Update()
    {
        if (ConditionController.m_pIns == null || ConditionController.m_pIns.WaterLiquid == null || !ConditionController.m_pIns.WaterLiquid.activeSelf) { return; }

        // The frame index comes from the time since Start, so time spent hidden still moves it on.
        // At 26 fps after 3 s the index is 78, which wraps by 8*8 to frame 14.
        index = (Time.time - _startTime) * framesPerSecond;
        // loop
        index = index % (uvAnimationTileX * uvAnimationTileY);


        Mat.SetTextureScale("_MainTex", textureSize);
        // Offsets grow only on frames that get past the early return, so scrolling pauses while
        // the water is hidden.
        currentOffset += scrollSpeed * Time.deltaTime;
        Mat.SetTextureOffset("_MainTex", currentOffset);
        Mat.SetTexture("_MainTex", _diffuseTexture[(int)index]);

        mat4Bend.SetTextureScale("_MainTex", textureSize4Bend);
        mat4Bend.SetTextureOffset("_MainTex", currentOffset);
        mat4Bend.SetTexture("_MainTex", _diffuseTexture[(int)index]);

		Mat2.SetTextureScale ("_MainTex", textureSize2);
		currentOffset2 += scrollSpeed2 * Time.deltaTime;
		Mat2.SetTextureOffset ("_MainTex", currentOffset2);
		Mat2.SetTexture ("_MainTex", _diffuseTexture [(int)index]);
    }

    public void InitSpriteTexture()
    {
        Texture2D diffuse = Tex;

        // Tile size uses integer division: a sheet 1024 pixels wide over 8 columns gives 128-pixel
        // tiles.
        int diffuseTextureWidth = diffuse.width / uvAnimationTileX;
        int diffuseTextureHeight = diffuse.height / uvAnimationTileY;

        int diffuseTextureIndex = 0;

        int tileXIndex = 0;


        // GetPixels counts y from the bottom edge, so starting at the highest row index reads the
        // sheet's top row first, left to right. Tex must be readable for GetPixels to work.
        for (int tileYIndex = uvAnimationTileY - 1; tileYIndex >= 0 && diffuseTextureIndex < spriteCount; tileYIndex--)
        {
            for (; tileXIndex < uvAnimationTileX && diffuseTextureIndex < spriteCount; tileXIndex++, diffuseTextureIndex++)
            {
                Color[] diffusePixels = diffuse.GetPixels(diffuseTextureWidth * tileXIndex, diffuseTextureHeight * tileYIndex, diffuseTextureWidth, diffuseTextureHeight);

                _diffuseTexture[diffuseTextureIndex] = new Texture2D(diffuseTextureWidth, diffuseTextureHeight);
                _diffuseTexture[diffuseTextureIndex].SetPixels(diffusePixels);
                _diffuseTexture[diffuseTextureIndex].Apply();
            }
            // The column index lives outside the inner loop, so it has to be reset here before the
            // next row.
            tileXIndex = 0;
        }
    }
}
