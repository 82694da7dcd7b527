// Stand-in for the Unity engine's PlayerPrefs (not rebuilt): saved values kept in a file beside
// the program, so a second start sees the first one's data.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class PlayerPrefs {
		private static Dictionary<string, string> mValues;

		private static string FilePath {
			get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); }
		}

		private static Dictionary<string, string> Values {
			get {
				if (null == mValues) {
					mValues = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string theLine in File.ReadAllLines(FilePath)) {
							string[] theParts = theLine.Split('\t');
							mValues[theParts[0]] = theParts[1];
						}
					}
				}
				return mValues;
			}
		}

		public static int GetInt(string theKey, int theDefault = 0) {
			string theValue;
			return Values.TryGetValue(theKey, out theValue) ? int.Parse(theValue) : theDefault;
		}

		public static void SetInt(string theKey, int theValue) {
			SetString(theKey, theValue.ToString());
		}

		public static string GetString(string theKey, string theDefault = "") {
			string theValue;
			return Values.TryGetValue(theKey, out theValue) ? theValue : theDefault;
		}

		public static void SetString(string theKey, string theValue) {
			Values[theKey] = theValue;
			Save();
		}

		public static void DeleteKey(string theKey) {
			Values.Remove(theKey);
			Save();
		}

		public static void DeleteAll() {
			Values.Clear();
			Save();
		}

		private static void Save() {
			List<string> theLines = new List<string>();
			foreach (KeyValuePair<string, string> theEntry in Values) {
				theLines.Add(theEntry.Key + "\t" + theEntry.Value);
			}
			File.WriteAllLines(FilePath, theLines);
		}

		/// <summary>
		/// Forgets what is held in memory, so the next read comes from the file.
		/// </summary>
		internal static void Reload() {
			mValues = null;
		}
	}
}
