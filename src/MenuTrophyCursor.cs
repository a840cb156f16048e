/*
 * Controls one trophy row. SetOpen sets its sprites, shows a cover when the trophy is unearned,
 * positions the row by its index and scales it in after a delay. SetClose scales it to zero and
 * destroys the row when the tween finishes.
 */
using UnityEngine;

/// <summary>
/// トロフィー一覧のカーソルコントローラ
/// </summary>
public class MenuTrophyCursor : MenuBase
{
	// 外部から読み込むオブジェクト
	public GameObject m_goCover;	// 未取得時に表示するカバー
	public GameObject m_goIcon;		// 取得時に表示するアイコン
	public UISprite m_title;		// タイトルスプライト
	public UISprite m_info;			// 条件文スプライト
	public static readonly float CURSOR_OFS = 230f;		// カーソルのオフセット値
	public static readonly float CURSOR_SPAN = -110f;	// カーソルの配置間隔
	TweenScale m_scaleAnim;
	float m_delay;
	readonly float OPEN_TIME = 0.1f;	// 登場および退場演出にかける時間

	public void SetOpen(string _title, string _info, int _locY, bool _isAct, float _delay)
	{ 
		// 条件未達成の場合はカバーを表示
		if (!_isAct)
		{
			m_goIcon.SetActive(false);
			m_goCover.SetActive(true);
		}
		// スプライトは参照強制
		m_title.spriteName = _title;
		m_info.spriteName = _info;
		// 1つ目のカーソルから下になるよう調整する予め定数で定義しておいた数値で固定
		float locY = _locY * CURSOR_SPAN;
		transform.localPosition = new Vector3(0f, locY, 0f);
		// アニメーションのセット
		SetTweenScale(gameObject, ref m_scaleAnim, 0f, 1f, OPEN_TIME, UITweener.Method.EaseInOut);
		// ディレイをセットして再生開始
		m_scaleAnim.delay = _delay;
		// 表示ON
		gameObject.SetActive(true);
	}

	public void SetClose(float _delay)
	{
		SetTweenScale(gameObject, ref m_scaleAnim, 0f, OPEN_TIME, UITweener.Method.EaseInOut);
		// ディレイをセットして再生開始
		m_scaleAnim.delay = _delay;
		// Destroying the row on finish ends its life, and MenuTrophy creates new rows on the next
		// open.
		EventDelegate.Set(m_scaleAnim.onFinished, OnFinishAnim);
	}
	public void OnFinishAnim()
	{
		Destroy(gameObject);
	}
}
