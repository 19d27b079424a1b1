// Stand-in for the analytics service, not the service: it prints each event instead of sending it.
using UnityEngine;

public class GarnorexGoogleAnalytics : MonoBehaviour
{
    public static GarnorexGoogleAnalytics Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("analytics: " + category + " / " + action + " / " + label + " / " + value);
    }
}
