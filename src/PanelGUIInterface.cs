using UnityEngine;

// Wspolny interfejs paneli menu i gry: pokazanie/schowanie animacja oraz wlaczenie/wylaczenie calego panelu.
public interface PanelGUIInterface
{
	void showGUI(bool show);
	void turnPanel(bool on);
}
