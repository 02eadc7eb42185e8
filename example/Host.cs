// The player's side of the host: typed commands, one a line, played into the running game through the engine's
// and NGUI's host API, with frames run after each so the game reacts. What the game prints goes to the console as
// it happens; Execute returns what the command itself has to say (the `show` listing, a rejected command).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class Host
{
	/// <summary>Seconds of frames run after a click, a slide, a key or a swipe.</summary>
	public float ReactionSeconds = 0.5f;

	bool quit;

	/// <summary>True after `quit` or when the game called Application.Quit.</summary>
	public bool Finished { get { return quit || Engine.QuitRequested; } }

	/// <summary>Registers the levels, loads the boot level and runs `seconds` of frames (the menu is up after 2).</summary>
	public static Host Boot(float seconds = 2f)
	{
		Levels.Register();
		Application.LoadLevel("boot");
		Engine.Run(seconds);
		return new Host();
	}

	/// <summary>
	/// Runs one command: `click obj`, `slide obj 0..1`, `key KeyCode`, `swipe dx dy`, `zoom wheel`, `wait seconds`,
	/// `show`, `quit`.
	/// Returns the command's own output ("" when it has none).
	/// </summary>
	public string Execute(string line)
	{
		string[] words = (line ?? "").Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # return nothing and run no frames.
		if (words.Length == 0 || words[0].StartsWith("#")) return "";
		// A null line gave no words and returned above, so line is not null here. Cutting the
		// first word off the trimmed line keeps the inner spaces, so `click` can name an object
		// whose name has spaces.
		string rest = line.Trim().Substring(words[0].Length).Trim();
		float a, b;
		// Only the command word is lowercased; object names keep their case.
		switch (words[0].ToLowerInvariant())
		{
			case "click":
				if (rest.Length == 0) return "usage: click <object>\n";
				GameObject pressed = UICamera.Press(rest);
				// A name that finds nothing runs no frames.
				if (pressed == null) return "nothing to click called " + rest + "\n";
				// Press and release fall in different frames with reaction time between them, and
				// the release goes to the object the press found.
				Engine.Run(ReactionSeconds);
				UICamera.Release(pressed);
				Engine.Run(ReactionSeconds);
				return "";
			case "slide":
				// Exactly three words are required, so a slider name cannot hold a space.
				if (words.Length != 3 || !Number(words[2], out a)) return "usage: slide <object> <0..1>\n";
				GameObject go = UICamera.FindClickable(words[1]);
				UISlider slider = go != null ? go.GetComponent<UISlider>() : null;
				if (slider == null) return "no slider to move called " + words[1] + "\n";
				slider.sliderValue = a;
				Engine.Run(ReactionSeconds);
				return "";
			case "key":
				if (words.Length != 2) return "usage: key <KeyCode>\n";
				Press(KeyName(words[1]));
				return "";
			case "swipe":
				if (words.Length != 3 || !Number(words[1], out a) || !Number(words[2], out b)) return "usage: swipe <dx> <dy>\n";
				Swipe(a, b);
				return "";
			case "zoom":
				if (words.Length != 2 || !Number(words[1], out a)) return "usage: zoom <wheel>\n";
				Zoom(a);
				return "";
			case "wait":
				// Negative waits are rejected; a wait of zero is passed on.
				if (words.Length != 2 || !Number(words[1], out a) || a < 0) return "usage: wait <seconds>\n";
				Engine.Run(a);
				return "";
			case "show":
				return Show();
			case "quit":
			case "exit":
				quit = true;
				return "";
		}
		return "unknown command: " + words[0] + " (click, slide, key, swipe, zoom, wait, show, quit)\n";
	}

	/// <summary>Holds the key (Unity name: "escape", "up", "p", "1"...) for one frame, then lets the game react.</summary>
	public void Press(string key)
	{
		// The key is down for one frame only and is up again before the reaction frames.
		Input.SetKey(key, true);
		Engine.Frame();
		Input.SetKey(key, false);
		Engine.Run(ReactionSeconds);
	}

	/// <summary>
	/// A drag of (dx, dy) pixels from the middle of the screen. On a touch platform it is one finger (Began, Moved
	/// each frame, Ended); on the desktop BaseMoveController reads the mouse: button 0 held, "Mouse X"/"Mouse Y" per
	/// frame (times 12 = the pixels a touch would have moved). Where a table carousel is shown (the menu's table
	/// settings) the drag also scrolls it, as NGUI's draggable panel would.
	/// </summary>
	public void Swipe(float dx, float dy)
	{
		const int frames = 10;
		// The carousel moves first, on both platforms, and by dx only; dy never scrolls it.
		DragCarousels(dx);
		if (TouchPlatform())
		{
			// The finger starts at the screen centre and moves dx/10, dy/10 each frame. For
			// example, dx = 200 gives ten Moved frames of 20 pixels and ends at centre + 200 for
			// the Ended frame.
			Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f), step = new Vector3(dx, dy, 0f) / frames;
			Input.SetTouches(new Touch(start, Vector3.zero, TouchPhase.Began, 1));
			Engine.Frame();
			for (int i = 1; i <= frames; i++)
			{
				Input.SetTouches(new Touch(start + step * i, step, TouchPhase.Moved, 1));
				Engine.Frame();
			}
			Fingers(TouchPhase.Ended, start + step * frames);
			return;
		}
		// Both axes are zeroed for the frame that presses the button, so the press itself moves
		// nothing.
		Input.SetMousePosition(new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
		Input.SetAxis("Mouse X", 0f);
		Input.SetAxis("Mouse Y", 0f);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		// The axis value holds for all ten frames. For example, dx = 240 gives 240 / 12 / 10 = 2 a
		// frame and 20 in all, which is the 240 pixels a touch would have moved.
		Input.SetAxis("Mouse X", dx / 12f / frames);
		Input.SetAxis("Mouse Y", dy / 12f / frames);
		for (int i = 0; i < frames; i++) Engine.Frame();
		Input.SetAxis("Mouse X", 0f);
		Input.SetAxis("Mouse Y", 0f);
		Input.SetMouseButton(0, false);
		Engine.Run(ReactionSeconds);
	}

	/// <summary>
	/// Zooms the camera (positive = in): the mouse wheel for one frame, or on a touch platform two fingers that move
	/// apart (in) or together (out) by wheel * 100 pixels in one frame.
	/// </summary>
	public void Zoom(float wheel)
	{
		if (TouchPlatform())
		{
			// The fingers start 200 pixels apart and each moves wheel * 50 outward, so the gap
			// changes by wheel * 100. Wheel 1 gives a gap of 300, wheel -1 gives 100, and wheel -2
			// puts both fingers on the middle.
			Vector3 middle = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f), apart = new Vector3(100f, 0f, 0f), move = new Vector3(wheel * 50f, 0f, 0f);
			Input.SetTouches(new Touch(middle - apart, Vector3.zero, TouchPhase.Began, 1), new Touch(middle + apart, Vector3.zero, TouchPhase.Began, 1));
			Engine.Frame();
			Input.SetTouches(new Touch(middle - apart - move, -move, TouchPhase.Moved, 1), new Touch(middle + apart + move, move, TouchPhase.Moved, 1));
			Engine.Frame();
			Fingers(TouchPhase.Ended, middle - apart - move, middle + apart + move);
			return;
		}
		Input.SetAxis("Mouse ScrollWheel", wheel);
		Engine.Frame();
		Input.SetAxis("Mouse ScrollWheel", 0f);
		Engine.Run(ReactionSeconds);
	}

	static bool TouchPlatform()
	{
		RuntimePlatform p = Application.platform;
		// Every other platform, the editor included, takes the mouse path.
		return p == RuntimePlatform.Android || p == RuntimePlatform.IPhonePlayer || p == RuntimePlatform.WP8Player;
	}

	// The fingers at these points in the phase given for one frame, then lifted; the game reacts.
	void Fingers(TouchPhase phase, params Vector3[] points)
	{
		Touch[] touches = new Touch[points.Length];
		for (int i = 0; i < points.Length; i++) touches[i] = new Touch(points[i], Vector3.zero, phase, 1);
		Input.SetTouches(touches);
		Engine.Frame();
		// Clearing the touches after that one frame leaves no finger down while the game reacts.
		Input.SetTouches();
		Engine.Run(ReactionSeconds);
	}

	// A drag over a shown UICenterOnChild grid moves its clipped panel like NGUI's UIDraggablePanel (the panel
	// by dx, its clip centre by -dx), then the grid springs to the nearest child.
	static void DragCarousels(float dx)
	{
		// The loop walks a copy of the scene list, so objects that Recenter adds or removes cannot
		// break the enumeration.
		foreach (GameObject go in new List<GameObject>(Engine.SceneObjects))
		{
			UICenterOnChild grid = go.GetComponent<UICenterOnChild>();
			// Only a grid whose centred child is shown moves, so a carousel on a hidden panel
			// keeps its place.
			if (grid == null || !go.activeInHierarchy || grid.centeredObject == null || !Shown(grid.centeredObject)) continue;
			// The panel is looked up from the grid's parent upward, not on the grid itself.
			UIPanel panel = PanelOf(go.transform.parent);
			if (panel == null) continue;
			panel.transform.localPosition += new Vector3(dx, 0f, 0f);
			Vector4 clip = panel.clipRange;
			// The panel moves right by dx while its clip centre moves left by dx, so the clipped
			// window stays fixed on screen while its content scrolls.
			clip.x -= dx;
			panel.clipRange = clip;
			grid.Recenter();
		}
	}

	// ---------------------------------------------------------------- show

	/// <summary>
	/// What is on screen: every visible label ("object: text"), the buttons and sliders that can be used, and the
	/// open popup. Visible = active, text not empty, alpha above 0, not slid out by a GUIAnimation, panel enabled.
	/// </summary>
	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		foreach (string label in VisibleLabels()) sb.Append(label).Append('\n');
		List<string> buttons = new List<string>(), sliders = new List<string>();
		// Objects inside a popup are skipped here and appear only in the popup line.
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (InPopUp(go) || !Usable(go)) continue;
			UISlider slider = go.GetComponent<UISlider>();
			// A slider wins over any button component on the same object. Its value prints with
			// two decimals in invariant culture, so 0.5 shows as "0.50".
			if (slider != null) sliders.Add(go.name + "=" + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
			else if (go.GetComponent<UIButtonMessage>() != null || go.GetComponent<ButtonCheckBox>() != null || go.GetComponent<ButtonCheckBoxTexture>() != null)
				buttons.Add(go.name);
		}
		if (buttons.Count > 0) sb.Append("buttons: ").Append(string.Join(", ", buttons)).Append('\n');
		if (sliders.Count > 0) sb.Append("sliders: ").Append(string.Join(", ", sliders)).Append('\n');
		string popup = PopUpText();
		if (popup != null) sb.Append(popup).Append('\n');
		return sb.ToString();
	}

	/// <summary>
	/// The visible labels outside popups, as "object: text" (line breaks shown as " / "); a check box's caption
	/// ends in [x] when it is on (its active sprite) and [ ] when it is off.
	/// </summary>
	public static List<string> VisibleLabels()
	{
		List<string> list = new List<string>();
		foreach (GameObject go in Engine.SceneObjects)
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label == null || InPopUp(go) || !Visible(label)) continue;
			ButtonCheckBox box = go.GetComponent<ButtonCheckBox>();
			string state = box == null ? "" : box.currentSprite == box.activeSprite ? " [x]" : " [ ]";
			list.Add(go.name + ": " + OneLine(label.text) + state);
		}
		return list;
	}

	/// <summary>The open popup as "popup: title | text [button: label]...", or null when none is showing.</summary>
	public static string PopUpText()
	{
		foreach (GameObject go in Engine.SceneObjects)
		{
			PopUp popup = go.GetComponent<PopUp>();
			// Only the first active popup with a shown title or text is reported, and it needs
			// both Title and Text wired.
			if (popup == null || !go.activeInHierarchy || popup.Title == null || popup.Text == null) continue;
			UILabel title = popup.Title.GetComponentInChildren<UILabel>(), text = popup.Text.GetComponentInChildren<UILabel>();
			bool hasTitle = title != null && Visible(title), hasText = text != null && Visible(text);
			if (!hasTitle && !hasText) continue;
			StringBuilder sb = new StringBuilder("popup: ");
			if (hasTitle) sb.Append(OneLine(title.text));
			if (hasTitle && hasText) sb.Append(" | ");
			if (hasText) sb.Append(OneLine(text.text));
			// Cancel is listed before Ok, each only when its caption is shown and its collider is
			// on.
			foreach (GameObject button in new GameObject[] { popup.Cancel, popup.Ok })
			{
				UILabel caption = button != null ? button.GetComponentInChildren<UILabel>() : null;
				if (caption != null && Visible(caption) && Usable(button)) sb.Append(" [").Append(button.name).Append(": ").Append(caption.text).Append(']');
			}
			return sb.ToString();
		}
		return null;
	}

	static bool Visible(UIWidget widget)
	{
		UILabel label = widget as UILabel;
		// A label with empty text never counts as visible, whatever its alpha; other widgets need
		// no text. An alpha at or below 0.001 counts as hidden.
		return widget.enabled && widget.alpha > 0.001f && (label == null || !string.IsNullOrEmpty(label.text)) && Shown(widget.gameObject);
	}

	// Can be tapped: shown, with its collider on.
	static bool Usable(GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		return collider != null && collider.enabled && Shown(go);
	}

	// Active, not slid out by a GUIAnimation on it or above it, and in an enabled panel.
	static bool Shown(GameObject go)
	{
		if (!go.activeInHierarchy) return false;
		// A GUIAnimation with Show false anywhere up the chain hides the object, even when the
		// object's own animation is showing.
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			GUIAnimation animation = t.GetComponent<GUIAnimation>();
			if (animation != null && !animation.Show) return false;
		}
		UIPanel panel = PanelOf(go.transform);
		// Only the nearest panel decides; an object under no panel counts as shown.
		return panel == null || panel.enabled;
	}

	static UIPanel PanelOf(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null) return panel;
		}
		return null;
	}

	static bool InPopUp(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.GetComponent<PopUp>() != null) return true;
		return false;
	}

	// ---------------------------------------------------------------- parsing

	/// <summary>Unity's key name for a KeyCode name ("Escape" -> "escape", "UpArrow" -> "up", "Alpha1" -> "1", "P" -> "p").</summary>
	public static string KeyName(string keyCode)
	{
		string k = keyCode.ToLowerInvariant();
		// "UpArrow" becomes "up" by dropping the five letters of "arrow".
		if (k.EndsWith("arrow")) return k.Substring(0, k.Length - 5);
		// Only "alpha" followed by exactly one character is shortened, so "Alpha1" becomes "1".
		if (k.StartsWith("alpha") && k.Length == 6) return k.Substring(5);
		if (k == "esc") return "escape";
		return k;
	}

	static bool Number(string s, out float value)
	{
		// Invariant culture means "0.5" parses on any locale and "0,5" never does.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static string OneLine(string text)
	{
		// "\r" is removed first, so a "\r\n" break becomes one " / " rather than two.
		return text.Replace("\r", "").Replace("\n", " / ");
	}
}
