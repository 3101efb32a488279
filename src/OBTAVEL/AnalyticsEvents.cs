/*
 * Analytics event kinds; LEVEL_COMPLETED is another name for LevelComplete, value 10.
 */
namespace OBTAVEL
{
	public enum AnalyticsEvents : int
	{
		StartApplication = 0,
		CloseApplication = 1,
		LogScreen = 2,
		Promo = 3,
		VersionApplication = 4,
		Custom = 7,
		LevelComplete = 10,
		DownloadFromServer = 11,
		Notification = 12,
		ui = 13,
		LEVEL_COMPLETED = LevelComplete
	}
}
