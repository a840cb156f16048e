using UnityEngine;
using UnityEngine.SceneManagement;

public class StageControllerDebug : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		SetStage();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void SetStage()
	{
		// Additive keeps the current scene loaded. Because the load is async, the stage is not
		// there until later frames.
		SceneManager.LoadSceneAsync("stageTest" , LoadSceneMode.Additive);
	}
}
