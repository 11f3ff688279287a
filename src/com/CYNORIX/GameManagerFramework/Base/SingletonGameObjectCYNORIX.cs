using UnityEngine;

namespace com.CYNORIX.GameManagerFramework.Base{
	/// <summary>
	/// One component of type T kept across levels: Instance finds the one in the scene, or makes it on a
	/// new GameObject. Initialize is left to the subclass to call (for example from its Start), so it runs
	/// after the scene has set its fields.
	/// </summary>
	public class SingletonGameObjectCYNORIX<T> : MonoBehaviour where T : SingletonGameObjectCYNORIX<T>
	{
		private static T _instance;

		/// <summary>
		/// True while an instance is alive, without making one.
		/// </summary>
		public static bool exists
		{
			get { return _instance != null; }
		}

		public static T Instance
		{
			get
			{
				if(_instance == null)
				{
					_instance = (T)FindObjectOfType(typeof(T));
					if(_instance == null)
					{
						_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
					DontDestroyOnLoad(_instance.gameObject);
				}
				return _instance;
			}
		}

		/// <summary>
		/// The one placed in a scene becomes the instance and is kept across levels; a second one is removed.
		/// </summary>
		protected virtual void Awake()
		{
			if(_instance != null && _instance != this)
			{
				Destroy(this);
				return;
			}
			_instance = (T)this;
			DontDestroyOnLoad(gameObject);
		}

		public virtual void Initialize()
		{
		}

		protected virtual void OnDestroy()
		{
			if(_instance == this)
			{
				_instance = null;
			}
		}
	}
}
