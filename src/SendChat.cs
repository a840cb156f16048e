/*
 * Posts a chat message: Send fills a form with the type and the text, waits on the inherited
 * request coroutine, and calls the success callback only when that request succeeded.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// チャットを送るクラス
/// </summary>
public class SendChat : ServerBase
{
    //チャットのJson構造体
    public class SendChatJson : JsonBase
    {
         
    }

    public SendChat()
    {
        m_actionName = "SendChat.action";
    }

    /// <summary>
    /// チャットを送信
    /// </summary>
    public IEnumerator Send(
        int _type,
        string _message,
        Action _callback = null,
        Action<int, string> _errorCallback = null
    )
    {
        // Kept on the instance rather than passed along, so a second Send on the same object
        // replaces it, and passing null clears it.
        m_errorCallback = _errorCallback;

        WWWForm form = new WWWForm();

        form.AddField("type", _type);
        form.AddField("message", _message);

        yield return SendRequest<SendChatJson>(form);

        //コールバック (成功した時だけ)
        if (_callback != null && m_isSuccess)
        {

            _callback();
        }
    }

}
