using UnityEngine;

/// <summary>
/// マネージャーの基底クラス．Instance はシーン上の T を探し、無ければシーンをまたいで残る新しいオブジェクトに作る．
/// </summary>
public abstract class ManagerBase<T> : MonoBehaviour where T : ManagerBase<T> {

	private static T instance;

	public static T Instance {
		get {
			// A destroyed instance compares equal to null, so the next scene's manager is found again.
			if(instance == null) {
				instance = FindObjectOfType<T>();
				if(instance == null) {
					GameObject obj = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(obj);
					instance = obj.AddComponent<T>();
				}
			}
			return instance;
		}
	}

	public abstract void Init();

	public abstract void InitFinished();
}
