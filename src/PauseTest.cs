/*
 * Flips the shared CmnConfig pause flag each frame any key goes down. For example, two presses
 * pause and then unpause.
 */
using UnityEngine;

public class PauseTest : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
        if (Input.anyKeyDown)
        {
            CmnConfig config = MonoSingleton<CmnConfig>.GetInstance();
            config.isPause = !config.isPause;
        }
        if (MonoSingleton<CmnConfig>.GetInstance().isPause)
        {
            return;
        }
    }
}
