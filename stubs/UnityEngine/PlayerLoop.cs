// Stand-in for the Unity engine's player loop (not rebuilt): the frame step, the messages it sends
// to scripts, and the loading of one saved object, for the example and the tests to drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using LitJson;

namespace UnityEngine {

	public static class PlayerLoop {
		internal static List<GameObject> Objects = new List<GameObject>();
		private static List<GameObject> mToDestroy = new List<GameObject>();

		static PlayerLoop() {
			// Asset fields are saved as names; each loads as a blank placeholder.
			JsonMapper.RegisterImporter<string, Sprite>(theName => new Sprite { name = theName });
			JsonMapper.RegisterImporter<string, AudioClip>(theName => new AudioClip { name = theName });
		}

		/// <summary>
		/// Builds an inactive object, adds each component named in the JSON object in its order,
		/// sets the saved public fields, then activates it so every Awake sees every value.
		/// </summary>
		public static GameObject LoadObject(string theName, string theJson) {
			GameObject theObject = new GameObject(theName);
			theObject.SetActive(false);
			JsonData theComponents = JsonMapper.ToObject(theJson);
			foreach (string theTypeName in theComponents.Keys) {
				Component theComponent = theObject.AddComponent(typeof(PlayerLoop).Assembly.GetType(theTypeName, true));
				foreach (string theFieldName in theComponents[theTypeName].Keys) {
					FieldInfo theField = theComponent.GetType().GetField(theFieldName);
					// Read as the one element of an array, since a bare value is no JSON text here.
					Array theValue = (Array)JsonMapper.ToObject("[" + theComponents[theTypeName][theFieldName].ToJson() + "]", theField.FieldType.MakeArrayType());
					theField.SetValue(theComponent, theValue.GetValue(0));
				}
			}
			theObject.SetActive(true);
			return theObject;
		}

		/// <summary>
		/// One frame: Start for scripts not yet started, Update, coroutine steps, key presses
		/// forgotten, and the objects destroyed during the frame removed.
		/// </summary>
		public static void Step(int theFrames = 1) {
			for (int i = 0; i < theFrames; i++) {
				foreach (MonoBehaviour theScript in ActiveScripts()) {
					if (!theScript.IsStarted) {
						theScript.IsStarted = true;
						Call(theScript, "Start");
					}
				}
				foreach (MonoBehaviour theScript in ActiveScripts()) {
					Call(theScript, "Update");
				}
				foreach (MonoBehaviour theScript in ActiveScripts()) {
					foreach (IEnumerator theRoutine in theScript.Coroutines.ToArray()) {
						if (!theRoutine.MoveNext()) {
							theScript.Coroutines.Remove(theRoutine);
						}
					}
				}
				Input.KeysDown.Clear();
				foreach (GameObject theObject in mToDestroy.ToArray()) {
					DestroyNow(theObject);
				}
				mToDestroy.Clear();
			}
		}

		/// <summary>
		/// Ends the scene as a closed player would: every object is disabled and dropped, and
		/// PlayerPrefs is read again from its file.
		/// </summary>
		public static void Clear() {
			foreach (GameObject theObject in Objects.ToArray()) {
				if (null == theObject.transform.parent) {
					DestroyNow(theObject);
				}
			}
			mToDestroy.Clear();
			PlayerPrefs.Reload();
		}

		internal static void DestroyAtFrameEnd(GameObject theObject) {
			mToDestroy.Add(theObject);
		}

		private static void DestroyNow(GameObject theObject) {
			if (Objects.Contains(theObject)) {
				theObject.SetActive(false);
				theObject.transform.SetParent(null);
				RemoveTree(theObject);
			}
		}

		private static void RemoveTree(GameObject theObject) {
			Objects.Remove(theObject);
			foreach (Transform theChild in theObject.transform) {
				RemoveTree(theChild.gameObject);
			}
		}

		private static List<MonoBehaviour> ActiveScripts() {
			List<MonoBehaviour> theScripts = new List<MonoBehaviour>();
			foreach (GameObject theObject in Objects) {
				if (theObject.activeInHierarchy) {
					foreach (Component theComponent in theObject.Components) {
						theScripts.Add((MonoBehaviour)theComponent);
					}
				}
			}
			return theScripts;
		}

		/// <summary>
		/// Tells the components of the object and its children whose activity has changed.
		/// </summary>
		internal static void Refresh(GameObject theObject) {
			bool isActive = theObject.activeInHierarchy;
			if (isActive != theObject.IsNotifiedActive) {
				theObject.IsNotifiedActive = isActive;
				foreach (Component theComponent in theObject.Components.ToArray()) {
					Notify(theComponent, isActive);
				}
			}
			foreach (Transform theChild in theObject.transform) {
				Refresh(theChild.gameObject);
			}
		}

		internal static void Notify(Component theComponent, bool isActive) {
			MonoBehaviour theScript = (MonoBehaviour)theComponent;
			if (isActive) {
				if (!theScript.IsAwoken) {
					theScript.IsAwoken = true;
					Call(theScript, "Awake");
				}
				Call(theScript, "OnEnable");
			} else {
				theScript.Coroutines.Clear();
				Call(theScript, "OnDisable");
			}
		}

		private static Dictionary<string, MethodInfo> mMethods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Calls a parameterless method of the script by name, public or not, if it has one.
		/// </summary>
		internal static void Call(Component theScript, string theMethodName) {
			Type theType = theScript.GetType();
			string theKey = theType.FullName + "." + theMethodName;
			MethodInfo theMethod;
			if (!mMethods.TryGetValue(theKey, out theMethod)) {
				theMethod = theType.GetMethod(theMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				mMethods[theKey] = theMethod;
			}
			if (null != theMethod) {
				try {
					theMethod.Invoke(theScript, null);
				} catch (TargetInvocationException theException) {
					ExceptionDispatchInfo.Capture(theException.InnerException).Throw();
				}
			}
		}
	}
}
