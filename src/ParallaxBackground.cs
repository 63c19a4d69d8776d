using UnityEngine;
 
public class ParallaxBackground : MonoBehaviour
{	
	/// How much the background will follow the scrolling; 0=no movement, 1=same as camera.
	public float _ratio = .01f;
	
	// Update is called once per frame
	public void Update()
	{
		// Moves against the camera's horizontal change each frame; a ratio of 0.01 moves 1 unit
		// per 100 of camera travel.
		transform.Translate(new Vector3(_ratio * -WorldManager.Instance.GetDeltaCameraPosition().x, 0f, 0f));
	}
}
