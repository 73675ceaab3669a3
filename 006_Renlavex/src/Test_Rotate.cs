using UnityEngine;

public class Test_Rotate : MonoBehaviour
{
	public float speed = 100;

	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		// Adds speed degrees per second to yaw, so 100 turns about once every 3.6 seconds.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Time.deltaTime * speed, transform.eulerAngles.z);
	}
}
