/*
 * A click doubles the windmill clip speed, and Update restores normal speed one second later.
 */
using UnityEngine;

public class WindMillAnim : MonoBehaviour 
{
    [SerializeField]
    private Animation windmillAnim;

    private bool haveClickWindmill;
    private float windmillTimer;
    private float normalSpeed = 1f;
    private float clickSpeed = 2f;

    public void Invoke_ClickWindmill()
    {
        // Clicking again restarts the one-second timer, so rapid clicks keep the fast speed.
        windmillTimer = 0f;
        windmillAnim["WindMillAnim"].speed = clickSpeed;
        haveClickWindmill = true;
    }

    void Update()
    {
        if (haveClickWindmill)
        {
            windmillTimer += Time.deltaTime;
            if (windmillTimer >= 1f)
            {
                windmillAnim["WindMillAnim"].speed = normalSpeed;
                haveClickWindmill = false;
            }
        }
    }
}
