using System.Collections.Generic;

/// <summary>
/// Game state kept across levels: the direction of the last scene change, the scene left, whether the
/// baby-care balloons were already shown, and the garments knitted in the knitting scene, which the
/// dress-up scene shows.
/// </summary>
public class Singleton
{
	/// <summary>
	/// A knitted garment: the wear's name and the yarn colour it was knitted in.
	/// </summary>
	public class TPrenda
	{
		public string wear;
		public string color;

		public TPrenda(string wear, string color)
		{
			this.wear = wear;
			this.color = color;
		}
	}

	private static Singleton instance;

	public bool isPrev;
	public int prevScene;
	public bool NoMoreBalloon;

	private List<TPrenda> wears = new List<TPrenda>();

	public static Singleton GetInstance()
	{
		if(instance == null)
		{
			instance = new Singleton();
		}
		return instance;
	}

	/// <summary>
	/// Keeps a knitted garment; the same wear in the same colour is kept once.
	/// </summary>
	public void insertWear(string wear, string color)
	{
		if(wears.FindIndex(delegate(TPrenda t) { return t.wear == wear && t.color == color; }) == -1)
		{
			wears.Add(new TPrenda(wear, color));
		}
	}

	public List<TPrenda> getWears()
	{
		return wears;
	}
}
