namespace com.CYNORIX.GameManagerFramework.Base{
	/// <summary>
	/// How a button shows itself (AnimatedButton.visualMode). Nothing reads it, so it names no modes.
	/// </summary>
	public enum VisualMode
	{
	}
}
