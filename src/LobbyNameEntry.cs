/*
 * Runs a one-time name entry. The first Update focuses the input and picks a background by
 * language. Pressing enter opens a confirmation window, and a confirmed name is stored in the
 * player settings before isEnd turns true. Declining returns to input with focus restored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LobbyNameEntry : CmnBase
{
	public UIInput m_input;
	[SerializeField] private UISprite m_sprBg;

	enum STEP
	{
		NO,

		INPUT,
		CONFIRMATION,

		END,

		MAX
	}

	private STEP	m_step;
	private string	m_name = string.Empty;

	public bool isEnd{ get{ return m_step == STEP.END; } }
	
	void Awake ()
	{
	}
	
	void Update ()
	{
		switch(m_step)
		{
		case STEP.NO:
			m_step = STEP.INPUT;
			m_input.isSelected = true;

			if (MonoSingleton<CmnConfig>.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN)
			{
				m_sprBg.spriteName = "BattleLobbyNameEntryBgEn";
			}
			else
			{
				m_sprBg.spriteName = "BattleLobbyNameEntryBg";
			}
			break;
			
		case STEP.INPUT:	
			UpdateInput();
			break;

		case STEP.CONFIRMATION:	
			if(!MonoSingleton<CmnWindow>.GetInstance().isOpen)
			{ 
				if(MonoSingleton<CmnWindow>.GetInstance().isOk)
				{ 
					MonoSingleton<CmnConfig>.GetInstance().playerSetting.name = m_name;
					m_step = STEP.END;
				}
				else
				{ 
					m_step = STEP.INPUT;
					m_input.isSelected = true;
				}
			}
			break;

		case STEP.END:
			break;
		}
	}

	private void UpdateInput()
	{
		m_name = m_input.text;

		// A newline in the text counts as submission. If the name is empty after the newline is
		// removed, the step stays at INPUT.
		if(m_name.Contains("\n"))
		{ 
			m_name = m_name.Replace("\n", string.Empty);
			if(m_name.Length > 0)
			{ 
				m_step = STEP.CONFIRMATION;
				m_input.isSelected = false;

				MonoSingleton<CmnWindow>.GetInstance().Open(CmnWindow.MODE.SELECT, CmnWindow.TYPE.LOBBY_CONFIRM_NAME, m_name, string.Empty);
			}
		}
		else
		{
			if(m_name.Length > CmnConfig.PLAYER_NAME_MAX)
			{
				m_name = m_name.Remove( CmnConfig.PLAYER_NAME_MAX );
			}
			
			if(!m_input.isSelected)
			{ 
				m_input.isSelected = true;
			}
		}

		// Writing the value back each frame makes the truncation to PLAYER_NAME_MAX and the
		// newline removal visible in the field.
		m_input.text = m_name;
	}
}
