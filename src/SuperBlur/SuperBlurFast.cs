/*
 * Renders the camera straight into a downsampled temporary texture set up in OnPreCull.
 * OnPostRender then points the camera back at the screen, blurs that texture according to
 * renderMode and releases it, so no full-size copy is made as in SuperBlur.
 */
using UnityEngine;

namespace SuperBlur
{
	[RequireComponent(typeof(Camera))]
	[AddComponentMenu("Effects/Super Blur Fast", -1)]
	public class SuperBlurFast : SuperBlurBase
	{
		Camera m_Camera;
		RenderTexture rt;

		void OnEnable()
		{
			m_Camera = GetComponent<Camera>();
		}

		void OnPreCull()
		{
			if (blurMaterial == null || UIMaterial == null)
				return;

			int width = Screen.width >> downsample;
			int height = Screen.height >> downsample;

			//Have to make sure to put depth in there or we get weird bugs
			rt = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.Default);
			m_Camera.targetTexture = rt;
		}

		void OnPostRender()
		{
			// This is the same check as in OnPreCull, so the texture is released only in frames
			// where it was taken.
			if (blurMaterial == null || UIMaterial == null)
				return;

			m_Camera.targetTexture = null;

			if (renderMode == RenderMode.Default)
				Blur(rt, null);
			else if (renderMode == RenderMode.UI)
			{
				//BLUR FOR UI ONLY
				Blur(rt, rt);
				UIMaterial.SetTexture(Uniforms._BackgroundTexture, rt);
				Graphics.Blit(rt, null, blurMaterial, 0);
			}
			else if (renderMode == RenderMode.OnlyUI)
			{
				Blur(rt, rt);
				UIMaterial.SetTexture(Uniforms._BackgroundTexture, rt);
			}

			RenderTexture.ReleaseTemporary(rt);
		}
	}
}
