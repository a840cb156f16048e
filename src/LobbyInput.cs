/*
 * A menu button holding a text field, used either to edit the player's comment or to type chat
 * messages. Decide starts typing, and while typing the field stays focused and is cut to
 * CmnConfig.COMMENT_MAX characters. A newline ends typing, and non-empty text is then stored as
 * the comment or sent to chat, depending on m_mode. Text starting with '*' is also posted to a
 * notice server, and LobbyController calls SendMsg to post battle notices through the same path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LobbyInput : LobbyBtn
{
    public UIInput m_input;
    public LobbyMessageList m_messageList;

    public MODE m_mode = MODE.NO;
    public enum MODE
    {
        NO = 0,
        COMMENT,
        MESSAGE,

        MAX,
    };

    /// <summary>
    /// Text being edited; setting str also fills the UI field.
    /// </summary>
    private string m_str = string.Empty;
    public string str
    {
        get { return m_str; }
        set
        {
            m_str = value;
            m_input.text = value;
        }
    }

    bool m_isError = false;
    public bool isError
    {
        get { return m_isError; }
    }

    bool m_isChange = false;
    /// <summary>
    /// Set on each committed entry; LobbyController clears it after publishing a comment.
    /// </summary>
    public bool isChange
    {
        get { return m_isChange; }
        set { m_isChange = value; }
    }

    private string m_tweetStr = string.Empty;
    private string m_log = string.Empty;

    private void Update()
    {
        // Only the highlighted item takes input.
        if (m_btnAct.activeSelf == false)
        {
            return;
        }

        // Decide opens editing; while already typing, this branch is skipped.
        if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE) && !isInput)
        {
            isInput = true;
            m_input.isSelected = true;
            m_btnOn.SetActive(true);
        }

        if (isInput)
        {
            // Reselected every frame so focus is not lost while typing.
            if(m_input.isSelected == false)
            {
                m_input.isSelected = true;
            }

            m_str = m_input.text;

            // A newline from Enter commits: all newlines are stripped, and an entry left empty
            // just closes editing without storing or sending.
            if (m_str.Contains("\n"))
            {
                m_str = m_str.Replace("\n", string.Empty);
                if (m_str.Length > 0)
                {
                    switch (m_mode)
                    {
                        case MODE.NO:
                            Log.Error("Input Mode is not setting.");
                            break;
                        case MODE.COMMENT:
                            SetComment();
                            break;
                        case MODE.MESSAGE:
                            Send();
                            break;
                    }
                    m_isChange = true;
                    SoundManager.GetInstance().PlaySe("se_menu_enter_01", 0.0f);
                }
                isInput = false;
                m_input.isSelected = false;
                m_btnOn.SetActive(false);
            }
            else if(m_str.Length > CmnConfig.COMMENT_MAX)
            {
                // Cuts the text to COMMENT_MAX characters in both modes, e.g. with a limit of 20 a
                // 21st typed character is dropped.
                m_str = m_str.Remove(CmnConfig.COMMENT_MAX);
            }

            m_input.text = m_str;
        }
    }

    private void ClearStr()
    {
        m_str = string.Empty;
        m_input.text = m_str;
        m_log = string.Empty;
    }

    /// <summary>
    /// Needs a non-empty m_str. Both coroutines read m_str before their first yield, so ClearStr
    /// can run right after starting them without losing the text; a leading '*' is removed before
    /// either reads it.
    /// </summary>
    public void Send()
    {
        // ツイートする
        if (m_str[0] == '*')
        {
            m_str = m_str.Substring(1);
            m_tweetStr = m_str;
            StartCoroutine(RequestSendTwitter());
        }

        StartCoroutine(RequestSendMessage());
        
        ClearStr();
    }

    public void SendMsg(string _str)
    {
        m_str = _str;
        Send();
    }

    public void SendSystemMsg(LobbyMessageLog.TYPE _type)
    {
        // Sends the type as the chat type, with no text and no callbacks.
        StartCoroutine(new SendChat().Send((int)_type, string.Empty, null, null));
    }

    public void SetComment()
    {
        Log.Info("Set Comment");
        MonoSingleton<CmnConfig>.GetInstance().playerSetting.comment = m_str;
    }

    IEnumerator RequestSendMessage()
    {
        Log.Info("Request Send Message");

        m_isError = false;
        // On success the message list reloads its log; on failure the lobby error dialog shows the
        // server message and isError is set.
        yield return StartCoroutine(
            new SendChat().Send(
                2, m_str,
                () =>
                {
                    // 発言をリロードする
                    m_messageList.RequestLog();
                },
                (int _resCode, string _msg) =>
                {
                    // ここにエラー処理
                    MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.LOBBY_ERROR_CONNECT_LOBBY, _msg, string.Empty);
                    m_isError = true;
                }));

        Log.Info("Send Message Complete");
    }

    /// <summary>
    /// Read from the environment when set, else the built-in address is used.
    /// </summary>
    private readonly string TWITTER_SERVER_OPINION = System.Environment.GetEnvironmentVariable("TWITTER_SERVER_OPINION") ?? "http://203.0.113.10:8080/ISChatServer/lobbyNotice";

    /// <summary>
    /// Posts m_str as form field "pkmsg"; a network error opens the lobby error dialog and sets
    /// isError.
    /// </summary>
    IEnumerator RequestSendTwitter()
    {
        Log.Info("Request Send Twitter");

        m_isError = false;
        WWWForm form = new WWWForm();
        form.AddField("pkmsg", m_str);

        WWW www = new WWW(TWITTER_SERVER_OPINION, form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, CmnWindow.TYPE.LOBBY_ERROR_CONNECT_LOBBY, www.error, string.Empty);
            m_isError = true;
        }

        Log.Info("Send Tweet Complete");
    }

}
