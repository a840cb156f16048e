/*
 * Scrolls the detail albedo offset on the shared material, affecting every renderer using it.
 */
using UnityEngine;

public class EffUvScrollDetail : MonoBehaviour
{
	[SerializeField]
	private float scrollSpeedX = 0.3f;

	[SerializeField]
	private float scrollSpeedY = 1;

	void Start() 
	{
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_DetailAlbedoMap", Vector2.zero);
	}
	
	void Update()
	{
		// Repeat wraps into 0 to 1: at 5 s, 5×0.3=1.5 gives 0.5.
		float x = Mathf.Repeat(Time.time * scrollSpeedX, 1f);
		float y = Mathf.Repeat(Time.time * scrollSpeedY, 1f);
		Vector2 offset = new Vector2(x, y);
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_DetailAlbedoMap", offset);
	}

}
