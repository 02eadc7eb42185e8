using UnityEngine;
using System.Collections.Generic;

/*
 * Tworzy obiekty rozgrywki: graczy, stol (bandy i luzy) oraz bile.
 * Wywolywany z GameController.initializeObjects (Awake sceny "poolTable").
 *
 * The table is a box: x and y in +-width/2, z in +-depth/2. Walls are boxes just outside its faces. Pockets sit on
 * the box: corners (Edge), middles of edges (Side) and centres of faces (Middle); each is an object tagged "pocket"
 * with its Pocket data and a child "PocketHole" (SphereCollider of the pocket's radius, Pocket data,
 * PocketCollisionScript). Middle pockets carry the difficulty jaws (middlePocketParent).
 */
public class ObjectInitializer : MonoBehaviour
{
	private static float BALL_RADIUS = 0.5f;
	private static float RACK_GAP = 0.02f;					// space between racked balls, so they do not touch
	private static float WALL_THICKNESS = 1.0f;
	private static float POCKET_CAMERA_DISTANCE = 3.0f;		// pocket camera spot, in front of the pocket
	private static float NORMAL_WIDTH = 15.0f;
	private static float NORMAL_DEPTH = 30.0f;
	private static float LARGE_WIDTH = 18.75f;				// 10' against 8'
	
	// kolory bil 1-7 (9-15 i dodatkowe bile 3D Ball powtarzaja je), 8 czarna
	private static Color[] BALL_COLORS = {
		new Color(1.0f, 0.85f, 0.0f), new Color(0.0f, 0.2f, 0.8f), new Color(0.85f, 0.0f, 0.0f),
		new Color(0.45f, 0.1f, 0.6f), new Color(1.0f, 0.5f, 0.0f), new Color(0.0f, 0.5f, 0.2f),
		new Color(0.5f, 0.1f, 0.1f) };
	
	private GameObject table;
	private List<Pocket> pockets = new List<Pocket>();
	private List<pocketBaseClass> pocketParts = new List<pocketBaseClass>();
	private List<Renderer> themedParts = new List<Renderer>();
	private float tableWidth = NORMAL_WIDTH;
	private float tableDepth = NORMAL_DEPTH;
	private string pocketSize = "L";
	private Enums.Difficulty difficulty;
	
	/*******************************************/
	/******************PLAYERS******************/
	/*******************************************/
	
	public List<BasePlayer> createPlayers(MyPlayerSettings player1, MyPlayerSettings player2)
	{
		List<BasePlayer> players = new List<BasePlayer>();
		players.Add(createPlayer(player1));
		players.Add(createPlayer(player2));
		return players;
	}
	
	// Gracz to obiekt nazwany jak gracz (gra wyswietla jego name)
	private BasePlayer createPlayer(MyPlayerSettings settings)
	{
		// The object is named after the player, so player names should differ if objects are found
		// by name.
		GameObject playerObject = new GameObject(settings.getName());
		BasePlayer player;
		if (settings.getHuman())
		{
			player = playerObject.AddComponent<PlayerHuman>();
		}
		else
		{
			PlayerCPU cpu = playerObject.AddComponent<PlayerCPU>();
			cpu.createAIParamsForDifficulty(settings.getDifficulty(), true);
			player = cpu;
		}
		
		player.setParamsFromPrefs(settings.getSensitivityLevel(), settings.getInvert(), settings.getName(),
			settings.getHuman(), settings.getAimingMode(), settings.getGlow());
		// Falls back to a default after-shot camera target when the settings give none.
		player.AfterShotCamera = settings.AfterShotCamera != null ? settings.AfterShotCamera : new Center_Dynamic_Target();
		player.Fisheye = settings.Fisheye;
		
		// Start on the rotating camera at its distance, looking from the white ball down the table at the rack
		GameObject mainCamera = GameObject.Find("RotatingCamera");
		PlayerGameData data = playerObject.AddComponent<PlayerGameData>();
		data.setParamsFromPrefs(settings.getCameraEnabledX(), settings.getCameraEnabledY(), settings.getCameraEnabledZ(),
			settings.getFreeCameraEnabled(), settings.getAfterShotMode(), mainCamera.GetComponent<RotatingCamera>().distance,
			Quaternion.LookRotation(Vector3.forward), Enums.BallType.None, mainCamera.name);
		player.PlayerData = data;
		
		return player;
	}
	
	/*******************************************/
	/*******************TABLE*******************/
	/*******************************************/
	
	// Zapamietuje poziom trudnosci; szczeki luz ustawiane gdy stol istnieje
	public void setDifficulty(Enums.Difficulty difficulty)
	{
		this.difficulty = difficulty;
		foreach (pocketBaseClass part in pocketParts)
		{
			part.initialize();
			part.setPocketState(difficulty);
		}
	}
	
	public void createTable(Enums.TableType tableType, string tableTheme, string pocketSize)
	{
		// The old table goes at once, before its replacement of the same name is built. The lists
		// below held its parts, so they start empty again.
		if (table != null)
			DestroyImmediate(table);
		table = new GameObject("Table");
		pockets = new List<Pocket>();
		pocketParts = new List<pocketBaseClass>();
		themedParts = new List<Renderer>();
		// Any other value becomes "L". The same letter also ends the theme texture name.
		this.pocketSize = (pocketSize == "S" || pocketSize == "M") ? pocketSize : "L";
		
		bool normal = tableType == Enums.TableType.Normal || tableType == Enums.TableType.Normal_L;
		bool corners = normal || tableType == Enums.TableType.Cube_S_Corner || tableType == Enums.TableType.Cube_L_Corner;
		bool centres = !corners;
		bool large = tableType == Enums.TableType.Normal_L || tableType == Enums.TableType.Cube_L_Corner || tableType == Enums.TableType.Cube_L_Center;
		tableWidth = large ? LARGE_WIDTH : NORMAL_WIDTH;
		// Normal tables keep the 15:30 ratio, so they are 15 x 30 or 18.75 x 37.5. Cube tables
		// have depth equal to width.
		tableDepth = normal ? tableWidth * NORMAL_DEPTH / NORMAL_WIDTH : tableWidth;
		Vector3 half = new Vector3(tableWidth, tableWidth, tableDepth) / 2;
		
		// Bandy: para scian na kazda os
		string[] wallNames = { "WallX", "WallY", "WallZ" };
		Vector3[] axes = { Vector3.right, Vector3.up, Vector3.forward };
		for (int a = 0; a < 3; a++)
		{
			createWall(wallNames[a], axes[a], 1.0f, half);
			createWall(wallNames[a], axes[a], -1.0f, half);
		}
		
		// Luzy: naroza (Edge), srodki krawedzi (Side; na zwyklym stole tylko dlugich) i srodki scian (Middle)
		float size = getPocketRadius(this.pocketSize);
		Enums.PocketType[] types = { Enums.PocketType.Edge, Enums.PocketType.Side, Enums.PocketType.Middle };
		for (int i = -1; i <= 1; i++)
			for (int j = -1; j <= 1; j++)
				for (int k = -1; k <= 1; k++)
				{
					// The number of zero coordinates picks the pocket kind: 0 is a corner (8), 1
					// is an edge middle (12), 2 is a face centre (6), and 3 is the table centre,
					// which is never a pocket.
					int zeros = (i == 0 ? 1 : 0) + (j == 0 ? 1 : 0) + (k == 0 ? 1 : 0);
					// Normal tables keep only the four edge middles with k == 0, the long edges
					// along z, giving 8 + 4 = 12 pockets. Cube corner tables get 8 + 12 = 20. Cube
					// centre tables get 12 + 6 = 18.
					if (zeros == 3 || (zeros == 0 && !corners) || (zeros == 1 && normal && k != 0) || (zeros == 2 && !centres))
						continue;
					Vector3 slot = new Vector3(i, j, k);
					createPocket(Vector3.Scale(slot, half), slot, types[zeros], size);
				}
		
		switchThemeTexture(tableTheme);
		// Reapplies the stored difficulty to the new jaws. A setDifficulty call made before any
		// table existed ran over an empty list.
		setDifficulty(difficulty);
	}
	
	private void createWall(string name, Vector3 axis, float side, Vector3 half)
	{
		// Walls reach a thickness past the box on every side, so neighbouring walls overlap at the
		// edges. Normal table, x wall: half = (7.5, 7.5, 15), size (1, 17, 32), centre at x = ±8.
		Vector3 outer = (half + Vector3.one * WALL_THICKNESS) * 2;
		GameObject wall = createPart(name, "wall", table, axis * side * (Vector3.Dot(axis, half) + WALL_THICKNESS / 2));
		wall.AddComponent<BoxCollider>().size = outer - Vector3.Scale(axis, outer) + axis * WALL_THICKNESS;
		wall.AddComponent<WallScript>();
		themedParts.Add(wall.AddComponent<MeshRenderer>());
	}
	
	// slot: the pocket's corner/edge/face of the box as -1/0/1 per axis
	private void createPocket(Vector3 position, Vector3 slot, Enums.PocketType type, float size)
	{
		// Built inactive, so its scripts wake up already wired (as from a prefab)
		GameObject pocketObject = createPart("Pocket" + (pockets.Count + 1), "pocket", table, position);
		// Unity delays Awake and OnEnable on an inactive object until it is activated, so the
		// scripts first run after their fields are set.
		pocketObject.SetActive(false);
		Pocket pocket = pocketObject.AddComponent<Pocket>();
		setPocketData(pocket, position, slot, type, size);
		
		// The hole sits at the pocket's centre and carries its own copy of the same Pocket data.
		GameObject hole = createPart("PocketHole", "pocket", pocketObject, position);
		hole.AddComponent<SphereCollider>().radius = size;
		setPocketData(hole.AddComponent<Pocket>(), position, slot, type, size);
		hole.AddComponent<PocketCollisionScript>();
		
		if (type == Enums.PocketType.Middle)
		{
			middlePocketParent jaws = pocketObject.AddComponent<middlePocketParent>();
			jaws.TOP = createJaw(pocketObject, "TOP");
			jaws.TOP_large = createJaw(pocketObject, "TOP_large");
			jaws.TOP_medium = createJaw(pocketObject, "TOP_medium");
			jaws.TOP_small = createJaw(pocketObject, "TOP_small");
			jaws.BOTTOM = createJaw(pocketObject, "BOTTOM");
			jaws.BOTTOM_large = createJaw(pocketObject, "BOTTOM_large");
			jaws.BOTTOM_medium = createJaw(pocketObject, "BOTTOM_medium");
			jaws.BOTTOM_small = createJaw(pocketObject, "BOTTOM_small");
			pocketParts.Add(jaws);
		}
		
		pocketObject.SetActive(true);
		pockets.Add(pocket);
	}
	
	// Aim point: a ball against the rails in the mouth, pulled in by the side-pocket correction distance (every
	// straight path to it from the table stays off the rails); widest entry angle. AIController.getSidePocket* formulas.
	private void setPocketData(Pocket pocket, Vector3 position, Vector3 slot, Enums.PocketType type, float size)
	{
		float r = BALL_RADIUS;
		// Needs size > r / 2; all three radii satisfy it. For L: sqrt(4 * 1.24² - 0.25) ≈ 2.429.
		float chord = Mathf.Sqrt(4.0f * size * size - r * r);
		pocket.MyPosition = position;
		// This is the slot direction, not scaled by the box size, so on a normal table a corner's
		// direction is (±1, ±1, ±1) / sqrt(3).
		pocket.PerfectDirection = slot.normalized;
		pocket.Type = type;
		pocket.Size = size;
		// For L the aim point is 0.5 + 0.5 * 1.24 / 2.429 ≈ 0.755 inward from the pocket centre.
		pocket.TargetPosition = position - slot.normalized * (r + r * size / chord);
		// For L: 90 - acos(2.429 / 2.48) ≈ 90 - 11.6 = 78.4 degrees.
		pocket.MaxAngle = 90.0f - Mathf.Acos(chord / 2.0f / size) * Mathf.Rad2Deg;
		pocket.CameraPosition = position - slot.normalized * POCKET_CAMERA_DISTANCE;
	}
	
	// Szczeka luzy srodkowej (tylko wyglad); middlePocketParent ustawia jej localPosition
	private GameObject createJaw(GameObject pocketObject, string name)
	{
		GameObject jaw = createPart(name, "Untagged", pocketObject, pocketObject.transform.position);
		themedParts.Add(jaw.AddComponent<MeshRenderer>());
		return jaw;
	}
	
	private GameObject createPart(string name, string tag, GameObject parent, Vector3 position)
	{
		GameObject part = new GameObject(name);
		part.tag = tag;
		part.transform.parent = parent.transform;
		part.transform.position = position;
		return part;
	}
	
	// Promien otworu luzy: S, M, L
	private float getPocketRadius(string size)
	{
		if (size == "S")
			return 0.95f;
		if (size == "M")
			return 1.1f;
		return 1.24f;
	}
	
	// Tekstura motywu stolu (ta sama co podglad w ustawieniach stolu dla rozmiaru luz)
	public void switchThemeTexture(string themeName)
	{
		// The resource name is the theme followed by S, M or L.
		Texture texture = Resources.Load("Theme/" + themeName + pocketSize) as Texture;
		foreach (Renderer part in themedParts)
			part.material.mainTexture = texture;
	}
	
	/*******************************************/
	/******************BALLS********************/
	/*******************************************/
	
	public List<BallScript> createBalls(Enums.Rules rules, string ballTheme, Enums.TableType tableType)
	{
		List<int> numbers = new List<int>();
		if (rules == Enums.Rules.Tutorial)
		{
			numbers.Add(1);
			numbers.Add(3);
		}
		else
		{
			// 9-ball: 1-9; 8-ball: 1-15; 3D Ball: 8-ball set and two more balls per player (16, 17 solid, 18, 19 stripes)
			int count = rules == Enums.Rules.NineBall ? 9 : (rules == Enums.Rules.TenBall ? 19 : 15);
			for (int n = 1; n <= count; n++)
				numbers.Add(n);
		}
		
		// Ball 1 at the front of the rack (towards the white ball), the 8 (the 9 in 9-ball) on the foot spot, others at random
		List<Vector3> spots = getRackSpots(numbers.Count, new Vector3(0.0f, 0.0f, tableDepth / 4), rules == Enums.Rules.NineBall);
		// Ball 1 takes the spot with the smallest z. For two or more spots this is never spot 0.
		int front = 0;
		for (int s = 1; s < spots.Count; s++)
			if (spots[s].z < spots[front].z)
				front = s;
		int[] spotNumbers = new int[spots.Count];
		spotNumbers[front] = 1;
		numbers.Remove(1);
		// Spot 0 is the foot spot because the lattice origin sorts first. Without the 8 or 9
		// (Tutorial), spot 0 is filled at random.
		if (numbers.Remove(rules == Enums.Rules.NineBall ? 9 : 8))
			spotNumbers[0] = rules == Enums.Rules.NineBall ? 9 : 8;
		for (int s = 0; s < spots.Count; s++)
		{
			if (spotNumbers[s] != 0)
				continue;
			// The upper bound is exclusive. The remaining numbers always equal the spots still
			// unfilled.
			int pick = Random.Range(0, numbers.Count);
			spotNumbers[s] = numbers[pick];
			numbers.RemoveAt(pick);
		}
		
		List<BallScript> balls = new List<BallScript>();
		for (int s = 0; s < spots.Count; s++)
			balls.Add(createBall(spotNumbers[s], getBallType(rules, spotNumbers[s]), spots[s], ballTheme));
		// The list is indexed by ball order, not rack position.
		balls.Sort(delegate(BallScript a, BallScript b) { return a.Number.CompareTo(b.Number); });
		return balls;
	}
	
	private Enums.BallType getBallType(Enums.Rules rules, int number)
	{
		if (rules == Enums.Rules.NineBall)
			return Enums.BallType.Number;
		if (number == 8)
			return Enums.BallType.Black;
		// Balls 16 and 17 are solids; 18 and 19 fall through to stripes.
		if (number < 8 || number == 16 || number == 17)
			return Enums.BallType.Solid;
		return Enums.BallType.Stripes;
	}
	
	// Rack: the nearest points of a close-packed (fcc) lattice around the foot spot; among equally near points
	// those along z first, front first, so 15 balls make a ball pointing at the white ball. Flat (9-ball): only the
	// lattice's plane y = 0, so 9 balls make the diamond, one ball at the front and one at the back.
	private List<Vector3> getRackSpots(int count, Vector3 footSpot, bool flat)
	{
		List<Vector3> cells = new List<Vector3>();
		// Count must not exceed the cells kept: 63, or 13 when flat. 15 balls use the origin, the
		// 12 neighbours and (0, 0, ±2). 19 balls fill every cell up to squared distance 4.
		for (int i = -2; i <= 2; i++)
			for (int j = -2; j <= 2; j++)
				for (int k = -2; k <= 2; k++)
					if ((i + j + k) % 2 == 0 && (!flat || j == 0))
						cells.Add(new Vector3(i, j, k));
		cells.Sort(delegate(Vector3 a, Vector3 b)
		{
			int result = a.sqrMagnitude.CompareTo(b.sqrMagnitude);
			if (result == 0)
				result = Mathf.Abs(b.z).CompareTo(Mathf.Abs(a.z));
			if (result == 0)
				result = a.z.CompareTo(b.z);
			return result;
		});
		
		// unit = 1.02 / sqrt(2) ≈ 0.721, so nearest neighbours are 1.02 apart: touching distance
		// plus RACK_GAP.
		float unit = (2 * BALL_RADIUS + RACK_GAP) / Mathf.Sqrt(2.0f);	// neighbours are sqrt(2) cells apart
		List<Vector3> spots = new List<Vector3>();
		for (int s = 0; s < count; s++)
			spots.Add(footSpot + cells[s] * unit);
		return spots;
	}
	
	private BallScript createBall(int number, Enums.BallType type, Vector3 position, string ballTheme)
	{
		GameObject ball = new GameObject("Ball" + number);
		ball.tag = "bila";
		ball.transform.position = position;
		ball.AddComponent<SphereCollider>().radius = BALL_RADIUS;
		ball.AddComponent<Rigidbody>();
		// Index examples: 3 → 2, 11 → 2, 16 → 7 % 7 = 0 (ball 1's colour), 19 → 3.
		ball.AddComponent<MeshRenderer>().material.color = number == 8 ? Color.black : BALL_COLORS[(number > 8 ? number - 9 : number - 1) % BALL_COLORS.Length];
		
		BallScript ballScript = ball.AddComponent<BallScript>();
		ballScript.Number = number;
		ballScript.Type = type;
		
		// Jak GameController.switchBallThemeTexture
		bool damaged = ballTheme == "Damaged";
		Material material = ball.renderer.material;
		material.SetFloat("_BlendFactor", damaged ? 0.1f : 0.5f);
		material.SetFloat("_FresnelPower", damaged ? 0.5f : 0.22f);
		material.SetFloat("_EmissionFactor", damaged ? 0.1f : 0.4f);
		ballScript.BallTexture = Resources.Load("balls_" + ballTheme + "/ball" + number) as Texture;
		material.SetTexture("_MainTex", ballScript.BallTexture);
		
		return ballScript;
	}
	
	/*******************************************/
	/******************GET SET******************/
	/*******************************************/
	
	public List<Pocket> Pockets
	{
		get { return pockets; }
	}
	
	public float getTableWidth()
	{
		return tableWidth;
	}
	
	public float getTableDepth()
	{
		return tableDepth;
	}
}
