/*
 * Reads and sets Unity's global time scale, which scales Time.deltaTime.
 */
using UnityEngine;

public class TimeManager
{
    public static float GetTimeScale()
    {
        return Time.timeScale;
    }

    public static void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
    }
}
