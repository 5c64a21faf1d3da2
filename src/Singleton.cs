using UnityEngine;

/// <summary>
/// One live instance of T: the one whose Awake ran last, or a new object made on first use.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}

	protected void Awake()
	{
		instance = this as T;
		Init();
	}

	protected virtual void Init()
	{
	}

	public virtual void Create()
	{
	}
}
