using UnityEngine;

// Obiekt "LoadingLevel" poziomu "LoadGame": przezywa zmiane poziomu i laduje stol.
// GameController.Awake niszczy go, gdy stol juz stoi.
public class StartGameScript : MonoBehaviour {

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		Application.LoadLevel("poolTable");
	}
}
