/*
 * Sets the graphics quality before loading scene2. Awake picks a platform default index (3 iPhone,
 * 2 Android, 0 Windows Phone 8, otherwise 1) and uses the saved MAIN_SETTINGS_GraphicsInt instead
 * when present. It applies the level only if it differs from the current one.
 */
using UnityEngine;


public class StartGameController : MonoBehaviour {
	
	void Awake()
	{
		int defaultQualitySettings = 1;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			defaultQualitySettings = 3;	
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			defaultQualitySettings = 2;	
		}
		else if(Application.platform == RuntimePlatform.WP8Player)
		{
			defaultQualitySettings = 0;	
		}

		
		
		int currentQualityLevel = PlayerPrefs.GetInt("MAIN_SETTINGS_GraphicsInt",defaultQualitySettings);
		int systemQualityLevel = QualitySettings.GetQualityLevel();
		
		
		if(currentQualityLevel != systemQualityLevel)
		{
			QualitySettings.SetQualityLevel(currentQualityLevel);
		}
	}
	
	// Use this for initialization
	void Start () {
		Application.LoadLevel("scene2");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
}
