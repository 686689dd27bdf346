/*
 * Pressing M puts target into slot index; the edited materials array must be assigned back to take
 * effect.
 */
using UnityEngine;

namespace cakeslice
{
	public class MaterialSwitcher : MonoBehaviour
	{
		public Material target;
		public int index = 0;


		public void Update()
		{
			if (Input.GetKeyDown(KeyCode.M))
			{
				Material[] mats = GetComponent<Renderer>().materials;
				mats[index] = target;

				GetComponent<Renderer>().materials = mats;
			}
		}
	}
}
