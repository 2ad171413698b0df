using UnityEngine;

public class interactiveObject : MonoBehaviour {
	public Light redLight;
	// Use this for initialization
	void Start () {
		redLight.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any entering collider lights it; nothing here switches it off.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("Trigger +++");
		redLight.enabled = true;
	}
}
