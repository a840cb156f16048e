/*
 * Draws a trail with a LineRenderer whose first point follows the controller's parentPos and whose
 * later points record this object's past local positions, capped at 60.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffSrWireBradeLine : CmnBase
{
	public LineRenderer m_lineRender;

	public BulletController m_contoller;

	private List<Vector3> m_posList;

	private readonly int POSITION_MAX = 60;



	// Use this for initialization
	void Start ()
	{
		m_lineRender.enabled = true;
		m_lineRender.SetVertexCount(2);

		m_posList = new List<Vector3>();
		m_posList.Add(transform.localPosition);
		m_posList.Add(transform.localPosition);
	}

	// Update is called once per frame
	void Update ()
	{
		if ( m_posList.Count <= 1 ) 
		{
			return;
		}

		UpdatePos();

		int index = m_posList.Count;
		if ( index > POSITION_MAX ) 
		{
			index = POSITION_MAX;
		}

		// Get.
		m_lineRender.SetVertexCount(index);
		for(int i = 0 ; i < index ; i++ )
		{
			m_lineRender.SetPosition(i , m_posList[i] );
		}
	}

	private void UpdatePos()
	{
		// リスト更新用です.
		// カウントが60に達したら、NKが抑制できないので入れ替えです.
		if ( m_posList.Count >= POSITION_MAX ) {
			// At the cap, slots 1 to 58 take the next slot's value and the newest position fills
			// slot 59, so the count stays 60.
			for ( int i = 1 ; i < POSITION_MAX - 1 ; i++ ) 
			{
				m_posList[i] = m_posList[i+1];
			}
			m_posList[POSITION_MAX - 1] = transform.localPosition;
		}
			// Deltaが小さいときは追加しないよ.
		else if ( (transform.localPosition - m_posList[m_posList.Count - 1]).sqrMagnitude > 0.1f ) {
			m_posList.Add(transform.localPosition);
		}

		// Check spacing between the original value and the second value.
		Vector3 delta = m_posList[0] - m_contoller.parentPos;
		if ( m_posList.Count < POSITION_MAX - 1 && delta.magnitude > 0.1f) 
		{
			// While fewer than 59 points exist, the old anchor is kept as a trail point before the
			// anchor moves.
			m_posList.Insert(1,m_posList[0]);
		}

		// Setup position.
		m_posList[0]= m_contoller.parentPos;

	}
}
