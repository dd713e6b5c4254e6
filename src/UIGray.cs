/*
 * Grays out a UI Image by giving it one shared material, built lazily from the UI/UIGray shader,
 * and restores the Image by clearing its material.
 */
using UnityEngine;
using UnityEngine.UI;

public static class UIGray
{
	public static void SetUIGray(Image img)
	{
		img.material = UIGray.GetGrayMat();
		img.SetMaterialDirty();
	}

	public static void Recovery(Image img)
	{
		img.material = null;
	}

	private static Material GetGrayMat()
	{
		if (UIGray.grayMat == null)
		{
			Shader shader = Shader.Find("UI/UIGray");
			// If the shader is missing, nothing is cached and null is returned.
			if (shader == null)
			{
				Debug.Log("null");
				return null;
			}
			Material material = new Material(shader);
			UIGray.grayMat = material;
		}
		return UIGray.grayMat;
	}

	private static Material grayMat;
}
