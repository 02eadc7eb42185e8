using UnityEngine;

// Zestaw paneli menu dla jednego typu urzadzenia (wybierany przez ChoosePanelForDeviceMenu).
public class MenuPanels : MonoBehaviour
{
	public GameObject MenuBackground;
	public GameObject MainMenu;
	public GameObject GameSettings;
	public GameObject TableSettings;
	public GameObject PlayerSettingsPanel;
	public GameObject MainSettings;
	public GameObject Statistics;
	public GameObject Credits;
	public GameObject PopUp;
}
