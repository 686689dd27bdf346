/*
 * Blurs the camera image after rendering, at a size reduced by downsample. Default writes the blur
 * to the screen; UI puts it into UIMaterial's background texture and shows the sharp image; OnlyUI
 * only fills that texture.
 */
using UnityEngine;

namespace SuperBlur
{
	[RequireComponent(typeof(Camera))]
	[AddComponentMenu("Effects/Super Blur", -1)]
	public class SuperBlur : SuperBlurBase
	{
		void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			if (blurMaterial == null || UIMaterial == null)
				return;

			// Each downsample step halves the size: 1920 >> 2 = 480.
			int width = source.width >> downsample;
			int height = source.height >> downsample;

			RenderTexture pass = RenderTexture.GetTemporary(width, height, 0, source.format);
			Graphics.Blit(source, pass);

			if (renderMode == RenderMode.Default)
				Blur(pass, destination);
			else if (renderMode == RenderMode.UI)
			{
				//BLUR FOR UI ONLY
				Blur(pass, pass);
				UIMaterial.SetTexture(Uniforms._BackgroundTexture, pass);
				Graphics.Blit(source, destination);
			}
			else if (renderMode == RenderMode.OnlyUI)
			{
				Blur(pass, pass);
				UIMaterial.SetTexture(Uniforms._BackgroundTexture, pass);
			}

			RenderTexture.ReleaseTemporary(pass);
		}
	}
}
