/*
 * Spins the object 20 degrees per second about its own up axis, which makes a full turn in 18
 * seconds.
 */
using UnityEngine;

namespace cakeslice
{
	public class Rotate : MonoBehaviour
	{
		private float timer;
		private const float time = 1.0f;


		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
			transform.Rotate(Vector3.up, Time.deltaTime * 20);

			timer -= Time.deltaTime;

			if (timer < 0)
			{
				timer = time;
			}
		}
	}
}
