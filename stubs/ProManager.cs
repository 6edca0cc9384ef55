// Stand-in for the in-app purchase, which can't be had here: nothing is bought, so it answers unpaid.
public static class ProManager
{
	public static bool IsProVersion {
		get { return false; }
	}
}
