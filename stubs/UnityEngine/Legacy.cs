// Stand-in for the Unity engine (UnityEngine): the old shortcut properties the game's scripts still use
// (gameObject.collider, .animation, .rigidbody), each the object's component of that kind.
namespace UnityEngine
{
	public partial class GameObject
	{
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public partial class Component
	{
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}
}
