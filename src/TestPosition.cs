using UnityEngine;

public class TestPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
		if (Input.GetMouseButtonDown(1))
		{
			Debug.Log("yidong");
			transform.localScale = new Vector3(400, 400, 1);
		}
	}
}
