using UnityEngine;

// Stan jednej rozgrywki (scena "poolTable"). Obiekt tworzony leniwie przy pierwszym uzyciu;
// nie jest DontDestroyOnLoad, wiec ginie razem z poziomem i kazda gra dostaje swiezy stan
// (GameController.initializeObjects wola startState przy kazdym starcie stolu).
public class GameState : MonoBehaviour
{
	private static GameState instance;
	public static GameState Instance
	{
		get
		{
			if(instance==null)
			{
				instance=new GameObject("GameState").AddComponent<GameState>();
			}
			return instance;
		}
	}

	private Enums.Rules gameRules;
	private Enums.GameflowMode currentGameFlowMode;
	private Enums.TurnResult currentTurnResult;
	private bool isFirstMove;
	private bool firstState;
	private bool activeCPU;
	private bool gamePaused;
	private bool gameFinished;
	private bool resetEnabled;
	private bool soundsEnabled;
	private int lowestBall;
	private int currentCombo;
	private PlayerStats stats;
	private bool lite;

	// Popup poziomu gry (wybrany przez ChoosePanelForDevice wg proporcji ekranu)
	private PopUp popup;

	public void OnApplicationQuit()
	{
		instance=null;
	}

	// Reset stanu na poczatku kazdej gry
	public void startState()
	{
		currentGameFlowMode=Enums.GameflowMode.M_SET_FIRST;
		currentTurnResult=Enums.TurnResult.Error;	// jeszcze brak wyniku (ani Win, ani Loose)
		isFirstMove=true;		// rozbicie
		firstState=true;		// TurnController.Start ustawia false po pierwszym ustawieniu
		activeCPU=false;
		gameFinished=false;
		resetEnabled=false;
		soundsEnabled=false;	// TurnController wlacza dzwieki po ustawieniu stolu
		lowestBall=1;
		currentCombo=0;
		popup=null;
		togglePause(false);		// koniec poprzedniej gry zostawia pauze (rematch laduje poziom od razu)

		stats=new PlayerStats();
		stats.initializeStats();
		stats.loadFromUserPrefs();
	}

	// Pauza zatrzymuje czas gry; tweeny NGUI (popupy) ida dalej na czasie rzeczywistym
	public void togglePause(bool pause)
	{
		gamePaused=pause;
		Time.timeScale=pause ? 0.0f : 1.0f;
	}

	public Enums.GameflowMode getCurrentGameFlowMode()
	{
		return currentGameFlowMode;
	}

	public void setCurrentGameFlowMode(Enums.GameflowMode mode)
	{
		currentGameFlowMode=mode;
	}

	public Enums.TurnResult getCurrentTurnResult()
	{
		return currentTurnResult;
	}

	public void setCurrentTurnResult(Enums.TurnResult result)
	{
		currentTurnResult=result;
	}

	// Popupy - przekazywane do PopUp sceny gry, jak MenuGUIController robi w menu
	public void showPopUp(string text, float time)
	{
		if(getPopup()!=null)
		{
			popup.setPopUp(text, time);
		}
	}

	public void showPopUp(string title, PopUpType type, float time)
	{
		if(getPopup()!=null)
		{
			popup.setPopUp(title, type, time);
		}
	}

	public void showBlackPopUp(string title, string text, PopUpType type, GameObject cancelReciever, GameObject okReciever, string cancelFunction, string okFunction, string cancelLabel, string okLabel)
	{
		if(getPopup()!=null)
		{
			popup.setBlackPopUp(title, text, type, cancelReciever, okReciever, cancelFunction, okFunction, cancelLabel, okLabel);
		}
	}

	public void hidePopUp()
	{
		if(getPopup()!=null)
		{
			popup.hidePopUp();
		}
	}

	// PopUp siedzi w panelu wybranym przez ChoosePanelForDevice, do ktorego prowadzi PlayGUI na "GUIController"
	private PopUp getPopup()
	{
		if(popup==null)
		{
			GameObject guiController=GameObject.Find("GUIController");
			PlayGUI playGUI=guiController!=null ? guiController.GetComponent<PlayGUI>() : null;
			if(playGUI!=null && playGUI.choosePanelForDevice!=null)
			{
				popup=playGUI.choosePanelForDevice.GetComponent<ChoosePanelForDevice>().getPopup();
			}
			if(popup==null)
			{
				print("GameState: no PopUp in this scene");
			}
		}
		return popup;
	}

	public Enums.Rules GameRules
	{
		get { return gameRules; }
		set { gameRules=value; }
	}

	public bool IsFirstMove
	{
		get { return isFirstMove; }
		set { isFirstMove=value; }
	}

	public bool FirstState
	{
		get { return firstState; }
		set { firstState=value; }
	}

	public bool ActiveCPU
	{
		get { return activeCPU; }
		set { activeCPU=value; }
	}

	public bool GamePaused
	{
		get { return gamePaused; }
		set { gamePaused=value; }
	}

	public bool GameFinished
	{
		get { return gameFinished; }
		set { gameFinished=value; }
	}

	public bool ResetEnabled
	{
		get { return resetEnabled; }
		set { resetEnabled=value; }
	}

	public bool SoundsEnabled
	{
		get { return soundsEnabled; }
		set { soundsEnabled=value; }
	}

	public int LowestBall
	{
		get { return lowestBall; }
		set { lowestBall=value; }
	}

	public int CurrentCombo
	{
		get { return currentCombo; }
		set { currentCombo=value; }
	}

	public PlayerStats Stats
	{
		get { return stats; }
	}

	public bool Lite
	{
		get { return lite; }
		set { lite=value; }
	}
}
