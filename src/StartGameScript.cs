using UnityEngine;

// Obiekt "LoadingLevel" poziomu "LoadGame": laduje stol i przezywa zmiane poziomu.
// GameController.Awake niszczy go, gdy stol juz stoi; jesli stol nie wstanie w 20 sekund, laduje go ponownie.
public class StartGameScript : MonoBehaviour {

	private static float RELOAD_TIME = 20.0f;
	private float loadStarted;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		loadTable();
	}

	void Update()
	{
		if(Time.realtimeSinceStartup - loadStarted > RELOAD_TIME)
		{
			loadTable();
		}
	}

	private void loadTable()
	{
		loadStarted = Time.realtimeSinceStartup;
		Application.LoadLevel("poolTable");
	}
}
