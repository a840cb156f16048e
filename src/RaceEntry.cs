/*
 * Requests a race entry from the server by posting an empty form under the RaceEntry.action name,
 * then runs the caller's callback once that request coroutine has finished and succeeded.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 参加予約サーバーにアクセスする
/// </summary>
public class RaceEntry : ServerBase
{
    
    //エントリーのJson構造体
    public class RaceEntryJson : JsonBase
    {
    }

    //=================================================
    //アクション
    public RaceEntry()
    {
        m_actionName = "RaceEntry.action";
    }

    /// <summary>
    /// 参加予約サーバーにアクセスする
    /// </summary>
    public IEnumerator Entry(
        Action _callback
    )
    {
        WWWForm form = new WWWForm();

        // The success check below runs only after this yield returns, so m_isSuccess reflects this
        // request.
        yield return SendRequest<RaceEntryJson>(form);

        //コールバック (成功した時だけ)
        if (_callback != null && m_isSuccess)
        {

            _callback();
        }
    }

}
