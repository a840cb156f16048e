/*
 * Shows one chat row: setting log fills the name, message and relative-time labels, each with a
 * color tag prefixed. GetSystemMessage is static and builds the localized enter or exit text that
 * LobbyMessageList uses for chat entries that are not of type USER.
 */
using System;
using UnityEngine;

public class LobbyMessageLog : CmnBase
{
	public enum TYPE
	{
		NO,
		SYSTEM,
		USER,

		MAX
	}

	public static readonly string SYSTEM_COLOR					= "[E5004F]";
	public static readonly string RESULT_COLOR					= "[FF72A3]";
	public static readonly string SYSTEM_MESSAGE_ENTER_CHAT		= SYSTEM_COLOR + "{0}さんがログインしました";
	public static readonly string SYSTEM_MESSAGE_ENTER_CHAT_EN	= SYSTEM_COLOR + "{0} log in.";
	public static readonly string SYSTEM_MESSAGE_EXIT_CHAT		= SYSTEM_COLOR + "{0}さんがログアウトしました";
	public static readonly string SYSTEM_MESSAGE_EXIT_CHAT_EN	= SYSTEM_COLOR + "{0} log out.";

	public const string  SYSTEM_MESSAGE_ENTER					= "ENTER";
	public const string  SYSTEM_MESSAGE_EXIT					= "EXIT";

	public UILabel m_name;
	public UILabel m_message;
	public UILabel m_time;

	private DateTime m_dateTime;

	public string name
	{
		set{ m_name.text = "[ffffff]" + value; }
	}

	public string message
	{
		set{ m_message.text = "[000000]" + value; }
	}

	public DateTime time
	{
		set{ m_dateTime = value; SetDateTime(value); }
	}

	public LobbyMessageParser.Log log
	{
		// Setting log assigns all three labels in one step, and the time assignment also
		// recomputes the age text.
		set{ name = value.name; message = value.message; time = value.time; }
	}

	private void SetDateTime(DateTime _time)
	{
		// The label is computed once, when the time is set, and uses the largest whole unit that
		// is at least one. A message 90 minutes old gives 0 days, then 1 hour, so the label reads
		// "1 hours ago".
		TimeSpan ts = DateTime.Now - _time;

		string txt = string.Empty;
		if(Mathf.FloorToInt((float)ts.TotalDays) > 0)
		{
			// Here any language other than EN gets the Japanese text.
			if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
			{
				txt = Mathf.FloorToInt((float)ts.TotalDays) + " days ago";
			}
			else
			{
				txt = Mathf.FloorToInt((float)ts.TotalDays) + "日前";
			}
		}
		else if(Mathf.FloorToInt((float)ts.TotalHours) > 0)
		{
			if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
			{
				txt = Mathf.FloorToInt((float)ts.TotalHours) + " hours ago";
			}
			else
			{
				txt = Mathf.FloorToInt((float)ts.TotalHours) + "時間前";
			}
		}
		else if(Mathf.FloorToInt((float)ts.TotalMinutes) > 0)
		{
			if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
			{
				txt = Mathf.FloorToInt((float)ts.TotalMinutes) + " minutes ago";
			}
			else
			{
				txt = Mathf.FloorToInt((float)ts.TotalMinutes) + "分前";
			}
		}
		else
		{
			if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
			{
				txt = "Just now";
			}
			else
			{
				txt = "たった今";
			}
		}

		m_time.text = "[606060]" + txt;
	}

	public static string GetSystemMessage(string _message, string _name)
	{
		string mes = string.Empty;
		switch(_message)
		{
		case SYSTEM_MESSAGE_ENTER:
			// Unlike SetDateTime, this test is on JP, so any other language gets the English text.
			if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.JP)
			{
				mes = SYSTEM_MESSAGE_ENTER_CHAT;
			}
			else
			{
				mes = SYSTEM_MESSAGE_ENTER_CHAT_EN;
			}
			break;

		case SYSTEM_MESSAGE_EXIT:
			if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.JP)
			{
				mes = SYSTEM_MESSAGE_EXIT_CHAT;
			}
			else
			{
				mes = SYSTEM_MESSAGE_EXIT_CHAT_EN;
			}
			break;

		default:
			break;
		}

		// A message other than ENTER or EXIT leaves mes empty, so the result is an empty string. A
		// match fills {0} with _name.
		return string.Format(mes, _name);
	}
}
