/*
 * Scrolls a renderer's main texture in steps instead of smoothly. Time builds up from a random
 * phase, and each time it passes m_spanTime the offset moves by m_uvShiftSize, wraps, and is
 * written to the shared material, so every renderer using that material moves too.
 */
using UnityEngine;

public class CmnUvScroll : MonoBehaviour {
	private Renderer m_renderer;
	
	// スクロールスピード(スクロール間隔)
	[SerializeField]
	private float m_spanTime = 1.0f;
	
	// 座標をシフトする量(こちらを大きくすると、間隔に対しての１回の座標変更量が多くなって激しく動く)
	[SerializeField]
	private Vector2 m_uvShiftSize = new Vector2(1,0.25f);
	
	// テクスチャの座標(オフセット、ランダムと合成する。上書きされることあり)
	private Vector3 m_ofs = new Vector2(0,0);

	// 経過時間を記録する変数(ランダムに初期化)
	private float m_time;

	/// <summary>
	/// The random starting time spreads out the first step, so several scrollers with the same
	/// interval do not all jump on the same frame.
	/// </summary>
	void Start () {
		// テクスチャ座標(ofs)を変更するRenderer
		m_renderer = GetComponent<Renderer>();
		
		// 経過時間(スピードをランダムにしても自然に動く様にスクロール間隔にたいして、0をmaxにランダムで初期化している)
		m_time = Random.Range(0.0F, m_spanTime);
	}
	
	/// <summary>
	/// The timer resets to 0 after each step, so any time beyond m_spanTime is dropped.
	/// </summary>
	void Update () {
		// 0以上1未満の数の範囲に収めている。
		float x = Mathf.Repeat(Time.time * 0.2f, 1);
		
		// 経過時間を記録する変数に、一フレームに掛かった時間を足す。
		m_time += Time.deltaTime;
		
		// m_timeで受け取った経過時間が、スピードを指定した１回変更間隔のm_spanTimeを超えたら処理開始
		if (m_time > m_spanTime)
		{
			// m_ofs.x(テクスチャの座標X)に現在の座標X + 座標シフトX、
			// Mathf.Repeat(,1)で0以上１未満の範囲に収める。
			// 1 / m_uvShiftSize.x で座標X、Yの表示切替間隔を動かす座標の量によって波状に同じ座標に戻ってくる事があるため、
			// 元の位置にループするまでのテクスチャ移動量を求め、その範囲にそれぞれ合成するため
			m_ofs.x = Mathf.Repeat(m_ofs.x + m_uvShiftSize.x, 1 / m_uvShiftSize.x);
			// Each axis wraps within 1/shift. With the default y shift of 0.25, y runs 0.25, 0.5,
			// ... 3.75, then 0. With the default x shift of 1, x wraps straight back to 0 every
			// step.
			m_ofs.y = Mathf.Repeat(m_ofs.y + m_uvShiftSize.y, 1 / m_uvShiftSize.y);
			
			// マテリアルのテクスチャ座標を変更する(Renderer.SetTextureOffset)
			// m_ofsのVector3をVector2にキャストしてシェーダーのmainTextureテクスチャに合成
			m_renderer.sharedMaterial.SetTextureOffset("_MainTex", m_ofs);
			
			
			// スクロール間隔の指定時間が経過したので計測のリセット
			m_time = 0;
		}
	}
}
