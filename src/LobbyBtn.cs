//=============================================================================
//
//	ロビーのボタン
//
//=============================================================================

using UnityEngine;

/// <summary>
/// Holds a button's state. The isAct and isOn setters also show or hide the matching child object.
/// When that object is unset, only the flag changes.
/// </summary>
public class LobbyBtn : CmnBase {
	public GameObject m_btnAct;		// カーソルが乗っている時の表示
	public GameObject m_btnOn;		// ON の時の表示
	bool m_isAct;
	bool m_isOn;
	bool m_isInput;

	// カーソル
	public bool isAct {
		get { return m_isAct; }
		set {
			m_isAct = value;
			if( m_btnAct != null ) m_btnAct.SetActive( value );
		}
	}
	// ON / OFF
	public bool isOn {
		get { return m_isOn; }
		set {
			m_isOn = value;
			if( m_btnOn != null ) m_btnOn.SetActive( value );
		}
	}
	// 文字入力中
	public bool isInput {
		get { return m_isInput; }
		// isInput has no display object; it is only stored.
		set { m_isInput = value; }
	}
}
