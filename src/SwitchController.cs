/*
 * Loads the scene named in CmnConfig.switchSceneName on every frame, so this scene serves as a
 * relay between two others.
 */
using UnityEngine;

//----------------------------------------
// つなぎ用
//----------------------------------------
public class SwitchController : CmnBase
{
    //----------------------------------------
    // 毎フレーム呼ばれる[ UPDATE ]
    //----------------------------------------
    void Update()
    {
        Application.LoadLevel( CmnConfig.GetInstance().switchSceneName );
    }
}
