/*
 * Scrolls one material's main texture by adding scrollSpeed times the frame time to its offset
 * every frame.
 */
using UnityEngine;

public class LiquidEffect : MonoBehaviour
{
    [SerializeField]
    private Material mat;
    [SerializeField]
    private Vector2 scrollSpeed;
    private Vector2 currentOffset = new Vector2();


    void Update()
    {
        currentOffset += scrollSpeed * Time.deltaTime;
        mat.SetTextureOffset("_MainTex", currentOffset);
    }
}
