using UnityEngine;

// Jak ButtonCheckBox, ale przelacza teksture (UITexture dziecka) z listy textures.
// Klikniecie przechodzi do nastepnej tekstury; na obiekcie musi byc przed UIButtonMessage
// (np. PanelPlayerSettings.switchAfterShotLabel czyta juz nowa currentTexture).
public class ButtonCheckBoxTexture : MonoBehaviour
{
	public Texture[] textures;
	public int currentTexture;

	void Start()
	{
		applyTexture();
	}

	void OnClick()
	{
		switchTexture();
	}

	public void switchTexture()
	{
		currentTexture++;
		if (currentTexture < 0 || currentTexture >= textures.Length)
		{
			currentTexture = 0;
		}
		applyTexture();
	}

	private void applyTexture()
	{
		if (textures == null || currentTexture < 0 || currentTexture >= textures.Length)
		{
			return;
		}
		UITexture texture = GetComponentInChildren<UITexture>();
		if (texture != null)
		{
			texture.mainTexture = textures[currentTexture];
		}
	}
}
