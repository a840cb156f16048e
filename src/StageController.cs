/*
 * Shows, hides and reports a shield object; with none assigned, reads return false and writes do
 * nothing.
 */
using UnityEngine;

public class StageController : CmnBase
{
	public GameObject m_goShield;

	public bool isShielded
	{
		get
		{
			if( m_goShield == null ) return false;
			return m_goShield.activeSelf;
		}

		set
		{
			if( m_goShield == null ) return;
			m_goShield.SetActive( value );
		}
	}
}
