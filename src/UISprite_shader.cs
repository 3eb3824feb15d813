using UnityEngine;

/// <summary>
/// A UISprite that can switch its shader: grey when disabled, white for a hit flash, normal.
/// </summary>
public class UISprite_shader : UISprite
{
	public void SetGray()
	{
		shader = Shader.Find("Gray");
	}

	public void SetNormal()
	{
		shader = Shader.Find("Normal");
	}

	public void SetWhite()
	{
		shader = Shader.Find("White");
	}
}
