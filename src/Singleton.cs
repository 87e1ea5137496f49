/*
 * Lazily finds and caches the scene's component of type T on first access of instance, logging an
 * error and returning null if none exists.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	protected static T _instance;

	// ------------------------------------------------------------------------------------------------
	public static T instance {
		get {
			if (_instance == null) {
				_instance = (T) FindObjectOfType(typeof(T)); 
				if (_instance == null) {
					Debug.LogError("An instance of " + typeof(T) + " is needed in the scene, but there is none.");  
				}
			} 
			return _instance;
		}
	}
}
