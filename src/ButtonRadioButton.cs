using UnityEngine;

// Grupa przyciskow (kazdy z ButtonCheckBox), z ktorych wybrany jest dokladnie jeden.
// Wartoscia grupy jest nazwa GameObjectu wybranego przycisku ("GameSettings8Ball", "Player1HUMAN", "Low" ...).
public class ButtonRadioButton : MonoBehaviour
{
	public GameObject[] buttons;
	public int currentRadio;

	void Awake()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			ButtonCheckBox box = buttons[i].GetComponent<ButtonCheckBox>();
			if (box != null)
			{
				box.setRadio(this);
			}
		}
	}

	void Start()
	{
		refresh();
	}

	public string getCurrentRadio()
	{
		if (currentRadio < 0 || currentRadio >= buttons.Length)
		{
			return string.Empty;
		}
		return buttons[currentRadio].name;
	}

	public void setCurrentRadio(string radio)
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			if (buttons[i].name == radio)
			{
				currentRadio = i;
				break;
			}
		}
		refresh();
	}

	// Wybrany przycisk pokazuje activeSprite, pozostale inActiveSprite (w LITE ButtonCheckBox moze juz nie istniec).
	private void refresh()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			ButtonCheckBox box = buttons[i].GetComponent<ButtonCheckBox>();
			if (box != null)
			{
				box.setRadio(this);
				box.currentSprite = (i == currentRadio ? box.activeSprite : box.inActiveSprite) - 1;
				box.switchSprite();
			}
		}
	}
}
