// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
// Rendering, sound, particles and the device are plain holders: art is blank and nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	/// <summary>Blank art: any name finds a shader of that name.</summary>
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		/// <summary>
		/// The shader argument is ignored, unlike Unity, where it becomes the material's shader.
		/// </summary>
		public Material(Shader shader) { }
		public Color color = Color.white;
		public Texture mainTexture;
		public void SetColor(string propertyName, Color value) { color = value; }
	}

	/// <summary>Only its kinds (MeshRenderer) can be added, as in Unity.</summary>
	public abstract class Renderer : Component
	{
		public Material material = new Material(Shader.Find("Diffuse"));
	}

	public class MeshRenderer : Renderer { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
		public float volume = 1.0f;
		/// <summary>
		/// Plays nothing, unlike Unity, which plays the clip once on this source.
		/// </summary>
		public void PlayOneShot(AudioClip iClip) { }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1.0f;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public void Emit() { }
	}

	public class GUITexture : Behaviour
	{
		public Color color = Color.clear;
		public Texture texture;
		public Rect pixelInset;
	}

	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23 }

	/// <summary>Immediate-mode GUI: a button is "clicked" when the host taps its label.</summary>
	public static class GUI
	{
		/// <summary>Host: the label to tap during the next OnGUI pass.</summary>
		public static string TappedLabel;
		/// <summary>Host: the labels drawn during the last OnGUI pass.</summary>
		public static readonly List<string> Labels = new List<string>();

		public static bool Button(Rect position, string text)
		{
			Labels.Add(text);
			return Consume(text);
		}
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			for (int i = 0; i < texts.Length; i++)
			{
				Labels.Add(texts[i]);
				if (Consume(texts[i])) selected = i;
			}
			return selected;
		}
		static bool Consume(string text)
		{
			if (TappedLabel != text) return false;
			TappedLabel = null;
			return true;
		}
	}

	/// <summary>The device's vibrator: only counted.</summary>
	public static class iPhoneUtils
	{
		public static int VibrateCount;
		public static void Vibrate() { VibrateCount++; }
	}

	/// <summary>The app's Android helpers (analytics, review, billing, ads, clock). Billing answers unpaid and never
	/// calls back; ads are not removed; the boot time is the machine's clock. Calls are recorded for the host.</summary>
	public class AndroidJavaClass
	{
		public static readonly List<string> Calls = new List<string>();
		/// <summary>Host: what getSoundResume answers (0: sound back on).</summary>
		public static int SoundResume;
		/// <summary>Host: the clock the boot time is read from (null: the machine's clock).</summary>
		public static DateTime? Clock;

		readonly string mClassName;
		public AndroidJavaClass(string className) { mClassName = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			Calls.Add(mClassName.Substring(mClassName.LastIndexOf('.') + 1) + "." + methodName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			object answer = null;
			switch (methodName)
			{
				case "getApplicationBootTime": answer = (Clock ?? DateTime.Now).ToString(); break;
				case "getSoundResume": answer = SoundResume; break;
				case "isAdsRemoved": answer = 0; break;
			}
			return answer == null ? default(T) : (T)answer;
		}
	}
}
