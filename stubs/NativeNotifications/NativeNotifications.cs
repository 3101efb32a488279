// Stand-in for the device's local notification plugin (NativeNotifications): Build schedules, CancelByTitle removes; the schedule, kept by the device across launches, is readable by a test.
using System;
using System.Collections.Generic;

public static class NativeNotifications
{
	/// <summary>Notifications scheduled and not cancelled.</summary>
	public static readonly List<Builder> scheduled = new List<Builder>();

	public static void CancelByTitle(string title)
	{
		scheduled.RemoveAll(n => n.title == title);
	}

	public class Builder
	{
		public readonly string title, message;
		public DateTime targetTime { get; private set; }
		public long repeatSeconds { get; private set; }

		public Builder(string title, string message)
		{
			this.title = title;
			this.message = message;
		}

		public Builder Background(string drawableName) { return this; }
		public Builder StyleType(int style) { return this; }
		public Builder RepeatSeconds(long seconds) { repeatSeconds = seconds; return this; }
		public Builder TargetTime(DateTime time) { targetTime = time; return this; }
		public void Build() { scheduled.Add(this); }
	}
}
