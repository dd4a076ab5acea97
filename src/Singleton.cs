using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	//looked up each time, so that a new scene never sees an old one's.
	public static T Instance
	{
		get
		{
			// Gives null when no T is in the scene.
			return FindObjectOfType<T>();
		}
	}
}
