public static class Constants
{
	public static int Selected_Level = 1;
	// Units spawned in the level.
	public static int totalSpawn;
	// The player's path through the menus, one ":Choice" at a time.
	public static string EventFlowString = "";

	public static void ReportEventFlowString()
	{
		GA.API.Design.NewEvent(EventFlowString);
	}
}
