/*
 * Drives the table setup screen: a centring grid of six table objects plus buttons that cycle the
 * theme, pocket size and ball set shown in a preview. Start caches components and loads one
 * texture per theme and pocket size from Resources. loadUserPrefs can then restore a saved
 * selection and grid scroll position, and saveUserPrefs writes them back. While the panel is
 * shown, Update keeps reading the centred table so that its name label and swipe sound follow the
 * scrolling. The LITE flag set by SET_LITE limits what the getters report, shows lock overlays on
 * choices outside the lite set, and makes saving force the lite choices.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelTableSettings : MonoBehaviour,PanelGUIInterface
{
	
	
	
    /******************************
	 READ ONLY
	**/
	
	private static int BALLQUOTA = 4;
	/// <summary>
	/// These sizes fix the arrays: ROWS themes, COLUMNS pocket sizes (0 small, 1 medium, 2 large)
	/// and BALLQUOTA ball sets. Start indexes themeNames up to ROWS and ballNames up to BALLQUOTA,
	/// so the inspector arrays need at least that many entries.
	/// </summary>
	private static int ROWS = 6;
	private static int COLUMNS = 3;
	
	//TO EDIT IN INSPECTOR
    public string[] themeNames = new string[ROWS];
    public string[] ballNames = new string[BALLQUOTA];
	
	private UIPanel tableGridPanel;
	private UICenterOnChild grid;
	private Camera tableCamera;
	/// <summary>
	/// Sprite names for the ball preview, copied from ballNames in Start and replaceable through
	/// BallTypes; changeBalls indexes it by currentBallType.
	/// </summary>
	private string[] ballTypes;
	
	private List<GUIAnimation> animations;
	
	/// <summary>
	/// Holds the last showGUI state; it gates the per-frame table check in Update and stops
	/// repeated showGUI calls from replaying the animations.
	/// </summary>
	private bool vissible;
	private Enums.TableType tableType;
	
	//GRAPHICS DATA
	private Texture[][] textures;
	private int currentTheme;
	private int currentSize;
	private int currentBallType;
	
	//VISUAL ELEMENTS
	private UITexture themeTexture;
	private UISprite ballSprite;
	private UILabel ballName;
	private UILabel themeName;
	private UILabel pocketSizeName;
	private UILabel tableName;
	/// <summary>
	/// Name of the last centred table, compared on each check so the swipe sound plays once per
	/// change; it starts null, so the first check plays it.
	/// </summary>
	private string lastTable;
	
	public AudioClip swipeSound;
	
	private bool LITE = false;
	
    /******************************
	 EDITOR INFORMATION
	**/
	
	public GameObject TableCamera;
	public GameObject Grid;
	
	//TABLE OBJECTS
	public GameObject TableNormal;
	public GameObject TableNormal_Large;
	public GameObject TableCube_Corner;
	public GameObject TableCube_Corner_Large;
	public GameObject TableCube_Side;
	public GameObject TableCube_Side_Large;
	
	//GUI
	public GameObject ButtonOK;
	public GameObject ButtonCANCEL;
	public GameObject ArrowLeft;
	public GameObject ArrowRight;
	
	//MAIN PANELS
	public GameObject TopBar;
	public GameObject MainWindow;
	public GameObject MainMenu;
	
	//TABLE NAME
	public GameObject TableNameBar;
	public GameObject TableNameLabel;
	
	//PREVIEW PANEL
	public GameObject WhiteBall;
	public GameObject TableGridPanel;
	public GameObject Balls;
	public GameObject Theme;
	
	//BUTTON CUSTOM PANELS
	public GameObject tableThemeButton;
	public GameObject pocketSizeButton;
	public GameObject ballTypeButton;
	public GameObject whiteBallTypeButton;

		
	
	/// <summary>
	/// Lock overlays that lite mode shows over the theme, ball and pocket previews when the current
	/// choice is outside the lite set.
	/// </summary>
	public GameObject ThemeLocked;
	public GameObject BallsLocked;
	public GameObject PocketLocked;

    UISprite themeLocked;
    UISprite ballsLocked;
    UISprite pocketLocked;
	
	void Start()
	{
		/******************************
		 ANIMATIONS
		**/
		animations = new List<GUIAnimation>();
		animations.Add(TableNormal.GetComponent<GUIAnimation> ());
		animations.Add(TableNormal_Large.GetComponent<GUIAnimation>  ());
		animations.Add(TableCube_Corner.GetComponent<GUIAnimation>  ());
		animations.Add(TableCube_Corner_Large.GetComponent<GUIAnimation>());
		animations.Add(TableCube_Side.GetComponent<GUIAnimation>() );
		animations.Add(TableCube_Side_Large.GetComponent<GUIAnimation> ());
		animations.Add(ButtonOK.GetComponent<GUIAnimation> ());
		animations.Add(ButtonCANCEL.GetComponent<GUIAnimation> ());
		animations.Add(ArrowLeft.GetComponent<GUIAnimation> ());
		animations.Add(ArrowRight.GetComponent<GUIAnimation> ());
		animations.Add(TopBar.GetComponent<GUIAnimation> ());
		animations.Add(MainWindow.GetComponent<GUIAnimation> ());
		animations.Add(MainMenu.GetComponent<GUIAnimation> ());
		animations.Add(Balls.GetComponent<GUIAnimation> ());
		animations.Add(Theme.GetComponent<GUIAnimation> ());
		animations.Add(ballTypeButton.GetComponent<GUIAnimation> ());
		animations.Add(whiteBallTypeButton.GetComponent<GUIAnimation>());
		animations.Add(pocketSizeButton.GetComponent<GUIAnimation>  ());
		animations.Add(tableThemeButton.GetComponent<GUIAnimation> ());
		animations.Add(TableNameBar.GetComponent<GUIAnimation> ());
		animations.Add(TableNameLabel.GetComponent<GUIAnimation> ());
		animations.Add(WhiteBall.GetComponent<GUIAnimation> ());
		/******************************
		 END
		**/
		
		grid = Grid.GetComponent<UICenterOnChild>();
		tableCamera = TableCamera.GetComponent<Camera>();
		ballSprite = Balls.GetComponent<UISprite>();
		
		// Indexed as textures[theme][pocket size], so the preview always uses both currentTheme
		// and currentSize.
		textures = new Texture[ROWS][];
		for (int i = 0;i < ROWS;i++)
		{
			textures[i]= new Texture[COLUMNS];
			// Each theme name is loaded with the suffixes S, M and L for the three pocket sizes;
			// if a resource is not found, that entry is null.
			textures[i][0] = Resources.Load("Theme/"+  themeNames[i]+"S"  ) as Texture;
			textures[i][1] = Resources.Load("Theme/"+  themeNames[i]+"M"  ) as Texture;
			textures[i][2] = Resources.Load("Theme/"+  themeNames[i]+"L"  ) as Texture;
		}
		
		ballName = ballTypeButton.GetComponentInChildren<UILabel>();
		themeName = tableThemeButton.GetComponentInChildren<UILabel>();
		pocketSizeName = pocketSizeButton.GetComponentInChildren<UILabel>();
		
		currentBallType = 0;
		currentTheme = 0;
		// Starts on large pockets, the same default that loadUserPrefs uses.
		currentSize = 2;
		
		themeTexture = Theme.GetComponentInChildren<UITexture >();
		
		tableName = TableNameLabel.GetComponent<UILabel>();
		
		
		ballTypes = new string[BALLQUOTA];
		for (int i = 0;i < BALLQUOTA;i++ )
		{
			ballTypes[i] = ballNames[i];
		}
		
		tableGridPanel = TableGridPanel.GetComponent<UIPanel>();
		

        ballsLocked = BallsLocked.GetComponent<UISprite>();
        themeLocked = ThemeLocked.GetComponent<UISprite>();
        pocketLocked = PocketLocked.GetComponent<UISprite>();
	}
	
	void Update()
	{
		if(vissible)
		{
			// Called only for its side effects, the table name label and the swipe sound; the
			// returned type is dropped.
			getCurrentTable();
		}
	}
	
	public Enums.TableType getCurrentTable()
	{
		
		// Every branch reads grid.centeredObject, so the grid must have a centred object. Lite
		// mode still shows the centred table's name on the label but always reports Normal.
		if(LITE)
		{
			if(lastTable != grid.centeredObject.name)
			{
				NGUITools.PlaySound(swipeSound);
				lastTable = grid.centeredObject.name;
			}
			
			// Tables are matched by object name, so the six table objects need distinct names;
			// anything unmatched gets the standard 8 foot label and Normal.
			if(grid.centeredObject.name == TableNormal.name )
			{
				tableName.text = "Standard   8\'";
				return Enums.TableType.Normal; 
			}
			else if(grid.centeredObject.name == TableNormal_Large.name)
			{
				tableName.text = "Standard   10\'";
				return Enums.TableType.Normal; 
			}
			else if(grid.centeredObject.name == TableCube_Corner.name)
			{
				tableName.text = "Cubic   Corner   8\'";
				return Enums.TableType.Normal; 
			}
			else if(grid.centeredObject.name == TableCube_Corner_Large.name)
			{
				tableName.text = "Cubic   Corner   10\'";
				return Enums.TableType.Normal; 
			}
			else if(grid.centeredObject.name == TableCube_Side.name)
			{
				tableName.text = "Cubic   Center   8\'";
				return Enums.TableType.Normal; 
			}
			else if(grid.centeredObject.name == TableCube_Side_Large.name)
			{
				tableName.text = "Cubic   Center   10\'";
				return Enums.TableType.Normal; 
			}
			else 
			{
				tableName.text = "Standard   8\'";
				return Enums.TableType.Normal; 
			}
		}
		else
		{
			if(lastTable != grid.centeredObject.name)
			{
				NGUITools.PlaySound(swipeSound);
				lastTable = grid.centeredObject.name;
			}
			
			if(grid.centeredObject.name == TableNormal.name )
			{
				tableName.text = "Standard   8\'";
				return Enums.TableType.Normal; 
			}
			else if(grid.centeredObject.name == TableNormal_Large.name)
			{
				tableName.text = "Standard   10\'";
				return Enums.TableType.Normal_L; 
			}
			else if(grid.centeredObject.name == TableCube_Corner.name)
			{
				tableName.text = "Cubic   Corner   8\'";
				return Enums.TableType.Cube_S_Corner; 
			}
			else if(grid.centeredObject.name == TableCube_Corner_Large.name)
			{
				tableName.text = "Cubic   Corner   10\'";
				return Enums.TableType.Cube_L_Corner; 
			}
			else if(grid.centeredObject.name == TableCube_Side.name)
			{
				tableName.text = "Cubic   Center   8\'";
				return Enums.TableType.Cube_S_Center; 
			}
			else if(grid.centeredObject.name == TableCube_Side_Large.name)
			{
				tableName.text = "Cubic   Center   10\'";
				return Enums.TableType.Cube_L_Center; 
			}
			else 
			{
				tableName.text = "Standard   8\'";
				return Enums.TableType.Normal; 
			}
		}
			
		
		
	}
	
	
	public void showGUI(bool show)
	{
		if(vissible != show)
		{
			vissible = show;
			
			for (int i = 0;i < animations.Count;i++)
			{
				animations[i].showGUI(show);
			}
		}
		
	}
	
	public void turnPanel(bool on)
	{
		NGUITools.SetActiveChildren(gameObject, on);
	}
	
	public void changeTheme()
	{
		// Cycles from 0 to ROWS - 1 and wraps, so pressing from 5 gives 0.
		currentTheme++;
		if(currentTheme >= ROWS)
		{
			currentTheme = 0;
		}
		themeTexture.mainTexture = textures[currentTheme][currentSize];
		
		// In lite mode only themes 0 and 1 hide the lock overlay.
		if(LITE)
		{
			if(currentTheme == 0 || currentTheme == 1)
			{
				themeLocked.alpha = 0;
			}
			else
			{
				themeLocked.alpha = 1;
			}
		}
		
		themeName.text = themeNames[currentTheme];
	}
	
	public void changeSize()
	{
		
		currentSize++;
		if(currentSize >= COLUMNS)
		{
			currentSize = 0;
		}
		// Keeps the current theme's row, so only the pocket variant of the texture changes.
		themeTexture.mainTexture = textures[currentTheme][currentSize];
		
		
		if(LITE)
		{
			// In lite mode only large pockets (2) hide the lock overlay.
			if(currentSize == 2)
			{
				pocketLocked.alpha = 0;
			}
			else
			{
				pocketLocked.alpha = 1;
			}
		}
		
		switch (currentSize)
		{
			case 0	: pocketSizeName.text = "Small";
				break;
			case 1	: pocketSizeName.text = "Medium";
				break;
			case 2	: pocketSizeName.text = "Large";
				break;
		}
		
	}
	
	
	public void changeBalls()
	{
		// Wraps from 3 back to 0; in lite mode only ball set 0 hides the lock overlay.
		currentBallType++;
		if(currentBallType >= BALLQUOTA)
		{
			currentBallType = 0;
		}
		
		if(LITE)
		{
			if(currentBallType == 0)
			{
				ballsLocked.alpha = 0;
			}
			else
			{
				ballsLocked.alpha = 1;
			}
		}
			
		ballName.text = ballNames[currentBallType];
		ballSprite.spriteName = ballTypes[currentBallType];
	}
	
	
	public string getTableTheme()
	{
		// Lite mode always reports the first theme, whatever the preview shows; getBallTheme does
		// the same for the first ball set.
		if(LITE)
		{
			return themeNames[0];
		}
		
		return themeNames[currentTheme];
		
	}
	public string getBallTheme()
	{
		if(LITE)
		{
			return ballNames[0];
		}
		
		return ballNames[currentBallType];
		
	}
	public string getPocketSize()
	{
		
		// Maps size index 0, 1 and 2 to S, M and L; lite mode and any other index give L.
		if(LITE)
		{
			return "L";
		}
		
		if(currentSize == 0)
		{
			return "S";
		}
		if( currentSize == 1)
		{
			return "M"; 
		}
		if(  currentSize == 2)
		{
			return "L"; 
		}
		return "L";
	}
	
	/// <summary>
	/// Plain access to the index: setting it neither checks the range nor refreshes the preview and
	/// labels, as the change methods do.
	/// </summary>
	public int CurrentTheme
	{
		get
		{
			return currentTheme;
		}
		set
		{
			currentTheme = value;
		}
	}
	public int CurrentBallType
	{
		get
		{
			return currentBallType;
		}
		set
		{
			currentBallType = value;
		}
	}
	/// <summary>
	/// Replacing this array changes which sprite names changeBalls applies, so the new array needs
	/// at least BALLQUOTA entries.
	/// </summary>
	public string[] BallTypes
	{
		get
		{
			return ballTypes;
		}
		set
		{
			ballTypes = value;
		}
	}
	
	
	public void SET_LITE(bool lite)
	{
		LITE = lite;
		
		if(lite)
		{
			// Looks one level below each table in the grid for children named Locked and shows
			// (alpha 1) or hides (alpha 0) their label; each such child must carry a UILabel.
			foreach(Transform table in Grid.transform )
			{
				foreach(Transform child in table.transform)
				{
					if(child.name == "Locked")
					{
						child.GetComponent<UILabel>().alpha = 1f;
					}
				}
			}
		}
		else
		{
			foreach(Transform table in Grid.transform )
			{
				foreach(Transform child in table.transform)
				{
					if(child.name == "Locked")
					{
						child.GetComponent<UILabel>().alpha = 0f;
					}
				}
			}
		}
		
	}
	
	public bool isAnythingLocked()
	{
		// Outside lite mode a message is printed, but the checks below still run and return a
		// result.
		if(!LITE)
		{
			print("TableSettings, isAnythingLocked(), ERROR! Sprawdzenie dla LITE a jest wersja PRO!!!");
		}
		
		// Returns true as soon as any choice is outside what the lite overlays allow: a table
		// other than TableNormal, a ball set other than 0, a theme above 1 or pockets other than
		// large.
		if(grid.centeredObject.name != TableNormal.name)
		{
			return true;
		}
		if(currentBallType != 0)
		{
			return true;
		}
		if(currentTheme > 1)
		{
			return true;
		}
		if(currentSize != 2)
		{
			return true;
		}		
		return false;
	}
	
	
	
	
	//USERPREFS:
	public void loadUserPrefs()
	{
		
		
		//DEFAULT DATA
		float posX = 0;
		// Defaults for any missing key: grid at x 0, clip rectangle 0, 0, 600, 200, theme 0, ball
		// set 0 and large pockets.
		float clpX = 0;
		float clpY = 0 ;
		float clpW = 600 ;
		float clpH = 200 ;
		
		int theme = 0 ;
		int balltype = 0;
		int pocket = 2;
		
		//LOAD DATA
		if(PlayerPrefs.HasKey("TABLE_SETTINGS_GridPosition"))
		{
			posX  = PlayerPrefs.GetFloat("TABLE_SETTINGS_GridPosition");
		}
		
		if(PlayerPrefs.HasKey("TABLE_SETTINGS_ClippingX"))
		{
			clpX  = PlayerPrefs.GetFloat("TABLE_SETTINGS_ClippingX");
		}
		if(PlayerPrefs.HasKey("TABLE_SETTINGS_ClippingY"))
		{
			clpY  = PlayerPrefs.GetFloat("TABLE_SETTINGS_ClippingY");
		}
		
		if(PlayerPrefs.HasKey("TABLE_SETTINGS_ClippingW"))
		{
			clpW  = PlayerPrefs.GetFloat("TABLE_SETTINGS_ClippingW");
		}
		if(PlayerPrefs.HasKey("TABLE_SETTINGS_ClippingH"))
		{
			clpH  = PlayerPrefs.GetFloat("TABLE_SETTINGS_ClippingH");
		}
		
		if(PlayerPrefs.HasKey("TABLE_SETTINGS_Theme"))
		{
			theme  = PlayerPrefs.GetInt("TABLE_SETTINGS_Theme");
			
			// A stored index outside the valid range falls back to its default; the float values
			// are used as read.
			if(theme < 0 || theme >= themeNames.Length)
			{theme = 0;}
			
			
		}
		
		if(PlayerPrefs.HasKey("TABLE_SETTINGS_BallTheme"))
		{
			balltype  = PlayerPrefs.GetInt("TABLE_SETTINGS_BallTheme");
			
			if(balltype < 0 || balltype >= ballNames.Length)
			{balltype= 0;}
			
		}
		
		if(PlayerPrefs.HasKey("TABLE_SETTINGS_PocketSize"))
		{
			pocket  = PlayerPrefs.GetInt("TABLE_SETTINGS_PocketSize");
			
			if(pocket < 0 || pocket >= COLUMNS)
			{pocket= 2;}
			
		}
		
		
		
		//APPLY DATA
		tableGridPanel.transform.localPosition = new Vector3(posX,tableGridPanel.transform.localPosition.y,tableGridPanel.transform.localPosition.z);
		// Only the x position is restored, and y and z keep their current values. Everything here
		// relies on Start having run, since that creates the panel, labels and textures used
		// below.
		tableGridPanel.clipRange = new Vector4(clpX,clpY,clpW,clpH);
		
		//NOTE!
		//HAD TO DO IT LIKE THAT BECAUSE CHANGE FUNCTIONS HAVE GOTTEN AN INCREASE ON BUTTON PRESS
		currentTheme = theme - 1;	//TO COUNTERACT ON CHANGE FUNCTION INCREASE
		changeTheme();		
		
		currentBallType = balltype - 1;	//TO COUNTERACT ON CHANGE FUNCTION INCREASE
		changeBalls();
		
		currentSize = pocket - 1;	//TO COUNTERACT ON CHANGE FUNCTION INCREASE
		changeSize();
		
		
		// Recentres the grid after the position and clipping change, so that a table is centred at
		// the restored scroll position.
		grid.Recenter();
		
	}
	
	public void saveUserPrefs()
	{
		
		// In lite mode only an allowed theme (0 or 1) is written; any other theme is reset to 0
		// through the same minus-one step, without being saved.
		if(LITE)
		{
			//FORCE LITE SETTINGS
			if(currentTheme == 0 || currentTheme == 1 )
			{PlayerPrefs.SetInt("TABLE_SETTINGS_Theme",currentTheme );}
			else
			{
				currentTheme = -1;
				changeTheme();
			}
			
			
			// 1 increments to 2, large pockets, and -1 increments to ball set 0; neither value is
			// written to prefs.
			currentSize = 1;
			changeSize();
			currentBallType = -1;
			changeBalls();
			

			// Resets the grid scroll and clipping to the loadUserPrefs defaults without saving
			// them.
			tableGridPanel.transform.localPosition = new Vector3(0,tableGridPanel.transform.localPosition.y,tableGridPanel.transform.localPosition.z);
			tableGridPanel.clipRange = new Vector4(0,0,600,200);
			
		}
		else
		{
			// Outside lite mode the grid position, the clip rectangle and all three indices are
			// written under the keys that loadUserPrefs reads.
			PlayerPrefs.SetFloat("TABLE_SETTINGS_GridPosition",tableGridPanel.transform.localPosition.x );
			PlayerPrefs.SetFloat("TABLE_SETTINGS_ClippingX",tableGridPanel.clipRange.x );
			PlayerPrefs.SetFloat("TABLE_SETTINGS_ClippingY",tableGridPanel.clipRange.y );
			PlayerPrefs.SetFloat("TABLE_SETTINGS_ClippingW",tableGridPanel.clipRange.z );
			PlayerPrefs.SetFloat("TABLE_SETTINGS_ClippingH",tableGridPanel.clipRange.w );
			
			PlayerPrefs.SetInt("TABLE_SETTINGS_Theme",currentTheme );
			PlayerPrefs.SetInt("TABLE_SETTINGS_BallTheme",currentBallType );
			PlayerPrefs.SetInt("TABLE_SETTINGS_PocketSize",currentSize );
			
		}
		
		
		
	}

}
