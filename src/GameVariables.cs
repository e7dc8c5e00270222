/// <summary>
/// Tuning values of the earn effects (goods flying to the top UI and the counter glow).
/// </summary>
[System.Serializable]
public class GameVariables
{
    // Seconds the glow stays after the last item arrives, then its fade-in and fade-out times.
    public float EarnAlphaWaitTime = 1.0f;
    public float EarnAlphaInTime = 0.2f;
    public float EarnAlphaOutTime = 0.3f;

    // How far an earned item scatters around its start point before flying to the target.
    public float EarnAroundRadius = 0.5f;

    // Glow alpha of the heart and coin counters while items arrive.
    public float EarnHeartAlpha = 0.6f;
    public float EarnCoinAlpha = 0.6f;
}
