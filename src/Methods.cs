using UnityEngine;

public static class Methods
{
	private static System.Random random = new System.Random();

	public static bool isPaused()
	{
		return Time.timeScale == 0;
	}

	/// <summary>
	/// A whole number from min to max, both included.
	/// </summary>
	public static int getRandomNumber(int min, int max)
	{
		return random.Next(min, max + 1);
	}
}
