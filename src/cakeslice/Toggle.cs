using UnityEngine;

namespace cakeslice
{
	public class Toggle : MonoBehaviour
	{
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
			// K switches the Outline on this same object on and off.
			if (Input.GetKeyDown(KeyCode.K))
			{
				GetComponent<Outline>().enabled = !GetComponent<Outline>().enabled;
			}
		}
	}
}
