// Stand-in for the Google Play leaderboard, which can't be had here: it prints what it is given.
using System;

public static class GooglePlayManager
{
	public static void PostToLeaderboard(int score)
	{
		Console.WriteLine("Google Play: PostToLeaderboard " + score);
	}
}
