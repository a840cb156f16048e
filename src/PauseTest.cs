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
            CmnConfig instance = MonoSingleton<CmnConfig>.GetInstance();
            instance.isPause = !instance.isPause;
        }
        if (MonoSingleton<CmnConfig>.GetInstance().isPause)
        {
            return;
        }
    }
}
