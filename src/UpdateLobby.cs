/*
 * Fetches lobby state from the server: Update posts a limit value, and the request coroutine
 * parses the response into UpdateLobbyJson, whose chat and user arrays are handed to the caller's
 * callback. The nested classes only describe the response shape, with public fields and
 * Serializable markers and no logic of their own.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 情報を更新する
/// </summary>
public class UpdateLobby : ServerBase
{
    //ロビーのJson構造体
    [Serializable]
    public class UpdateLobbyJson : JsonBase
    {
        public ChatDataJson[] chat_list;
        public UserDataJson[] user_list;
    }

    //チャットのJson構造体
    [Serializable]
    public class ChatDataJson
    {
        public long id;
        public string user_name;
        public int type;
        public string message;
        public long create_ts;
    }

    //ユーザーのJson構造体
    [Serializable]
    public class UserDataJson
    {
        public string account;
        public long id;
        public string name;
        public string team;
        public string comment;
        public int lv;
        public int exp;
        public string icon;
        public int state;
    }

    public UpdateLobby()
    {
        m_actionName = "UpdateLobby.action";
    }

    /// <summary>
    /// 情報を更新する
    /// </summary>
    public IEnumerator Update(
        int _limit,
        Action<UpdateLobbyJson> _callback = null,
        Action<int, string> _errorCallback = null
    )
    {
        // Overwrites any error callback left by an earlier call on the same instance, and passing
        // null clears it.
        m_errorCallback = _errorCallback;

        WWWForm form = new WWWForm();

        form.AddField("limit", _limit);
        // Success handling is not done here: the callback goes into SendRequest along with the
        // response type, so it receives the parsed lobby data.
        yield return SendRequest<UpdateLobbyJson>(form, _callback);
    }

}
