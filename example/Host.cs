using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The device around the game: boots the scene, runs frames, turns commands into touches and keys,
/// and prints what the screen shows. The tests drive the game through the same calls.
/// </summary>
public static class Host
{
	/// <summary>How long a person takes between two taps.</summary>
	const float SETTLE_SECONDS = 0.5f;

	static bool sAutoPlay, sViewer;

	public static void Boot(bool iAutoPlay = false, bool iViewer = false)
	{
		sAutoPlay = iAutoPlay;
		sViewer = iViewer;
		SceneBuilder.Build(iAutoPlay, iViewer);
		PlayerLoop.Frame();
	}

	/// <summary>Quit the app and start it again (the save data stay in the PlayerPrefs file).</summary>
	public static void Restart()
	{
		PlayerPrefs.Save();
		Boot(sAutoPlay, sViewer);
	}

	public static void Wait(float iSeconds) { PlayerLoop.Run(iSeconds); }

	static string Path(Transform iTransform)
	{
		return iTransform.parent == null ? iTransform.name : Path(iTransform.parent) + "/" + iTransform.name;
	}

	/// <summary>Shown: the object and all its parents are active.</summary>
	public static bool IsShown(GameObject iObject)
	{
		for (Transform t = iObject.transform; t != null; t = t.parent) if (!t.gameObject.active) return false;
		return true;
	}

	/// <summary>The window an object belongs to (null for the HUD, dialogs and events).</summary>
	static Menu WindowOf(GameObject iObject)
	{
		for (Transform t = iObject.transform; t != null; t = t.parent)
		{
			Menu aMenu = t.GetComponent<Menu>();
			if (aMenu != null) return aMenu;
		}
		return null;
	}

	static bool IsOnScreen(GameObject iObject)
	{
		if (!IsShown(iObject)) return false;
		Menu aWindow = WindowOf(iObject);
		return aWindow == null || aWindow.IsOpen();
	}

	/// <summary>The buttons a person can tap now: a finger at their screen point touches them, not what lies on top.</summary>
	public static List<UIButton> Buttons()
	{
		return ShownButtons().Where(IsReached).ToList();
	}

	/// <summary>The buttons of the open windows, the HUD and the dialogs, reached or covered.</summary>
	static List<UIButton> ShownButtons()
	{
		return PlayerLoop.SceneObjects.Select(o => o.GetComponent<UIButton>())
			.Where(b => b != null && b.scriptWithMethodToInvoke != null && IsOnScreen(b.gameObject) && b.controlIsEnabled && !b.IsHidden() && IsInPlay(b.transform)
				&& (b.collider == null || b.collider.enabled))
			.ToList();
	}

	/// <summary>A button by its name, or by the end of its path when several share the name; an error when it is covered.</summary>
	static UIButton FindButton(string iName, out string oError)
	{
		List<UIButton> aShown = ShownButtons().Where(b => ("/" + Path(b.transform)).EndsWith("/" + iName)).ToList();
		List<UIButton> aFound = aShown.Where(IsReached).ToList();
		oError = aFound.Count == 1 ? null
			: aFound.Count > 1 ? "several buttons " + iName + ": " + string.Join(", ", aFound.Select(b => Path(b.transform)))
			: aShown.Count > 0 ? iName + " is covered by " + (Touched(aShown[0]) is Collider aTop ? Path(aTop.transform) : "nothing")
			: "no button " + iName + " on the screen";
		return aFound.Count == 1 ? aFound[0] : null;
	}

	/// <summary>What a finger at the button's screen point touches: EZ GUI's hit test, nearest collider first.</summary>
	static Collider Touched(UIButton iButton)
	{
		return UIManager.instance.Raycast(ScreenPoint(iButton.gameObject));
	}

	static bool IsReached(UIButton iButton)
	{
		return iButton.collider != null && Touched(iButton) == iButton.collider;
	}

	static Vector3 ScreenPoint(GameObject iObject)
	{
		Vector3 aPoint = SceneBuilder.UICamera.WorldToScreenPoint(iObject.transform.position);
		return new Vector3(aPoint.x, aPoint.y, 0.0f);
	}

	/// <summary>Taps a named button; returns an error text, or null.</summary>
	public static string Tap(string iName)
	{
		string aError = Press(iName);
		if (aError != null) return aError;
		Release();
		Wait(SETTLE_SECONDS);
		return null;
	}

	/// <summary>Presses on a named button, moves over a few frames to another shown object and lets go there.</summary>
	public static string Drag(string iFrom, string iTo)
	{
		GameObject aTo = PlayerLoop.SceneObjects.FirstOrDefault(o => ("/" + Path(o.transform)).EndsWith("/" + iTo) && IsOnScreen(o));
		if (aTo == null) return "nothing called " + iTo + " on the screen";
		string aError = Press(iFrom);
		if (aError != null) return aError;
		Vector3 aStart = Input.mousePosition, aEnd = ScreenPoint(aTo);
		for (int i = 1; i <= 10; i++)
		{
			Vector3 aPoint = Vector3.Lerp(aStart, aEnd, i / 10.0f);
			Move(aPoint.x, aPoint.y);
		}
		Release();
		Wait(SETTLE_SECONDS);
		return null;
	}

	/// <summary>Taps the screen at a point (screen pixels, origin bottom-left).</summary>
	public static void TapAt(float iX, float iY)
	{
		Press(iX, iY);
		Release();
		Wait(SETTLE_SECONDS);
	}

	/// <summary>Puts a finger down on a named button and keeps it there.</summary>
	public static string Press(string iName)
	{
		string aError;
		UIButton aButton = FindButton(iName, out aError);
		if (aButton == null) return aError;
		Vector3 aPoint = ScreenPoint(aButton.gameObject);
		Press(aPoint.x, aPoint.y);
		return null;
	}

	public static void Press(float iX, float iY) { Input.SetMouse(new Vector3(iX, iY, 0.0f), true); PlayerLoop.Frame(); }
	public static void Move(float iX, float iY) { Input.SetMouse(new Vector3(iX, iY, 0.0f), true); PlayerLoop.Frame(); }
	public static void Release() { Input.SetMouse(Input.mousePosition, false); PlayerLoop.Frame(); }

	/// <summary>The device's back key.</summary>
	public static void Back()
	{
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Frame();
		Wait(SETTLE_SECONDS);
	}

	/// <summary>The app goes to the background and comes back.</summary>
	public static void Suspend() { PlayerLoop.SendToAll("OnApplicationPause", true); }
	public static void Resume() { PlayerLoop.SendToAll("OnApplicationPause", false); PlayerLoop.Frame(); }

	/// <summary>Taps a label of the immediate-mode GUI (the viewer camera's buttons); returns an error text, or null.</summary>
	public static string TapLabel(string iLabel)
	{
		if (!GUI.Labels.Contains(iLabel)) return "no label " + iLabel + " on the screen";
		GUI.TappedLabel = iLabel;
		PlayerLoop.Frame();
		return null;
	}

	/// <summary>The open menus.</summary>
	public static List<Menu> OpenMenus()
	{
		return PlayerLoop.SceneObjects.Select(o => o.GetComponent<Menu>()).Where(m => m != null && m.IsOpen()).ToList();
	}

	/// <summary>The shown texts, by window ("" outside the windows), without EZ GUI's colour markup.</summary>
	public static List<(string window, string name, string text)> Texts()
	{
		List<SpriteText> aTexts = PlayerLoop.SceneObjects.Select(o => o.GetComponent<SpriteText>())
			.Where(t => t != null && IsOnScreen(t.gameObject) && !t.IsHidden() && !string.IsNullOrEmpty(t.Text) && IsInPlay(t.transform))
			.ToList();
		return aTexts.Select(t => (WindowOf(t.gameObject)?.name ?? "", Unique(t.transform, aTexts.Select(o => o.transform)), Regex.Replace(t.Text, @"RGBA\([^)]*\)", ""))).ToList();
	}

	/// <summary>The shortest end of the path that no other of the objects shares.</summary>
	static string Unique(Transform iTransform, IEnumerable<Transform> iAll)
	{
		string aLabel = iTransform.name;
		for (Transform t = iTransform.parent; t != null && iAll.Count(o => ("/" + Path(o)).EndsWith("/" + aLabel)) > 1; t = t.parent) aLabel = t.name + "/" + aLabel;
		return aLabel;
	}

	/// <summary>The battle HUD is covered by the menus outside a stage.</summary>
	static bool IsInPlay(Transform iTransform)
	{
		return GameManager.IsStage() || WindowOf(iTransform.gameObject) != null || !iTransform.IsChildOf("MainGroup");
	}

	static bool IsChildOf(this Transform iTransform, string iName)
	{
		for (Transform t = iTransform; t != null; t = t.parent) if (t.name == iName) return true;
		return false;
	}

	/// <summary>The shortest end of the button's path that no other button shares, and its state when not the normal one.</summary>
	static string Label(UIButton iButton, List<UIButton> iAll)
	{
		string aLabel = Unique(iButton.transform, iAll.Select(b => b.transform));
		return iButton.GetState() == 0 ? aLabel : aLabel + "(state " + iButton.GetState() + ")";
	}

	/// <summary>What the screen shows, as text.</summary>
	public static string Screen()
	{
		var aOut = new StringBuilder();
		aOut.AppendFormat(CultureInfo.InvariantCulture, "--- {0:0.00}s  menus: {1}\n", Time.time, string.Join(", ", OpenMenus().Select(m => m.name)));
		var aTexts = Texts();
		var aButtons = Buttons();
		foreach (string aWindow in aTexts.Select(t => t.window).Concat(aButtons.Select(b => WindowOf(b.gameObject)?.name ?? "")).Distinct().OrderBy(w => w))
		{
			aOut.AppendFormat("[{0}]\n", aWindow == "" ? "screen" : aWindow);
			foreach (var aText in aTexts.Where(t => t.window == aWindow)) aOut.AppendFormat("  {0}: {1}\n", aText.name, aText.text.Replace("\n", " / "));
			var aNames = aButtons.Where(b => (WindowOf(b.gameObject)?.name ?? "") == aWindow).Select(b => Label(b, aButtons)).ToList();
			if (aNames.Count > 0) aOut.AppendFormat("  buttons: {0}\n", string.Join(", ", aNames));
		}
		UIScrollList aHelp = PlayerLoop.SceneObjects.Select(o => o.GetComponent<UIScrollList>()).FirstOrDefault(l => l != null && IsOnScreen(l.gameObject));
		if (aHelp != null) aOut.AppendFormat("  list: {0}\n", string.Join(", ", Enumerable.Range(0, aHelp.Count).Select(i => aHelp.GetItem(i).name)));
		if (GUI.Labels.Count > 0) aOut.AppendFormat("  gui: {0}  camera at {1}\n", string.Join(", ", GUI.Labels.Distinct()), Camera.main.transform.position);
		aOut.AppendFormat("stage {0}  stones {1}  HP {2}/{3}  weapon {8}  sub weapons {9}  enemies {4}  {5}{6}BGM {7}\n",
			GameData.GetStage(), GameData.GetPoint(), Player.GetHP(), Player.GetMaxHP(), EnemyPool.GetCount(),
			GameManager.IsStage() ? "in battle  " : "", GameManager.IsPause() ? "paused  " : "", SoundPool.GetCurrentBGMID(),
			Player.GetWeaponID(), string.Join(" ", Enumerable.Range(0, 3).Select(Player.GetSubWeaponID)));
		return aOut.ToString();
	}
}
