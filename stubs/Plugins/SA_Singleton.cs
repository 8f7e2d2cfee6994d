// Stand-in for the Android Native plug-in's scene singleton base class (SA_Singleton<T>).
using UnityEngine;

/// <summary>
/// Finds or makes the one component of type T: the cached one while it is alive, else the one
/// in the scene, else a new GameObject named after T that carries a fresh T.
/// </summary>
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T cached;

	public static T Instance {
		get {
			// T is constrained to MonoBehaviour, so this is the engine's null check: a destroyed
			// component compares equal to null and is looked up again.
			if (cached == null) {
				cached = FindObjectOfType<T>();
			}
			if (cached == null) {
				GameObject holder = new GameObject(typeof(T).Name);
				cached = holder.AddComponent<T>();
				// A service made on demand outlives scene changes, as a plug-in manager does.
				DontDestroyOnLoad(holder);
			}
			return cached;
		}
	}

	/// <summary>The lower-case spelling some callers use; the same object as Instance.</summary>
	public static T instance {
		get { return Instance; }
	}
}
