/*
 * Posts an empty form to Logout.action; SendRequest adds the session cookie from an earlier reply,
 * and _callback runs only on success and when it is given.
 */
using System.Collections;
using UnityEngine;

public class ChatLogout : ServerBase
{
    public class ChatLoginJson : JsonBase
    {
    }
    public ChatLogout() : base()
    {
        m_actionName = "Logout.action";
    }

    public IEnumerator Logout(System.Action _callback, System.Action<int, string> _errorCallback)
    {
        m_errorCallback = _errorCallback;
        WWWForm form = new WWWForm();

        yield return SendRequest<ChatLoginJson>(form);
        if (_callback != null && m_isSuccess)
        {
            _callback();
        }
    }
}
