using UnityEngine;

/// <summary>
/// Has no behaviour of its own, so any effect depends on other code finding this component.
/// </summary>
public class IgnoreOutline : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
