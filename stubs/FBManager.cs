// Stand-in for the Facebook service, which can't be had here: it prints what it is given.
using System;

public static class FBManager
{
	public static void Init()
	{
		Console.WriteLine("Facebook: Init");
	}

	public static void Login()
	{
		Console.WriteLine("Facebook: Login");
	}

	public static void PublishScores(int score)
	{
		Console.WriteLine("Facebook: PublishScores " + score);
	}
}
