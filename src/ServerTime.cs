/*
 * Fetches a date string from an HTTP page when the object wakes and keeps it for DateString. The
 * coroutine waits up to 20 seconds, polling every half second, and accepts only a response that
 * starts with "DATE:", which it strips. A timeout, an error or a wrong prefix starts a new attempt
 * until requestTimes runs out, then OnGetServerTimeFailed is raised with an empty string. Success
 * raises OnGetServerTimeSuccess.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ServerTime : MonoBehaviour
{
    private float waitTime = 20f;
    private float yieldWait = 0.5f;
    
    private string dateString = string.Empty;

    /// <summary>
    /// Extra attempts after the first; with 2, the page is requested at most three times.
    /// </summary>
    private int requestTimes = 2;

    public static ServerTime m_pIns = null;

    // Address of the server-time page; set it before the object activates (Awake requests it).
    public string m_ServerTimeUrl = "http://203.0.113.10/plugin/servertime.php";

    void Awake()
    {
        m_pIns = this;
		DontDestroyOnLoad(this);
        StartCoroutine(RequestServerTime());
    }

    void Start()
    {

    }


    /// <summary>  
    ///获取服务器时间
    /// </summary>  
    public IEnumerator RequestServerTime()
    {
        string url = m_ServerTimeUrl;
        Debug.Log("GetServerTime:" + url);
        WWW request = new WWW(url);

        // On timeout the loop exits with the request still pending, and that is treated as a
        // failure below.
        float stop = Time.time + waitTime;
        while (!request.isDone && stop > Time.time)
        {
            yield return new WaitForSeconds(yieldWait);
        }

        if (!request.isDone)
        {
            dateString = string.Empty;
        }
        else if (request.error != null)
        {
            dateString = string.Empty;
        }
        else if (request.text.StartsWith("DATE:"))
        {
            // Replace removes every occurrence of "DATE:" in the text, not only the leading one.
            dateString = request.text.Replace("DATE:", string.Empty);
            Debug.Log("Get Server Time:" + dateString);
            if (OnGetServerTimeSuccess != null)
            {
                OnGetServerTimeSuccess(dateString);
            }
        }
        else
        {
            dateString = string.Empty;
        }

        // A successful response whose remaining text is empty also lands here and is retried.
        if (dateString == string.Empty)
        {
            if (requestTimes > 0)
            {
                requestTimes--;
                // Each retry runs as a new coroutine, and the shared counter limits how many
                // further attempts start.
                StartCoroutine(RequestServerTime());
            }
            else
            {
                if (OnGetServerTimeFailed != null)
                {
                    OnGetServerTimeFailed(dateString);
                }
            }
        }
    }

    public string DateString
    {
        get { return dateString; }
    }

    /// <summary>
    /// The events are static, so handlers added from any object stay attached until they are
    /// removed.
    /// </summary>
    public static event EventResult OnGetServerTimeSuccess;
    public static event EventResult OnGetServerTimeFailed;
}
