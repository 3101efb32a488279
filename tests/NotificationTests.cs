/*
 * Checks the reminder notification set on a main-menu launch: exactly one is expected, for 17:30
 * on the nearest Tuesday or Friday after today, repeating every three days. A relaunch must leave
 * that same object scheduled. Only after the stored next-notification time is moved into the past
 * does a relaunch replace it, here with the Russian text.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static FrameworkWorld;

public class NotificationTests
{
	[Fact]
	public void ReminderIsSetForTuesdayOrFridayAtHalfPastFiveWithTheNextMessageEachDay()
	{
		NativeNotifications.scheduled.Clear();
		Launch("MainMenu");
		Host.Run(2.5f);
		var reminder = Assert.Single(NativeNotifications.scheduled);
		Assert.Equal("OBTAVEL", reminder.title);
		Assert.Equal("Help at the railway crossing! A huge traffic jam is here!", reminder.message);
		Assert.Equal(new TimeSpan(17, 30, 0), reminder.targetTime.TimeOfDay);
		int days = (reminder.targetTime.Date - DateTime.Today).Days;
		Assert.InRange(days, 1, 4);
		// Only the last day walked may be Tuesday or Friday, so the target is the first such day
		// after today; from a Wednesday, Thursday fails and Friday passes, giving days = 2.
		Assert.All(Enumerable.Range(1, days).Select(d => DateTime.Today.AddDays(d).DayOfWeek),
			(day, i) => Assert.Equal(i == days - 1, day == DayOfWeek.Tuesday || day == DayOfWeek.Friday));
		// 3 * 24 * 3600 = 259200 seconds.
		Assert.Equal(3 * 24 * 3600, reminder.repeatSeconds);

		Relaunch("MainMenu");
		Host.Run(2.5f);
		Assert.Same(reminder, Assert.Single(NativeNotifications.scheduled));

		// A next-notification time one day back, written as UTC ticks, is what lets the following
		// relaunch schedule a fresh reminder.
		PlayerPrefs.SetString("NextNotificationTime", DateTime.UtcNow.AddDays(-1).Ticks.ToString());
		Host.SystemLanguage = SystemLanguage.Russian;
		Relaunch("MainMenu");
		Host.Run(2.5f);
		Assert.Equal("На переезде супер пробка! Нужен опытный регулировщик.", Assert.Single(NativeNotifications.scheduled).message);
	}
}
