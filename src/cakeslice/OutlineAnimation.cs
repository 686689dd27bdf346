/*
 * Fades the alpha of the OutlineEffect's lineColor0 down to 0 and back up to 1 at one unit per
 * second, turning at each end and pushing the colour to the materials every frame.
 */
using UnityEngine;

namespace cakeslice
{
	public class OutlineAnimation : MonoBehaviour
	{
		private bool pingPong;

		// Use this for initialization
		void Start()
		{

		}

		// Update is called once per frame
		void Update()
		{
			Color c = GetComponent<OutlineEffect>().lineColor0;

			if (pingPong)
			{
				c.a += Time.deltaTime;
				if (c.a >= 1)
				{
					pingPong = false;
				}

			}
			else
			{
				c.a -= Time.deltaTime;
				if (c.a <= 0)
				{
					pingPong = true;
				}
			}

			c.a = Mathf.Clamp01(c.a);
			GetComponent<OutlineEffect>().lineColor0 = c;

			GetComponent<OutlineEffect>().UpdateMaterialsPublicProperties();
		}
	}
}
