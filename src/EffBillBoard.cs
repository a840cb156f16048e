using UnityEngine;

public class EffBillBoard : CmnBase
{
	// Update is called once per frame
	void Update ()
	{
		// Copying the main camera's rotation keeps the object facing the camera. This needs a
		// camera tagged MainCamera.
		transform.rotation = Camera.main.transform.rotation;
	}
}
