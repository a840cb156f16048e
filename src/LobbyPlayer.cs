/*
 * One row of the rival list: the name and comment setters add color tags, and isAct shows or hides
 * the frame effect that marks the selected row.
 */
using UnityEngine;

public class LobbyPlayer : CmnBase
{
	public GameObject	m_goFrame;
	public GameObject	m_goFrameEff;

	public UILabel m_name;
	public UILabel m_comment;

	public string name
	{ 
		set{ m_name.text = "[000000]" + value; }
	}

	public string comment
	{ 
		set{ m_comment.text = "[ffffff]" + value; }
	}

	public bool isAct
	{ 
		set
		{
			if(value)
			{
				m_goFrameEff.SetActive( true );
			}
			else
			{
				m_goFrameEff.SetActive( false );
			}
		}
	}
}
