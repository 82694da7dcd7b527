// Stand-in for the Unity engine (not rebuilt): objects, game objects, components, transforms and
// MonoBehaviour messages, as far as the menu scripts use them. PlayerLoop drives their frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Clones a game object with its children and components; fields that point into the
		/// original tree point into the copy, arrays are copied and listeners are not.
		/// </summary>
		public static Object Instantiate(Object theOriginal) {
			Dictionary<object, object> theMap = new Dictionary<object, object>();
			GameObject theCopy = CopyTree((GameObject)theOriginal, theMap);
			foreach (object theObject in theMap.Values) {
				if (theObject is MonoBehaviour) {
					RemapFields((MonoBehaviour)theObject, theMap);
				}
			}
			PlayerLoop.Refresh(theCopy);
			return theCopy;
		}

		private static GameObject CopyTree(GameObject theOriginal, Dictionary<object, object> theMap) {
			GameObject theCopy = new GameObject(theOriginal.name, theOriginal.activeSelf);
			theMap[theOriginal] = theCopy;
			foreach (Component theComponent in theOriginal.Components) {
				MonoBehaviour theClone = (MonoBehaviour)theComponent.MemberwiseClone();
				theClone.Reset(theCopy);
				theCopy.Components.Add(theClone);
				theMap[theComponent] = theClone;
			}
			foreach (Transform theChild in theOriginal.transform) {
				CopyTree(theChild.gameObject, theMap).transform.SetParent(theCopy.transform);
			}
			return theCopy;
		}

		private static void RemapFields(MonoBehaviour theClone, Dictionary<object, object> theMap) {
			for (Type theType = theClone.GetType(); theType != typeof(MonoBehaviour); theType = theType.BaseType) {
				foreach (FieldInfo theField in theType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object theValue = theField.GetValue(theClone);
					if (theValue is Delegate) {
						theField.SetValue(theClone, null);
					} else if (theValue is Array) {
						theField.SetValue(theClone, ((Array)theValue).Clone());
					} else if (null != theValue && theMap.ContainsKey(theValue)) {
						theField.SetValue(theClone, theMap[theValue]);
					}
				}
			}
		}

		/// <summary>
		/// The object goes at the end of the frame.
		/// </summary>
		public static void Destroy(Object theObject) {
			PlayerLoop.DestroyAtFrameEnd((GameObject)theObject);
		}

		public static void DontDestroyOnLoad(Object theTarget) {
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> Components = new List<Component>();
		internal bool IsNotifiedActive;
		private bool mActiveSelf;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy {
			get { return mActiveSelf && (null == transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string theName) : this(theName, true) {
			PlayerLoop.Refresh(this);
		}

		internal GameObject(string theName, bool theActive) {
			name = theName;
			mActiveSelf = theActive;
			transform = new Transform();
			transform.gameObject = this;
			PlayerLoop.Objects.Add(this);
		}

		/// <summary>
		/// Awake and OnEnable, or OnDisable, reach the components whose activity changes.
		/// </summary>
		public void SetActive(bool theValue) {
			mActiveSelf = theValue;
			PlayerLoop.Refresh(this);
		}

		public T GetComponent<T>() {
			foreach (Component theComponent in Components) {
				if (theComponent is T) {
					return (T)(object)theComponent;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type theType) {
			Component theComponent = (Component)Activator.CreateInstance(theType);
			theComponent.gameObject = this;
			Components.Add(theComponent);
			if (IsNotifiedActive) {
				PlayerLoop.Notify(theComponent, true);
			}
			return theComponent;
		}

		/// <summary>
		/// Calls the named method on every script of an active object, as a click from NGUI does
		/// with "OnClick".
		/// </summary>
		public void SendMessage(string theMethodName) {
			if (activeInHierarchy) {
				foreach (Component theComponent in Components.ToArray()) {
					PlayerLoop.Call(theComponent, theMethodName);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool IsAwoken;
		internal bool IsStarted;
		internal List<IEnumerator> Coroutines = new List<IEnumerator>();

		/// <summary>
		/// Runs to the first yield now; PlayerLoop resumes it once a frame until it ends.
		/// </summary>
		public void StartCoroutine(IEnumerator theRoutine) {
			if (theRoutine.MoveNext()) {
				Coroutines.Add(theRoutine);
			}
		}

		internal void Reset(GameObject theGameObject) {
			gameObject = theGameObject;
			IsAwoken = false;
			IsStarted = false;
			Coroutines = new List<IEnumerator>();
		}
	}

	public class Transform : Component, IEnumerable {
		private List<Transform> mChildren = new List<Transform>();
		private Transform mParent;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent {
			get { return mParent; }
			set {
				SetParent(value);
				PlayerLoop.Refresh(gameObject);
			}
		}

		internal void SetParent(Transform theParent) {
			if (null != mParent) {
				mParent.mChildren.Remove(this);
			}
			mParent = theParent;
			if (null != theParent) {
				theParent.mChildren.Add(this);
			}
		}

		public int childCount { get { return mChildren.Count; } }

		public Transform GetChild(int theIndex) {
			return mChildren[theIndex];
		}

		/// <summary>
		/// A path of child names joined by "/"; null when any step is missing.
		/// </summary>
		public Transform Find(string thePath) {
			Transform theFound = this;
			foreach (string theName in thePath.Split('/')) {
				theFound = theFound.mChildren.Find(theChild => theChild.name == theName);
				if (null == theFound) {
					return null;
				}
			}
			return theFound;
		}

		public IEnumerator GetEnumerator() {
			return mChildren.ToArray().GetEnumerator();
		}
	}
}
