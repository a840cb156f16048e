/*
 * Shared base for chat-server requests. A subclass sets m_actionName and runs SendRequest as a
 * coroutine. SendRequest posts a form to the server URL plus that name and decodes the reply as
 * JSON. It reports success through m_isSuccess and an optional typed callback, and failure through
 * m_errorCallback. The session id lives in a static field, so every request shares one login
 * session.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Fields every server reply carries: res_code (0 for success), msg for errors, and an optional
/// session_id.
/// </summary>
[System.Serializable]
public class JsonBase
{
    public int  res_code;
    public string  msg;
    public string  session_id;
}

public abstract class ServerBase
{
    /// <summary>
    /// The base URL comes from the SERVER_URL environment variable, with a built-in default; action
    /// names are appended directly, so the base must end with a slash.
    /// </summary>
    private static readonly string SERVER_URL = System.Environment.GetEnvironmentVariable("SERVER_URL") ?? "http://203.0.113.10/cf_server/";
    public const int GAME_ID = 1;
    public const int RES_CODE_SUCCESS = 0;
    public const int RES_CODE_ERROR = -1;

    /// <summary>
    /// Shared by all instances; null until a successful reply carries a session id, after which it
    /// is sent as the JSESSIONID cookie.
    /// </summary>
    public static string m_sessionId = null;

    string m_resultText;

    protected System.Action<int, string> m_errorCallback;
    protected string m_actionName = string.Empty;
    protected string m_paramStr = string.Empty;
    protected bool m_isSuccess = false;

    protected ServerBase()
    {
    }

    protected IEnumerator SendRequest<T>(WWWForm _form,System.Action<T> _callback = null) where T : JsonBase
    {
        Debug.Log("StartRequest:" + m_actionName);
        using (UnityWebRequest www = UnityWebRequest.Post(SERVER_URL + m_actionName, _form))
        {
            if( m_sessionId != null )
            {
                www.SetRequestHeader( "Cookie", string.Format("JSESSIONID={0}", m_sessionId ) );
            }

            yield return www.SendWebRequest();

            // Transport and HTTP errors report RES_CODE_ERROR with the request's error text.
            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
                if (m_errorCallback != null)
                {
                    m_errorCallback(RES_CODE_ERROR, www.error);
                }
            }
            else
            {
                T json = GetJSON<T>(www.downloadHandler.text);

                // A reply succeeds only if it parses and res_code is 0. Otherwise the error
                // callback gets the server's code and msg, or -1 and the raw body if parsing
                // failed.
                if (json != null && json.res_code == RES_CODE_SUCCESS)
                {
                    Debug.Log("Request Success:" + m_actionName);
                    m_isSuccess = true;
                    // A successful reply without session_id leaves the stored session unchanged.
                    if( json.session_id != null )
                    {
                        m_sessionId = json.session_id;
                    }
                    if (_callback != null)
                    {
                        _callback(json);
                    }
                }
                else
                {
                    string msg = json != null ? json.msg : www.downloadHandler.text;
                    Debug.LogError("Request Error:" + msg);
                    if (m_errorCallback != null)
                    {
                        m_errorCallback(json != null ? json.res_code : RES_CODE_ERROR, msg);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null instead of throwing when JsonUtility rejects the text with ArgumentException.
    /// </summary>
    T GetJSON<T>(string _resultText ) where T : JsonBase
    {
        T json = null;
        try
        {
            json = JsonUtility.FromJson<T>(_resultText);
        }
        catch (ArgumentException)
        {
        }
        Debug.Log(m_actionName + ":" + (json != null ? json.res_code.ToString() : "null"));
        return json;
    }
}
