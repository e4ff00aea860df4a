// Data for Titan running.
public class TitanRunningData
{
    public bool BeInTitanState;
    public bool BeTitaning; // Titanning.
    public bool BeDeTitaning; // De-titanning.

    public float TitaningRate = 5f; // speed
    public float RunSpeedInTitan = 0.5f;
    public float RunAnimDeltaSpeed = 10f;
    /// <summary>
    /// Target scale as a multiple of the pre-titan scale, checked on the x axis only.
    /// </summary>
    public float TitanRate = 3.5f; // scale rate, is 3.5 times of the ori role

    public bool ActiveRunAnimDelta;

    /// <summary>
    /// Kept private; the shared instance is read through
    /// Singleton&lt;TitanRunningData&gt;.Instance.
    /// </summary>
    private TitanRunningData()
    {
    }
}
