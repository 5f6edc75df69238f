/*
 * Sends event reports to a remote endpoint as HTTP GET query strings without reading any reply.
 * The static RemoteEventLogger lazily creates one GameObject carrying RemoteEventLoggerBehaviour,
 * keeps it across scene loads, and forwards each call to it. The behaviour runs the request as a
 * coroutine and allows only one request in flight.
 */
using UnityEngine;
using System.Collections;


public static class RemoteEventLogger
{
    static private RemoteEventLoggerBehaviour _loggerObject; 

    static public void LogEvent(string appId, string category, string text, string details = "")
    {
        // Unity's null check is also true once the object has been destroyed, so a new logger is
        // created in that case.
        if (_loggerObject == null)
        {
            GameObject logger = new GameObject("RemoteLogger", typeof(RemoteEventLoggerBehaviour));
            Object.DontDestroyOnLoad(logger);
            _loggerObject = logger.GetComponent<RemoteEventLoggerBehaviour>();
        }
     
        _loggerObject.LogEvent(appId, category, text, details);
    }

}


public class RemoteEventLoggerBehaviour : MonoBehaviour
{
    private const string EventUrl = "http://adserver.example/appdata/events/logEvent.php";

    /// <summary>
    /// True from the start of a request until it finishes.
    /// </summary>
    private bool _logging = false;


    public void LogEvent(string appId, string category, string text, string details)
    {
        // Calls made while a request is pending are dropped, not queued: two events logged in the
        // same frame send only the first.
        if (_logging == false)
        {
            _logging = true;
            StartCoroutine(InternalLogEvent(appId, category, text, details));
        }
    }

    private IEnumerator InternalLogEvent(string appId, string category, string text, string details)
    {
        string platform = string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                platform = "android";
                break;
            case RuntimePlatform.IPhonePlayer:
                platform = "iphone";
                break;
            case RuntimePlatform.WindowsPlayer:
                platform = "windows";
                break;
            case RuntimePlatform.WindowsEditor:
                platform = "windows";
                break;
            case RuntimePlatform.WindowsWebPlayer:
                platform = "windowsWebPlayer";
                break;
            case RuntimePlatform.OSXWebPlayer:
                platform = "osxWebPlayer";
                break;
            default:
                throw new System.NotImplementedException("platform not supported!");
        }

        // Free-text values are URL-escaped; platform comes from the fixed list above.
        string requestUrl = EventUrl;
        requestUrl += "?appId=" + WWW.EscapeURL(appId);
        requestUrl += "&category=" + WWW.EscapeURL(category);
        requestUrl += "&text=" + WWW.EscapeURL(text);
        requestUrl += "&platform=" + platform;
        requestUrl += "&details=" + WWW.EscapeURL(details);

        WWW request = new WWW(requestUrl);
        
        // Request errors are not checked; _logging is cleared once the request finishes either
        // way, letting the next event through.
        while (!request.isDone)
        {
            yield return new WaitForSeconds(0.2f);
        }

        _logging = false;
    }
}
