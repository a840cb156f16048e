/*
 * Logs the player in to the chat server. Login posts the player's id, name, comment, level and
 * experience to Login.action through ServerBase.SendRequest. It calls _callback only if the
 * request succeeded; failures go to _errorCallback.
 */
using System.Collections;
using UnityEngine;

public class ChatLogin : ServerBase
{
    public class ChatLoginJson : JsonBase
    {
    }
    public ChatLogin() : base()
    {
        m_actionName = "Login.action";
    }

    public IEnumerator Login(Texture2D iconImg, bool isReconnect, System.Action _callback, System.Action<int, string> _errorCallback )
    {
        m_errorCallback = _errorCallback;
        WWWForm form = new WWWForm();
        // The reconnect flag is sent as 1 or 0.
        form.AddField("is_reconnect", isReconnect ? 1 : 0 );
        form.AddField("game_id", GAME_ID);
        form.AddField("account_id", CmnConfig.GetInstance().playerSetting.guid );
        form.AddField("user_name", CmnConfig.GetInstance().playerSetting.name);
        form.AddField("team_name", string.Empty);
        form.AddField("comment", CmnConfig.GetInstance().playerSetting.comment);
        form.AddField("lv", CmnConfig.GetInstance().playerSetting.level);
        form.AddField("exp", CmnConfig.GetInstance().playerSetting.exp);

        yield return SendRequest<ChatLoginJson>(form);

        if (m_isSuccess)
        {
            // Called without a null check, so callers must pass a callback.
            _callback();
        }
    }
}
