using UnityEngine;

public class TempatSampah : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Fires only when one collider is a trigger and one of the two objects has a Rigidbody.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Weapon"))
		{
			Destroy(other.gameObject);
		}
	}
}
