// Stand-in for the Unity engine (not rebuilt): assets, audio, input, scene loading, logging and the
// value types and helpers that the menu scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public sealed class Sprite : Object {
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// No sound device here: a played clip is logged.
	/// </summary>
	public class AudioSource : MonoBehaviour {
		public void PlayOneShot(AudioClip theClip) {
			Debug.Log("AudioSource plays " + (null != theClip ? theClip.name : "no clip"));
		}
	}

	public static class Resources {
		/// <summary>
		/// Reads the text file at the path, under the Resources folder beside the program, whatever
		/// its extension; null when there is none.
		/// </summary>
		public static Object Load(string thePath) {
			string theFolder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(thePath));
			string theName = Path.GetFileName(thePath);
			if (Directory.Exists(theFolder)) {
				foreach (string theFile in Directory.GetFiles(theFolder, theName + ".*")) {
					return new TextAsset { name = theName, text = File.ReadAllText(theFile) };
				}
			}
			return null;
		}
	}

	public static class Debug {
		public static void Log(object theMessage) {
			Console.WriteLine(theMessage);
		}

		public static void LogError(object theMessage) {
			Console.Error.WriteLine(theMessage);
		}
	}

	public enum KeyCode {
		Escape = 27,
	}

	public static class Input {
		internal static HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode theKey) {
			return KeysDown.Contains(theKey);
		}

		/// <summary>
		/// The key reads as pressed until the end of the next frame.
		/// </summary>
		public static void PressKey(KeyCode theKey) {
			KeysDown.Add(theKey);
		}
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>
		/// No scenes are shipped: the asked-for scene is recorded and logged.
		/// </summary>
		public static void LoadLevel(string theName) {
			loadedLevelName = theName;
			Debug.Log("LoadLevel " + theName);
		}
	}

	public static class Random {
		private static System.Random mRandom = new System.Random();

		public static int seed {
			set { mRandom = new System.Random(value); }
		}

		public static int Range(int theMin, int theMax) {
			return mRandom.Next(theMin, theMax);
		}
	}

	public static class Mathf {
		public static float Pow(float theValue, float thePower) {
			return (float)Math.Pow(theValue, thePower);
		}
	}

	public static class Time {
		public static float fixedDeltaTime = 0.02f;
	}

	public sealed class WaitForEndOfFrame {
	}

	public struct Vector2 {
		public float x;
		public float y;

		public Vector2(float theX, float theY) {
			x = theX;
			y = theY;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public Vector3(float theX, float theY, float theZ) {
			x = theX;
			y = theY;
			z = theZ;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public static Color yellow { get { return new Color(1f, 0.92f, 0.016f, 1f); } }

		public Color(float theR, float theG, float theB, float theA) {
			r = theR;
			g = theG;
			b = theB;
			a = theA;
		}
	}
}
