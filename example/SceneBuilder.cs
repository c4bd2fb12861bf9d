using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Unity's part: builds the scene the scripts expect (what the editor scene and prefabs held), with blank art,
/// and loads the inspector values from src/Data/*.json.
/// </summary>
public static partial class SceneBuilder
{
	/// <summary>Where the data files are (copied next to the program by the build).</summary>
	static readonly string DataDirectory = Path.Combine(AppContext.BaseDirectory, "Data");

	/// <summary>UI space: the UI camera shows 1 unit per pixel, (0,0) at the centre of the screen.</summary>
	public static Camera UICamera { get; private set; }

	/// <summary>
	/// Read once, when the type is first used.
	/// </summary>
	static readonly int UI = Game.LayerNumber(Game.Layer.UI);
	static readonly string[] MenuClips = {
		"Menu_Open_Side", "Menu_Close_Side", "Menu_Open_Reverse_Side", "Menu_Close_Reverse_Side",
		"Menu_Open", "Menu_Close", "Menu_Open_Reverse", "Menu_Close_Reverse" };

	/// <summary>Builds and awakes the whole scene; the first frame has not run yet.</summary>
	public static void Build(bool iAutoPlay = false, bool iViewer = false)
	{
		// Order matters. BuildGUI reads sDigits, which BuildPrefabs sets. BuildAutoPlay reads
		// sStartButton, sNextButton and sRetryButton, which BuildGUI sets.
		Statics.Restore();
		PlayerLoop.Reset();
		SetupPhysics();
		PlayerLoop.BeginLoad();
		BuildPrefabs();
		BuildData();
		BuildGUI();
		BuildWorld(iViewer);
		if (iAutoPlay) BuildAutoPlay();
		PlayerLoop.EndLoad();
	}

	//------------------------------------------------------------------
	// helpers

	static JToken Data(string iFile)
	{
		// Throws if the file is missing or is not valid JSON.
		return JToken.Parse(File.ReadAllText(Path.Combine(DataDirectory, iFile)));
	}

	static void Load(object iTarget, JToken iValues)
	{
		// A null value leaves the target's defaults. Only fields present in the JSON are
		// overwritten.
		if (iValues != null) JsonUtility.FromJsonOverwrite(iValues.ToString(), iTarget);
	}

	static GameObject Obj(string iName, Transform iParent = null, float iX = 0.0f, float iY = 0.0f, float iZ = 0.0f)
	{
		GameObject aObject = new GameObject(iName);
		if (iParent != null)
		{
			aObject.transform.parent = iParent;
			// The layer is copied only at creation. A parent whose layer changes later does not
			// pass the change to children it already has.
			aObject.layer = iParent.gameObject.layer;
		}
		// Set after parenting, so the position is relative to the parent.
		aObject.transform.localPosition = new Vector3(iX, iY, iZ);
		aObject.transform.localRotation = Quaternion.identity;
		aObject.transform.localScale = Vector3.one;
		return aObject;
	}

	static GameObject Obj(string iName, GameObject iParent, float iX = 0.0f, float iY = 0.0f, float iZ = 0.0f)
	{
		return Obj(iName, iParent.transform, iX, iY, iZ);
	}

	/// <summary>
	/// Takes name and length pairs. An odd count throws at the missing length. An existing
	/// Animation is reused, so the clips add to the ones it has.
	/// </summary>
	static Animation Clips(GameObject iObject, params object[] iNamesAndLengths)
	{
		Animation aAnimation = iObject.GetComponent<Animation>();
		if (aAnimation == null)
		{
			aAnimation = iObject.AddComponent<Animation>();
			aAnimation.playAutomatically = false;
		}
		for (int i = 0; i < iNamesAndLengths.Length; i += 2)
		{
			// Convert.ToSingle accepts both int and double lengths.
			aAnimation.AddClip(Clip(Convert.ToSingle(iNamesAndLengths[i + 1])), (string)iNamesAndLengths[i]);
		}
		return aAnimation;
	}

	/// <summary>A blank clip of that length: a flat curve on the scale gives Unity its length and moves nothing.</summary>
	static AnimationClip Clip(float iLength)
	{
		AnimationClip aClip = new AnimationClip();
		aClip.SetCurve("", typeof(Transform), "localScale.x", AnimationCurve.Linear(0.0f, 1.0f, iLength, 1.0f));
		return aClip;
	}

	static SpriteText Text(GameObject iParent, string iName, float iX = 0.0f, float iY = 0.0f, string iText = "")
	{
		SpriteText aText = Obj(iName, iParent, iX, iY).AddComponent<SpriteText>();
		aText.Text = iText;
		return aText;
	}

	/// <summary>An EZGUI button on the UI layer: 80x40 pixels unless told.</summary>
	static GameObject Button(GameObject iParent, string iName, float iX, float iY, float iWidth = 80.0f, float iHeight = 40.0f)
	{
		GameObject aButton = Obj(iName, iParent, iX, iY);
		aButton.layer = UI;
		// In UI space the size is in pixels. Depth 1 gives the box a thickness for the ray.
		aButton.AddComponent<BoxCollider>().size = new Vector3(iWidth, iHeight, 1.0f);
		aButton.AddComponent<EZGUI_Button>();
		return aButton;
	}

	/// <summary>A prefab: taken out of the scene, loadable under the path when one is given.</summary>
	static GameObject Prefab(string iPath, GameObject iObject)
	{
		return Resources.Add(iPath, iObject);
	}

	/// <summary>
	/// Inside SceneBuilder the name Array means this method. Use System.Array for the type.
	/// </summary>
	static T[] Array<T>(int iCount, Func<int, T> iMake)
	{
		return Enumerable.Range(0, iCount).Select(iMake).ToArray();
	}

	//------------------------------------------------------------------
	// physics

	static void SetupPhysics()
	{
		// First every pair of the 32 layers is turned off. Then only bullet–enemy and attack–enemy
		// are turned back on, so enemies never collide with each other.
		for (int a = 0; a < 32; a++)
		{
			for (int b = 0; b < 32; b++) Physics.IgnoreLayerCollision(a, b, true);
		}
		int aEnemy = Game.LayerNumber(Game.Layer.ENEMY);
		Physics.IgnoreLayerCollision(Game.LayerNumber(Game.Layer.BULLET), aEnemy, false);
		Physics.IgnoreLayerCollision(Game.LayerNumber(Game.Layer.ATTACK), aEnemy, false);
	}
}
