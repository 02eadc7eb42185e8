/*
 * Shows one reusable pop-up window made of a title, a body text, a background and two optional
 * buttons, and fades it in and out with alpha tweens. Start finds the child widgets, adds the
 * tweens and message senders, then hides everything. Each setPopUp or setBlackPopUp overload
 * places the window, wipes it with hidePopUp, fills in texts, sizes and flags, and then calls
 * turnPopUp(true). The flags blackPopUp, titleBarVissible, buttonsVissible and timeControlled are
 * state that turnPopUp and FixedUpdate read later, so they must be set before turnPopUp runs. A
 * background touch, a timer running out or smoothHidePopUp fades the pop-up out.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chooses the title colour in switchPopUpColor: information is white, warning yellow, positive
/// green and negative red.
/// </summary>
public enum PopUpType
{
	information,
	warning,
	positive,
	negative
}

public class PopUp : MonoBehaviour
{
	/// <summary>
	/// Index of the next sample that test shows; it wraps from 8 back to 0.
	/// </summary>
	private int currentPopup;

	/// <summary>
	/// Size of the full title-and-text background, 430 by 320, which is also copied into the
	/// collider size.
	/// </summary>
	private static float WIDTH = 430.0f;
	private static float HEIGHT = 320.0f;

	/// <summary>
	/// Background height for the text-only variants, which keep WIDTH, giving 430 by 200.
	/// </summary>
	private static float TEXT_HEIGHT = 200.0f;

	/// <summary>
	/// Local Y offset of the body text when a title is also shown; the text-only variants centre
	/// the text at zero instead.
	/// </summary>
	private static float TEXT_POSITION_Y = -28.0f;

	/// <summary>
	/// Local Y offset of the title when body text is also shown; the title-only variants centre it
	/// at zero instead.
	/// </summary>
	private static float TITLE_POSITION_Y = 70.0f;
	
	/// <summary>
	/// Fade durations in seconds, applied to every tween that turnPopUp starts.
	/// </summary>
	private static float SHOW_TIME = 1.0f;
	private static float HIDE_TIME = 0.5f;
	
	/// <summary>
	/// When set, the background and button sprites fade to full opacity instead of half. turnPopUp
	/// reads it both when showing and when hiding, so the hide fade starts from the level the show
	/// fade reached.
	/// </summary>
	private bool blackPopUp;
	
	public GameObject Window;
	
	/// <summary>
	/// Carries the background sprite, the BoxCollider that takes touches and the message sender
	/// that calls popUpTouch.
	/// </summary>
	public GameObject Background;
	
	/// <summary>
	/// Holds both the title label and the title bar sprite, found by component type in Start.
	/// </summary>
	public GameObject Title;
	
	public GameObject Text;
	
	private Vector3 titlePosition;
	
	private PopUpType type;
	
	/// <summary>
	/// Decides whether turnPopUp fades the title bar or just sets its alpha to 0.
	/// </summary>
	private bool titleBarVissible;
	
	/// <summary>
	/// Decides whether turnPopUp fades the Ok and Cancel buttons and enables their colliders.
	/// </summary>
	private bool buttonsVissible;
	
	/// <summary>
	/// Each button needs children named "Background" and "Label". Start takes the sprite and tweens
	/// from them, and hidePopUp uses those references at once, so a missing child fails there.
	/// </summary>
	public GameObject Ok;

	public GameObject Cancel;
	
	/// <summary>
	/// Sender on Background that calls popUpTouch on this object. Its function name is cleared on
	/// every hide, so later touches do nothing until the next setPopUp restores it.
	/// </summary>
	private UIButtonMessage message;

	/// <summary>
	/// The button overloads point these senders at the caller's receivers and function names.
	/// </summary>
	private UIButtonMessage okMessage;

	private UIButtonMessage cancelMessage;
	
	private UILabel title;
	
	private UILabel text;
	
	private UISprite titleBar;
	
	private UISprite background;

	private UISprite cancelBackground;
	
	private UISprite okBackground;
	
	private BoxCollider boxCollider;

	private UILabel okLabel;

	private UILabel cancelLabel;
	
	/// <summary>
	/// Tweens for the title and text labels, which always fade together with the same duration and
	/// range.
	/// </summary>
	private List<TweenAlpha> alphaTweens;
	
	/// <summary>
	/// The title bar fades only to half opacity; the background fades to half or full depending on
	/// blackPopUp.
	/// </summary>
	private TweenAlpha titleBarAlphaTween;
	
	private TweenAlpha backgroundAlphaTween;

	private TweenAlpha okAlphaTween;
	
	private TweenAlpha okLabelAlphaTween;

	private TweenAlpha cancelAlphaTween;

	private TweenAlpha cancelLabelAlphaTween;

	/// <summary>
	/// While set, FixedUpdate counts time down and fades the pop-up out when it reaches zero.
	/// </summary>
	private bool timeControlled;

	//Life Cycle events
	
	private void Start()
	{
		// Every reference is assigned before the final hidePopUp call, which uses all of them, so
		// that call has to stay last.
		timeControlled = false;
		
		time = 0;
		
		alphaTweens = new List<TweenAlpha>();
		
		type = PopUpType.information;
		
		title = Title.GetComponentInChildren<UILabel>();
		
		titleBar = Title.GetComponentInChildren<UISprite>();
		
		text = Text.GetComponentInChildren<UILabel>();
		
		background = Background.GetComponentInChildren<UISprite>();
		
		titlePosition = Title.transform.position;
		
		boxCollider = Background.GetComponent<BoxCollider>();
		
		// The sender is added at runtime, so touches on the background reach popUpTouch on this
		// object.
		message = Background.AddComponent<UIButtonMessage>();

		message.target = this.gameObject;

		message.functionName = "popUpTouch";

		// Each faded widget gets its own tween here. Only the title and text tweens go into
		// alphaTweens, because they always fade as a pair.
		alphaTweens.Add(title.gameObject.AddComponent<TweenAlpha>());
		alphaTweens.Add(text.gameObject.AddComponent<TweenAlpha>());
		titleBarAlphaTween = titleBar.gameObject.AddComponent<TweenAlpha>();
		backgroundAlphaTween = background.gameObject.AddComponent<TweenAlpha>();

		// Button children are matched by exact name, and any other child is ignored.
		foreach(Transform child in Ok.transform)
		{
			if(child.name == "Background")
			{
				okAlphaTween = child.gameObject.AddComponent<TweenAlpha>();
				okBackground = child.GetComponent<UISprite>();
			}
			else if(child.name == "Label")
			{
				okLabelAlphaTween = child.gameObject.AddComponent<TweenAlpha>();
			}
		}

		foreach(Transform child in Cancel.transform)
		{
			if(child.name == "Background")
			{
				cancelAlphaTween = child.gameObject.AddComponent<TweenAlpha>();
				cancelBackground = child.GetComponent<UISprite>();
			}
			else if(child.name == "Label")
			{
				cancelLabelAlphaTween = child.gameObject.AddComponent<TweenAlpha>();
			}
		}

		// The background tween reports to this object, but turnPopUp clears callWhenFinished when
		// showing, so the end of the fade calls nothing.
		backgroundAlphaTween.eventReceiver = this.gameObject;

		buttonsVissible = false;

		okMessage = Ok.AddComponent<UIButtonMessage>();
		cancelMessage = Cancel.AddComponent<UIButtonMessage>();

		okLabel = Ok.GetComponentInChildren<UILabel>();
		cancelLabel = Cancel.GetComponentInChildren<UILabel>();

		// Only the window transform is kept; each overload moves it by local position. The
		// position starts at centre.
		windowPosition = Window.transform;

		popUpPosition = PopUpPosition.center;

		// Leaves the pop-up invisible, with no text and no active collider, until an overload
		// shows it.
		hidePopUp();

		blackPopUp = false;
	}
	
	private void FixedUpdate()
	{
		// Counts down in fixed steps. For example, with time 5 and a fixed step of 0.02 s, about
		// 250 steps pass before the fade-out. A time already at or below zero fades out on the
		// first step.
		if(timeControlled)
		{
			time -= Time.fixedDeltaTime;
			
			if(time <= 0)
			{
				timeControlled = false;
				
				time = 0;
				
				turnPopUp(false);
			}
		}
	}
	
	//Event Listeners
	
	public void popUpTouch()
	{
		// Called by the background sender. It fades the pop-up out rather than blanking it at
		// once.
		turnPopUp(false);
	}
	
	//Public Methods
	
	public void hidePopUp()
	{
		// Blanks the pop-up instantly. It turns off all three colliders, stops the timer, resets
		// every tween with both ends at 0 so a later replay stays invisible, sets the alphas to
		// zero and clears all four labels. Every overload calls this first, so nothing from the
		// previous pop-up carries over.
		buttonsVissible = false;

		Ok.collider.enabled = false;
		Cancel.collider.enabled = false;
		Background.collider.enabled = false;

		timeControlled = false;
		
		time = 0;

		okAlphaTween.Reset();
		okAlphaTween.from = 0;
		okAlphaTween.to = 0;

		cancelAlphaTween.Reset();
		cancelAlphaTween.from = 0;
		cancelAlphaTween.to = 0;

		cancelLabelAlphaTween.Reset();
		cancelLabelAlphaTween.from = 0;
		cancelLabelAlphaTween.to = 0;

		okLabelAlphaTween.Reset();
		okLabelAlphaTween.from = 0;
		okLabelAlphaTween.to = 0;

		cancelLabel.alpha = 0;
		okLabel.alpha = 0;

		// i holds the count and j walks the list.
		for(int i = alphaTweens.Count, j = 0; j < i; j++)
		{
			alphaTweens[j].Reset();
			alphaTweens[j].from = 0;
			alphaTweens[j].to = 0;
		}
		
		backgroundAlphaTween.Reset();
		backgroundAlphaTween.from = 0;
		backgroundAlphaTween.to = 0;
		
		background.alpha = 0;
		
		titleBarAlphaTween.Reset();
		titleBarAlphaTween.from = 0;
		titleBarAlphaTween.to = 0;
		
		titleBar.alpha = 0;

		okBackground.alpha = 0;
		
		cancelBackground.alpha = 0;
		
		okLabel.text = string.Empty;
		
		cancelLabel.text = string.Empty;
		
		title.text = string.Empty;
		
		text.text = string.Empty;
	}
	
	public void smoothHidePopUp()
	{
		// Fades out over HIDE_TIME, unlike hidePopUp, and leaves the texts in place.
		turnPopUp(false);
	}
	
	/// <summary>
	/// Read only when an overload runs, so setPopUpPosition affects the next pop-up shown, not the
	/// one on screen.
	/// </summary>
	private PopUpPosition popUpPosition;
	
	private Transform windowPosition;
	
	public void setPopUpPosition(PopUpPosition position)
	{
		popUpPosition = position;
	}
	
	public void setPopUp(string title, string text, PopUpType type) //title, text, type
	{
		// A title-and-text pop-up that stays until the background is touched. Top and bottom sit
		// 225 units from centre. A position the switch does not match leaves the window where it
		// was.
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 225, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -225, 0);
			break;
		}

		// Runs after the move and before the fill, because hidePopUp clears the labels.
		hidePopUp();

		blackPopUp = false;
	
		message.functionName = "popUpTouch";

		timeControlled = false;
		
		buttonsVissible = false;
		
		this.title.text = title;
		
		this.text.text = text;
		
		this.type = type;
		
		titleBarVissible = true;
		
		titleBar.alpha = 1;
		
		Title.transform.localPosition = new Vector3(0, TITLE_POSITION_Y, 0);
		
		Text.transform.localPosition = new Vector3(0, TEXT_POSITION_Y, 0);
		
		background.transform.localScale = new Vector3(WIDTH, HEIGHT, 0);
		
		// The collider takes the sprite scale, here 430 by 320, so a touch anywhere on the
		// background counts.
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}

	public void setPopUp(string title, string text, PopUpType type, GameObject cancelReciever, GameObject okReciever, string cancelFunction, string okFunction, string cancelLabel, string okLabel) //title, text, type
	{
		// Adds Ok and Cancel buttons whose presses call okFunction on okReciever and
		// cancelFunction on cancelReciever. The bottom offset here is -180 instead of -225.
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 225, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -180, 0);
			break;
		}
		
		hidePopUp();
		
		blackPopUp = false;
		
		message.functionName = "popUpTouch";
		
		timeControlled = false;
		
		// Makes turnPopUp fade the buttons in and enable their colliders.
		buttonsVissible = true;

		okMessage.target = okReciever;

		cancelMessage.target = cancelReciever;

		okMessage.functionName = okFunction;

		cancelMessage.functionName = cancelFunction;

		this.okLabel.text = okLabel;

		this.cancelLabel.text = cancelLabel;
		
		this.title.text = title;
		
		this.text.text = text;
		
		this.type = type;
		
		titleBarVissible = true;
		
		titleBar.alpha = 1;
		
		Title.transform.localPosition = new Vector3(0, TITLE_POSITION_Y, 0);
		
		Text.transform.localPosition = new Vector3(0, TEXT_POSITION_Y, 0);
		
		background.transform.localScale = new Vector3(WIDTH, HEIGHT, 0);
		
		// The background collider stays off, so only the buttons respond. The pop-up stays up
		// until a receiver hides it, as testOk and testCancel do.
		boxCollider.enabled = false;
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}
	
	public void setPopUp(string title, string text, PopUpType type, float time, bool disableCollider) //title, text, type, for Time
	{
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 225, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -225, 0);
			break;
		}

		hidePopUp();

		blackPopUp = false;
		
		message.functionName = "popUpTouch";
		
		buttonsVissible = false;
		
		// A zero time means no timer. The pop-up then waits for a touch, or, if disableCollider is
		// true, for smoothHidePopUp or another overload.
		if(time == 0)
		{
			timeControlled = false;
		}
		else
		{
			timeControlled = true;
		}	
		
		this.time = time;
				
		this.title.text = title;
		
		this.text.text = text;
		
		this.type = type;
		
		titleBarVissible = true;
		
		titleBar.alpha = 1;
		
		Title.transform.localPosition = new Vector3(0, TITLE_POSITION_Y, 0);
		
		Text.transform.localPosition = new Vector3(0, TEXT_POSITION_Y, 0);
		
		background.transform.localScale = new Vector3(WIDTH, HEIGHT, 0);
		
		// When true, background touches are ignored, so only the timer or a call can remove the
		// pop-up.
		if(disableCollider)
		{
			boxCollider.enabled = false;
		}
		else
		{
			boxCollider.enabled = true;
		}
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}

	public void setPopUp(string title, PopUpType type) //title, type DEFAULT TYPE
	{
		// A title-only badge with no body text and no title bar. The title is centred in a 300 by
		// 100 background, and top and bottom sit 275 units from centre.
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 275, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -275, 0);
			break;
		}

		hidePopUp();

		blackPopUp = false;
		
		message.functionName = "popUpTouch";
		
		this.title.text = title;
		
		this.text.text = string.Empty;
		
		this.type = type;
		
		timeControlled = false;
		
		buttonsVissible = false;
		
		// With titleBarVissible cleared and its tween zeroed, turnPopUp sets the bar alpha to 0
		// instead of fading it.
		titleBarVissible = false;
		
		titleBarAlphaTween.from = 0;

		titleBarAlphaTween.to = 0;

		Title.transform.localPosition = Vector3.zero;
		
		background.transform.localScale = new Vector3(300, 100.0f, 0);
		
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}
	
	public void setPopUp(string title, PopUpType type, float time) //title, type, for Time + default type
	{
		// Like the title-only overload, but always timed. A time of 0 or less still counts as
		// timed, so FixedUpdate fades it out on its first step.
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 275, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -275, 0);
			break;
		}

		hidePopUp();

		blackPopUp = false;
		
		message.functionName = "popUpTouch";
		
		this.title.text = title;
		
		this.text.text = string.Empty;
		
		this.type = type;
		
		this.time = time;
		
		timeControlled = true;
		
		buttonsVissible = false;
		
		titleBarVissible = false;
		
		titleBarAlphaTween.from = 0;
		
		titleBarAlphaTween.to = 0;
		
		Title.transform.localPosition = Vector3.zero;
		
		background.transform.localScale = new Vector3(300, 100.0f, 0);
		
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}
	
	public void setPopUp(string text)	//text
	{
		// Body text only, centred in a 430 by 200 background, with top and bottom 250 units from
		// centre. The title label is emptied, so switchPopUpColor is not called and the title
		// colour stays as it was.
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 250, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -250, 0);
			break;
		}

		hidePopUp();

		blackPopUp = false;
		
		message.functionName = "popUpTouch";
		
		title.text = string.Empty;
		
		this.text.text = text;
		
		// No parameter is named type here, so this resets the field to information.
		type = PopUpType.information;
		
		timeControlled = false;
		
		buttonsVissible = false;
		
		titleBarVissible = false;
		
		titleBarAlphaTween.from = 0;
		
		titleBarAlphaTween.to = 0;
		
		Text.transform.localPosition = Vector3.zero;
		
		background.transform.localScale = new Vector3(WIDTH, TEXT_HEIGHT, 0);
		
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		turnPopUp(true);
	}
	
	public void setPopUp(string text, float time) //text, TIME
	{
		// Same as the text-only overload but always timed. As with the timed badge, a zero time
		// fades out on the first fixed step.
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 250, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -250, 0);
			break;
		}

		hidePopUp();

		blackPopUp = false;
		
		message.functionName = "popUpTouch";
		
		title.text = string.Empty;
		
		this.text.text = text;
		
		type = PopUpType.information;
		
		timeControlled = true;
		
		this.time = time;
		
		buttonsVissible = false;
		
		titleBarVissible = false;
		
		titleBarAlphaTween.from = 0;
		
		titleBarAlphaTween.to = 0;
		
		Text.transform.localPosition = Vector3.zero;

		background.transform.localScale = new Vector3(WIDTH, TEXT_HEIGHT, 0);
		
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		turnPopUp(true);
	}
	//BLACK
	public void setBlackPopUp(string title, string text, PopUpType type) //title, text, type
	{
		// Each setBlackPopUp overload repeats the matching setPopUp overload step for step. The
		// only difference is that it sets blackPopUp, which makes turnPopUp fade the background
		// and button sprites to full opacity instead of half.
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 225, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -225, 0);
			break;
		}

		hidePopUp();

		// Set after hidePopUp and before turnPopUp, which reads it for the show fade and again for
		// the later hide fade.
		blackPopUp = true;
		
		message.functionName = "popUpTouch";
		
		timeControlled = false;
		
		buttonsVissible = false;
		
		this.title.text = title;
		
		this.text.text = text;
		
		this.type = type;
		
		titleBarVissible = true;
		
		titleBar.alpha = 1;
		
		Title.transform.localPosition = new Vector3(0, TITLE_POSITION_Y, 0);
		
		Text.transform.localPosition = new Vector3(0, TEXT_POSITION_Y, 0);
		
		background.transform.localScale = new Vector3(WIDTH, HEIGHT, 0);
		
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}

	public void setBlackPopUp(string title, string text, PopUpType type, GameObject cancelReciever, GameObject okReciever, string cancelFunction, string okFunction, string cancelLabel, string okLabel) //title, text, type
	{
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 225, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -180, 0);
			break;
		}
		
		hidePopUp();
		
		blackPopUp = true;
		
		message.functionName = "popUpTouch";
		
		timeControlled = false;
		
		buttonsVissible = true;

		okMessage.target = okReciever;
		
		cancelMessage.target = cancelReciever;
		
		okMessage.functionName = okFunction;
		
		cancelMessage.functionName = cancelFunction;
		
		this.okLabel.text = okLabel;
		
		this.cancelLabel.text = cancelLabel;
		
		this.title.text = title;
		
		this.text.text = text;
		
		this.type = type;
		
		titleBarVissible = true;
		
		titleBar.alpha = 1;
		
		Title.transform.localPosition = new Vector3(0, TITLE_POSITION_Y, 0);
		
		Text.transform.localPosition = new Vector3(0, TEXT_POSITION_Y, 0);
		
		background.transform.localScale = new Vector3(WIDTH, HEIGHT, 0);
		
		// As in the normal button overload, only the buttons take input.
		boxCollider.enabled = false;
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}
	
	public void setBlackPopUp(string title, string text, PopUpType type, float time, bool disableCollider) //title, text, type, for Time
	{
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 225, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -225, 0);
			break;
		}

		hidePopUp();

		blackPopUp = true;
		
		message.functionName = "popUpTouch";
		
		buttonsVissible = false;
		
		// Zero disables the timer; any other value, even a negative one, fades out on the next
		// fixed step that reaches zero or below.
		if(time == 0)
		{
			timeControlled = false;
		}
		else
		{
			timeControlled = true;
		}	
		
		this.time = time;
		
		this.title.text = title;
		
		this.text.text = text;
		
		this.type = type;
		
		titleBarVissible = true;
		
		titleBar.alpha = 1;
		
		Title.transform.localPosition = new Vector3(0, TITLE_POSITION_Y, 0);
		
		Text.transform.localPosition = new Vector3(0, TEXT_POSITION_Y, 0);
		
		background.transform.localScale = new Vector3(WIDTH, HEIGHT, 0);
		
		if(disableCollider)
		{
			boxCollider.enabled = false;
		}
		else
		{
			boxCollider.enabled = true;
		}
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}
	
	public void setBlackPopUp(string title, PopUpType type) //title, type DEFAULT TYPE
	{
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 275, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -275, 0);
			break;
		}

		hidePopUp();

		blackPopUp = true;
		
		message.functionName = "popUpTouch";
		
		this.title.text = title;
		
		this.text.text = string.Empty;
		
		this.type = type;
		
		timeControlled = false;
		
		buttonsVissible = false;
		
		titleBarVissible = false;
		
		titleBarAlphaTween.from = 0;
		
		titleBarAlphaTween.to = 0;
		
		Title.transform.localPosition = Vector3.zero;
		
		background.transform.localScale = new Vector3(300, 100.0f, 0);
		
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}
	
	public void setBlackPopUp(string title, PopUpType type, float time) //title, type, for Time + default type
	{
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 275, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -275, 0);
			break;
		}

		hidePopUp();

		blackPopUp = true;
		
		message.functionName = "popUpTouch";
		
		this.title.text = title;
		
		this.text.text = string.Empty;
		
		this.type = type;
		
		this.time = time;
		
		// Always timed, whatever the value of time.
		timeControlled = true;
		
		buttonsVissible = false;
		
		titleBarVissible = false;
		
		titleBarAlphaTween.from = 0;
		
		titleBarAlphaTween.to = 0;
		
		Title.transform.localPosition = Vector3.zero;
		
		background.transform.localScale = new Vector3(300, 100.0f, 0);
		
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		switchPopUpColor(type);
		
		turnPopUp(true);
	}
	
	public void setBlackPopUp(string text)	//text
	{
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 250, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -250, 0);
			break;
		}

		hidePopUp();

		blackPopUp = true;
		
		message.functionName = "popUpTouch";
		
		title.text = string.Empty;
		
		this.text.text = text;
		
		type = PopUpType.information;
		
		timeControlled = false;
		
		buttonsVissible = false;
		
		titleBarVissible = false;
		
		titleBarAlphaTween.from = 0;
		
		titleBarAlphaTween.to = 0;
		
		Text.transform.localPosition = Vector3.zero;
		
		background.transform.localScale = new Vector3(WIDTH, TEXT_HEIGHT, 0);
		
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		turnPopUp(true);
	}
	
	public void setBlackPopUp(string text, float time) //text, TIME
	{
		switch(popUpPosition)
		{
		case PopUpPosition.top:
			windowPosition.localPosition = new Vector3(0, 250, 0);
			break;
			
		case PopUpPosition.center:
			windowPosition.localPosition = new Vector3(0, 0, 0);
			break;
			
		case PopUpPosition.bottom:
			windowPosition.localPosition = new Vector3(0, -250, 0);
			break;
		}

		hidePopUp();

		blackPopUp = true;
		
		message.functionName = "popUpTouch";
		
		title.text = string.Empty;
		
		this.text.text = text;
		
		type = PopUpType.information;
		
		timeControlled = true;
		
		this.time = time;
		
		buttonsVissible = false;
		
		titleBarVissible = false;
		
		titleBarAlphaTween.from = 0;
		
		titleBarAlphaTween.to = 0;
		
		Text.transform.localPosition = Vector3.zero;
		
		background.transform.localScale = new Vector3(WIDTH, TEXT_HEIGHT, 0);
		
		boxCollider.enabled = true;
		
		boxCollider.size = background.transform.localScale;
		
		turnPopUp(true);
	}
	
	//Private Methods
	
	private void switchPopUpColor(PopUpType type)
	{
		// Only the title label is coloured; the body text keeps its own colour.
		switch(type)
		{
		case PopUpType.information:
			title.color = Color.white;
			break;
			
		case PopUpType.negative:
			title.color = Color.red;
			break;
			
		case PopUpType.positive:
			title.color = Color.green;
			break;
			
		case PopUpType.warning:
			title.color = Color.yellow;
			break;
		}
	}
	
	/// <summary>
	/// Seconds left before a timed pop-up fades. It matters only while timeControlled is set, and
	/// every hide sets it back to zero.
	/// </summary>
	private float time;
	
	public void turnPopUp(bool on)
	{
		// Fades the title and text labels in from 0 to 1 over SHOW_TIME, or out from 1 to 0 over
		// HIDE_TIME. Each tween is reset first, so an interrupted fade restarts from its fixed
		// start value. Hiding also stops the timer, so FixedUpdate cannot fire again.
		for(int i = alphaTweens.Count, j = 0; j < i; j++)
		{
			alphaTweens[j].Reset();
			
			if(on)
			{
				alphaTweens[j].duration = SHOW_TIME;
				alphaTweens[j].from = 0;
				alphaTweens[j].to = 1;
				// Showing also plays the ButtonShakeScale clip on Text, Background and Title, so
				// each needs an Animation component holding that clip.
				Text.animation.Play("ButtonShakeScale");
				Background.animation.Play("ButtonShakeScale");
				Title.animation.Play("ButtonShakeScale");
			}
			else
			{
				alphaTweens[j].duration = HIDE_TIME;
				alphaTweens[j].from = 1;
				alphaTweens[j].to = 0;
				time = 0;
				timeControlled = false;
			}
			
			alphaTweens[j].Play(true);
		}
		
		// The background range depends on blackPopUp. A black pop-up shows from 0 to 1 and hides
		// from 1 to 0, while a normal one shows from 0 to 0.5 and hides from 0.5 to 0.
		backgroundAlphaTween.Reset();
		
		if(on)
		{
			backgroundAlphaTween.callWhenFinished = string.Empty;
			
			backgroundAlphaTween.duration = SHOW_TIME;
			
			backgroundAlphaTween.from = 0;
				
			if(blackPopUp)
			{
				backgroundAlphaTween.to = 1;
			}
			else
			{
				backgroundAlphaTween.to = 0.5f;
			}
		}
		else
		{
			backgroundAlphaTween.duration = HIDE_TIME;
			
			if(blackPopUp)
			{
				backgroundAlphaTween.from = 1;
			}
			else
			{
				backgroundAlphaTween.from = 0.5f;
			}
			
			backgroundAlphaTween.to = 0;
		}
		
		backgroundAlphaTween.Play(true);
		
		// When the title bar is hidden, its alpha is set to 0 directly; the overload has already
		// zeroed its tween.
		if(titleBarVissible)
		{
			titleBarAlphaTween.Reset();
			
			if(on)
			{
				titleBarAlphaTween.duration = SHOW_TIME;
				
				titleBarAlphaTween.from = 0;
				
				titleBarAlphaTween.to = 0.5f;
			}
			else
			{
				titleBarAlphaTween.duration = HIDE_TIME;
				
				titleBarAlphaTween.from = 0.5f;
				
				titleBarAlphaTween.to = 0;
			}
			
			titleBarAlphaTween.Play(true);
		}
		else
		{
			titleBar.alpha = 0;
		}

		// Button sprites follow the same black-or-half rule as the background, while their labels
		// always go to full opacity. The colliders are enabled here even when hiding, and the
		// final block turns them off again.
		if(buttonsVissible)
		{
			okAlphaTween.Reset();
			cancelAlphaTween.Reset();
			okLabelAlphaTween.Reset();
			cancelLabelAlphaTween.Reset();

			Ok.collider.enabled = true;
			Cancel.collider.enabled = true;

			if(on)
			{
				okAlphaTween.duration = SHOW_TIME;
				okAlphaTween.from = 0;
				if(blackPopUp)
				{
					okAlphaTween.to = 1;
				}
				else
				{
					okAlphaTween.to = 0.5f;
				}

				cancelAlphaTween.duration = SHOW_TIME;
				cancelAlphaTween.from = 0;
				if(blackPopUp)
				{
					cancelAlphaTween.to = 1;
				}
				else
				{
					cancelAlphaTween.to = 0.5f;
				}

				okLabelAlphaTween.duration = SHOW_TIME;
				okLabelAlphaTween.from = 0;
				okLabelAlphaTween.to = 1;

				cancelLabelAlphaTween.duration = SHOW_TIME;
				cancelLabelAlphaTween.from = 0;
				cancelLabelAlphaTween.to = 1;

			}
			else
			{
				okAlphaTween.duration = HIDE_TIME;
				if(blackPopUp)
				{
					okAlphaTween.from = 1;
				}
				else
				{
					okAlphaTween.from = 0.5f;
				}
				okAlphaTween.to = 0;

				cancelAlphaTween.duration = HIDE_TIME;
				if(blackPopUp)
				{
					cancelAlphaTween.from = 1;
				}
				else
				{
					cancelAlphaTween.from = 0.5f;
				}
				cancelAlphaTween.to = 0;

				okLabelAlphaTween.duration = HIDE_TIME;
				okLabelAlphaTween.from = 1;
				okLabelAlphaTween.to = 0;
				
				cancelLabelAlphaTween.duration = HIDE_TIME;
				cancelLabelAlphaTween.from = 1;
				cancelLabelAlphaTween.to = 0;
			}

			okAlphaTween.Play(true);
			cancelAlphaTween.Play(true);
			okLabelAlphaTween.Play(true);
			cancelLabelAlphaTween.Play(true);
		}
		else
		{
			// Without buttons, the colliders are off and all four button tweens get a 0 to 0
			// range, so any later play keeps them invisible.
			Ok.collider.enabled = false;
			Cancel.collider.enabled = false;

			okAlphaTween.from = 0;
			okAlphaTween.to = 0;

			cancelAlphaTween.from = 0;
			cancelAlphaTween.to = 0;


			cancelLabelAlphaTween.from = 0;
			cancelLabelAlphaTween.to = 0;

			okLabelAlphaTween.from = 0;
			okLabelAlphaTween.to = 0;

			cancelLabel.alpha = 0;
			okLabel.alpha = 0;
		}

		// After any hide, background touches call nothing and the buttons lose input. A new pop-up
		// must go through an overload to become interactive again.
		if(!on)
		{
			message.functionName = string.Empty;
			
			buttonsVissible = false;
			
			Ok.collider.enabled = false;

			Cancel.collider.enabled = false;

			Background.collider.enabled = false;
		}
	}

	// TEST

	public void test()
	{	
		// Shows one of eight sample pop-ups per call: text only, title only, title with text, the
		// four combinations of timer and collider, and the two-button overload, which routes both
		// buttons back to testOk and testCancel on this object.
		switch(currentPopup)
		{
		case 0:
			setPopUp("tylko text");
			break;
		case 1:
			setPopUp("tytul i typ", PopUpType.information);
			break;
		case 2:
			setPopUp("tytul", "text i typ", PopUpType.positive);
			break;
		case 3:
			setPopUp("tytul", "text, typ, czas nie zerowy, i wlaczony collider", PopUpType.negative, 5f, false);
			break;
		case 4:
			setPopUp("tytul", "text, typ, czas zerowy, i wlaczony collider", PopUpType.negative, 0f, false);
			break;
		case 5:
			setPopUp("tytul", "text, typ, czas nie zerowy, i wylaczony collider", PopUpType.warning, 5f, true);
			break;
		case 6:
			setPopUp("tytul", "text, typ, czas zerowy, i wylaczony collider", PopUpType.warning, 0f, true);
			break;
		case 7:
			setPopUp("tytul", "text, typ, czas zerowy, wylaczony collider, dodatkowe przyciski ktore maja swoje eventRecievery i wywoluja funkcje przekazane w argumencie", PopUpType.warning, this.gameObject, this.gameObject, "testCancel", "testOk", "Nein", "Ja, klar!");
			break;
		}
		// Wraps after the last sample, so the ninth call shows the first one again.
		currentPopup++;	
		if(currentPopup >= 8)
		{
			currentPopup = 0;
		}
	}

	/// <summary>
	/// Button handlers for the two-button sample. A button press does not hide the pop-up by
	/// itself, so these fade it out.
	/// </summary>
	public void testCancel()
	{
		turnPopUp(false);
		buttonsVissible = false;
	}

	public void testOk()
	{
		turnPopUp(false);
		buttonsVissible = false;
	}
}
