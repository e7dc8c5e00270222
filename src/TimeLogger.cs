/*
 * Logs how many real seconds have passed since the object was built. For example, output looks
 * like "[TIME] load : 1.25".
 */
using UnityEngine;

public class TimeLogger
{
    private string message = string.Empty;

    private float startTime;

    public TimeLogger(string msg)
    {
        this.message = msg;
        // realtimeSinceStartup does not change with Time.timeScale. Each Log call measures from
        // this same starting point.
        this.startTime = Time.realtimeSinceStartup;
    }

    public void Log()
    {
        float diff = Time.realtimeSinceStartup - this.startTime;
        Debug.Log(string.Format("[TIME] {0} : {1}", message, diff));       
    }
}
