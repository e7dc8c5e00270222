using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		    // ray cast
		if( Input.GetMouseButton(0) )
		{
			Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit retHit;
			// Runs every frame the button is held, logging only when the ray hits a 3D collider.
			if( Physics.Raycast( ray, out retHit ) )
			{
				Debug.Log("sdsd");
			}
		}	    
	}
}
