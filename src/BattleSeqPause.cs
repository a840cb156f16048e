/*
 * Shows the pause menu with RESUME and END: enabling the object plays an opening animation and
 * selects RESUME, Update lets the player move the selection once the opening ends, and DECIDE
 * plays the closing animation and a sound for the choice. When that animation finishes the object
 * deactivates, isFinish becomes true and menu holds the choice. Clips are stepped by hand in
 * UpdateAnimation.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleSeqPause : MenuBase
{
	/// <summary>
	/// Indexed by MENU value; only the selected entry's object is active, so at least MENU.MAX
	/// objects are required.
	/// </summary>
	public List<GameObject> m_goBtnList;
	public enum MENU
	{
		RESUME		= 0,
		END,
		MAX
	};
	private enum STEP
	{
		NO			= 0,          //!< 初期状態
		OPEN,
		SELECT,
		CLOSE,
		END,
		MAX             // 有効ステップ数
	}
	private STEP		m_step		= STEP.NO;
	private int			m_menu		= (int)(MENU.RESUME);

	public MENU			menu		{ get { return (MENU)m_menu; } }
	public bool			isFinish	{ get { return (m_step == STEP.END);} }

	void OnEnable()
	{
		OnEnableBase();
		SetHorizontal();

		m_step = STEP.OPEN;
		m_menu = 0;
		for (int idx = 0; idx < (int)MENU.MAX; idx ++)
		{
			if (m_menu == idx)
			{
				m_goBtnList[idx].SetActive(true);
			}
			else
			{
				m_goBtnList[idx].SetActive(false);
			}
		}
		GetComponent<Animation>().Play("BattleFrameScaleYOpen");

		SoundManager.GetInstance().PlaySe("se_battle_pose_open", 0.0f);
    }
	void Update ()
	{
		UpdateBase();
        switch (m_step)
        {
		case STEP.NO:
			break;
		case STEP.OPEN:
			if (!GetComponent<Animation>().isPlaying)
			{
				m_step = STEP.SELECT;
			}
			break;
		case STEP.SELECT:
			UpdateSelect();
			break;
		case STEP.CLOSE:
			if (!GetComponent<Animation>().isPlaying)
			{
				m_step = STEP.END;
				gameObject.SetActive(false);
			}
			break;
		case STEP.END:
			break;
		}
		UpdateAnimation();
	}
	void UpdateSelect()
	{
		int menu = m_menu;

		// A change from the saved value means the selection moved, so the active button and the
		// select sound follow.
		UpdateMenu(ref m_menu, (int)MENU.MAX);
		if(m_menu != menu)
		{
			for (int idx = 0; idx < (int)MENU.MAX; idx ++)
			{
				if (m_menu == idx)
				{
					m_goBtnList[idx].SetActive(true);
				}
				else
				{
					m_goBtnList[idx].SetActive(false);
				}
			}
			SoundManager.GetInstance().PlaySe("se_battle_pose_select", 0.0f);
        }
		if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
		{
			GetComponent<Animation>().Play("BattleFrameScaleYClose");
			SoundManager.GetInstance().PlaySe("se_battle_pose_close", 0.0f);
			m_step = STEP.CLOSE;
			// RESUME plays the cancel sound and END the enter sound, on top of the close sound
			// above.
			switch ((MENU)m_menu)
			{
			case MENU.RESUME:		SoundManager.GetInstance().PlaySe("se_battle_pose_cansel", 0.0f);		break;
			case MENU.END:			SoundManager.GetInstance().PlaySe("se_battle_pose_enter", 0.0f);		break;
			}
		}
	}
	void UpdateAnimation()
	{
		foreach (AnimationState state in GetComponent<Animation>())
		{
			if (state.enabled)
			{
				// Fixed 1/60 s per Update call, so progress is counted in calls rather than
				// elapsed time.
				state.time += 0.016666668f;
				if (state.time >= state.length)
				{
					// Disabling at the end lets isPlaying report false, which moves OPEN and CLOSE
					// on.
					state.enabled = false;
                }
			}
		}
		for (int idx = 0; idx < m_goBtnList.Count; idx ++)
		{
			if (m_goBtnList[idx].activeSelf)
			{
				foreach( AnimationState state in m_goBtnList[idx].GetComponent<Animation>()) 
				{
					if (state.enabled)
					{
						// Button clips keep advancing here without being disabled.
						state.time += 0.016666668f;
					}
				}
			}
		}
	}
}
