/*
 * Keeps one persistent analytics object that sends events to a Java class: values are written into
 * fields of a new Java object, then a named method is called on it.
 */
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public static Analytics instance;
    public string propertyID = string.Empty;

    void Awake()
    {
        // As in AdsManager, the first object is kept and later copies are destroyed immediately.
        if (instance)
            DestroyImmediate(gameObject);
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    private void Start()
    {
        AndroidJavaObject AndroidObj = new AndroidJavaObject("com.external.analytics.FlurryApi", new object[0]);
        // propertyID comes from the inspector and is sent only here, so it must be set before
        // Start runs.
        AndroidObj.Set<string>("appId", propertyID);
        AndroidObj.Call("Initialize");
    }

    public void LogEvent(string title)
    {
        AndroidJavaObject AndroidObj = new AndroidJavaObject("com.external.analytics.FlurryApi", new object[0]);
        AndroidObj.Set<string>("title", title);
        AndroidObj.Call("LogEvent");
    }

    /// <summary>
    /// The overloads differ only in how many fields they fill and which Java method they call.
    /// </summary>
    public void LogEvent(string title, string option)
    {
        AndroidJavaObject AndroidObj = new AndroidJavaObject("com.external.analytics.FlurryApi", new object[0]);
        AndroidObj.Set<string>("title", title);
        AndroidObj.Set<string>("option", option);
        AndroidObj.Call("LogEventOption");
    }

    public void LogEvent(string title, string option, string comment)
    {
        AndroidJavaObject AndroidObj = new AndroidJavaObject("com.external.analytics.FlurryApi", new object[0]);
        AndroidObj.Set<string>("title", title);
        AndroidObj.Set<string>("option", option);
        AndroidObj.Set<string>("comment", comment);
        AndroidObj.Call("LogEventParameter");
    }
}
