/*
 * Picks the language variant of a UISprite's image on Awake. It keeps the sprite name set in the
 * editor as the base name, then shows either that name plus "En" or the base name, depending on
 * the configured language. For example, a sprite named "btn_start" becomes "btn_startEn" in
 * English mode.
 */
using UnityEngine;

public class CmnSwitchLanguage : MonoBehaviour {
	//----------------------------------------------------
	// 定数 
	//----------------------------------------------------
	private const string STR_EN_FOOT = "En";

	//----------------------------------------------------
	// メンバ変数 
	//----------------------------------------------------
	private string m_sprName = "";

	//====================================================
	//
	//			Public (Over Ride) Function
	//
	//====================================================
	//----------------------------------------------------
	// ムーブメンバ 
	//----------------------------------------------------
	// Awakeメソッド
	void Awake(){
		// コンポーネント
		UISprite sprite = this.gameObject.GetComponent<UISprite>();

		// スプライト名が決まってなかったら保持する
		if( string.IsNullOrEmpty( m_sprName )){
			// Captured only while empty, so the stored name never carries the "En" suffix.
			m_sprName = sprite.spriteName;
		}

		// 英語モードだったら
		if( CmnConfig.GetInstance().gameSetting.language == CmnConfig.LANGUAGE.EN ){
			sprite.spriteName = m_sprName + STR_EN_FOOT;
		}
		// 日本語モードだったら
		else{
			// Any language other than EN falls back to the base name.
			sprite.spriteName = m_sprName;
		}
	}
}
