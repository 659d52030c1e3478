// Stand-in for Stan's Assets Android Native's SA_Singleton<T>: one service component of T, created on its own
// GameObject on first access, kept across scene loads.
using UnityEngine;
using UnionAssets.FLE;

public abstract class SA_Singleton<T> : EventDispatcher where T : MonoBehaviour
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				Object.DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}
}
