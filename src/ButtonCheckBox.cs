using UnityEngine;

// Przycisk-checkbox: pokazuje jeden ze sprite'ow z atlasu (atlasSpriteName[currentSprite]).
// Klikniecie przelacza na nastepny sprite; jesli przycisk nalezy do ButtonRadioButton, klikniecie wybiera go w grupie.
// Skrypty ustawiaja stan same: currentSprite = n - 1; switchSprite();
// Na obiekcie musi byc przed UIButtonMessage, zeby odbiorca klikniecia widzial juz nowy stan.
public class ButtonCheckBox : MonoBehaviour
{
	public string[] atlasSpriteName;
	public int currentSprite;
	public int activeSprite = 1;
	public int inActiveSprite = 0;

	private ButtonRadioButton radio;

	void Start()
	{
		applySprite();
	}

	void OnClick()
	{
		if (radio != null)
		{
			radio.setCurrentRadio(gameObject.name);
		}
		else
		{
			switchSprite();
		}
	}

	public void switchSprite()
	{
		currentSprite++;
		if (currentSprite < 0 || currentSprite >= atlasSpriteName.Length)
		{
			currentSprite = 0;
		}
		applySprite();
	}

	// Wywolywane przez grupe, do ktorej nalezy przycisk.
	public void setRadio(ButtonRadioButton radio)
	{
		this.radio = radio;
	}

	// Tak samo jak recznie w SET_LITE: sprite'y UIImageButton i sprite dziecka.
	private void applySprite()
	{
		if (atlasSpriteName == null || currentSprite < 0 || currentSprite >= atlasSpriteName.Length)
		{
			return;
		}
		string spriteName = atlasSpriteName[currentSprite];

		UIImageButton button = GetComponent<UIImageButton>();
		if (button != null)
		{
			button.normalSprite = spriteName;
			button.hoverSprite = spriteName;
			button.pressedSprite = spriteName;
		}

		UISprite sprite = GetComponentInChildren<UISprite>();
		if (sprite != null)
		{
			sprite.spriteName = spriteName;
			sprite.MakePixelPerfect();
		}
	}
}
