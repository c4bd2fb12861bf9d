// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}

	/// <summary>A table of prefabs that the start fills; a missing path gives null, as in Unity.</summary>
	public static class Resources
	{
		static Dictionary<string, GameObject> sPrefabs = new Dictionary<string, GameObject>();

		/// <summary>Host: registers a prefab under a path and takes it out of the scene.</summary>
		public static GameObject Add(string iPath, GameObject iPrefab)
		{
			PlayerLoop.MarkAssetTree(iPrefab);
			if (iPath != null) sPrefabs[iPath] = iPrefab;
			return iPrefab;
		}
		internal static void Clear() { sPrefabs.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab;
			if (!sPrefabs.TryGetValue(path, out prefab)) return null;
			if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return prefab.GetComponent(systemTypeInstance);
			return systemTypeInstance.IsInstanceOfType(prefab) ? prefab : null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	/// <summary>Key/value store kept in a JSON file so that save data survive a restart.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> sValues;
		static string sPath = "PlayerPrefs.json";

		/// <summary>Host: the file that holds the values (read on first use).</summary>
		public static string FilePath
		{
			get { return sPath; }
			set { sPath = value; sValues = null; }
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (sValues == null)
				{
					sValues = File.Exists(sPath)
						? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(sPath))
						: new Dictionary<string, string>();
				}
				return sValues;
			}
		}

		static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

		public static int GetInt(string key, int defaultValue) { string v = Get(key); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue) { string v = Get(key); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void Save() { File.WriteAllText(sPath, JsonConvert.SerializeObject(Values, Formatting.Indented)); }
	}

	/// <summary>Overwrites an object's public fields from JSON (hands on to Newtonsoft.Json).</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerSettings sSettings = new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace };

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			JsonConvert.PopulateObject(json, objectToOverwrite, sSettings);
		}
	}
}
