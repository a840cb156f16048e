/*
 * Fixed table that pairs each character's main art texture name with its logo texture name. Both
 * are loaded from Resources under Textures/Menu. MenuBg reads an entry by random index, so the
 * table must not be empty.
 */
using UnityEngine;

/*===================================================================*/
/*!
	@brief メニュー キャラ背景テーブル
*/
/*===================================================================*/
public class MenuCharaTbl
{
	public class Data {
		public string		tex;
		public string		logo;

		public Data( string _tex, string _logo ) {
			tex	= _tex;
			logo	= _logo;
		}
	}
	/// <summary>
	/// Each entry's art and logo have to stay paired, because both are read from the same index.
	/// </summary>
	public static readonly Data[] Tbl = new Data[] {
		new Data("CharaMainIchika",		"CharaLogoIchika"),
		new Data("CharaMainHouki",		"CharaLogoHouki"),
		new Data("CharaMainCecilia",	"CharaLogoCecilia"),
		new Data("CharaMainLingyin",	"CharaLogoLingyin"),
		new Data("CharaMainCharlotte",	"CharaLogoCharlotte"),
		new Data("CharaMainLaura",		"CharaLogoLaura"),
		new Data("CharaMainTatenashi",	"CharaLogoTatenashi"),
		new Data("CharaMainKanzashi",	"CharaLogoKanzashi"),
	};
}
