using UnityEngine;

namespace com.CYNORIX.GameManagerFramework.Base{
	/// <summary>
	/// Marks a field that must be set in the inspector (shown in red while it is null). No effect at run time.
	/// </summary>
	public class RedNullAttribute : PropertyAttribute
	{
	}
}
