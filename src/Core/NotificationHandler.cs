/*
 * Schedules one repeating local notification two seconds after static startup, and does so at most
 * once per interval tracked by a stored time key. Each time it runs, a counter kept in PlayerPrefs
 * picks the next of four messages in the current language. The notification targets the nearest
 * coming Tuesday or Friday at 17:30 and repeats every three days.
 */
using System;
using OBTAVEL;
using UnityEngine;

namespace Core
{
	public static class NotificationHandler
	{
		const string prefKey = "CurrNotificationActive";
		const string delayKey = "NextNotificationTime";

		[AwakeStatic(false)]
		public static void StaticAwake()
		{
			AwakeStatic.Done(typeof(NotificationHandler));
			// Schedules UpdateNotify to run 2 seconds later.
			DelayedCallHandler.DelayedCall(UpdateNotify, 2f, true);
		}

		private static Action hz;

		static void UpdateNotify()
		{
			// The time stored under delayKey gates the work, and it is reset right away so a later
			// call inside the interval does nothing.
			if (Utils.HasTimePassed(delayKey, 1))
			{
				Utils.SetCurrentTimeToPref(delayKey);
				
				var title = Application.productName;
				// Called with the same title the new notification uses, before that notification
				// is built.
				NativeNotifications.CancelByTitle(title);
				string msg;

				// The stored counter cycles 0→1→2→3→0, and the saved value is the one used, so a
				// fresh install that reads the default 0 shows message 1 first.
				int currIter = PlayerPrefs.GetInt(prefKey, 0);
				if (currIter > 2)
				{
					currIter = 0;
				}
				else
                {
					currIter++;
				}
				PlayerPrefs.SetInt(prefKey, currIter);
								
				if (Languages.GetLanguage() == Languages.Language.Russian)
				{
					msg = GetRussianMessage(currIter);
				}
				else
				{
					msg = GetEnglishMessage(currIter);
				}
				var time = DateTime.Today;
				DayOfWeek day = time.DayOfWeek;
				// Adding 7 before the modulo keeps the result non-negative, and a result of 0
				// becomes 7 so today never counts. On a Wednesday, Tuesday is 6 days away and
				// Friday is 2, so Friday is picked. On a Tuesday, Friday is 3 days on and is
				// picked.
				int daysToTuesday = ((int)DayOfWeek.Tuesday - (int)day + 7) % 7;
				if (daysToTuesday == 0)
					daysToTuesday = 7;
				int daysToFriday = ((int)DayOfWeek.Friday - (int)day + 7) % 7;
				if (daysToFriday == 0)
					daysToFriday = 7;
				var targetTime = time.AddDays(Math.Min(daysToTuesday, daysToFriday));
				targetTime += new TimeSpan(17, 30, 00);

				// Repeats every 3 days, given in seconds (259200).
				new NativeNotifications.Builder(title, msg).Background("notifybg").StyleType(1).RepeatSeconds((long)new TimeSpan(3, 0, 0, 0).TotalSeconds).TargetTime(targetTime).Build();
			}
		}

		static string GetRussianMessage(int iter)
		{
			switch (iter)
			{
				case 0:
					return "Проблемы на переезде. Нужна помощь!";
				case 1:
					return "Срочно нужна ваша помощь на железнодорожном переезде!";
				case 2:
					return "На переезде супер пробка! Нужен опытный регулировщик.";
				case 3:
					return "Ищем специалиста-регулировщика. Нам рекомендовали вас.";
			}
			return "Проблемы на переезде. Нужна помощь!";
		}

		static string GetEnglishMessage(int iter)
		{
			switch (iter)
			{
				case 0:
					return "Crossing problems. Help, please!";
				case 1:
					return "Help at the railway crossing! A huge traffic jam is here!";
				case 2:
					return "We need a skillful traffic controller.";
				case 3:
					return "We are looking for a traffic controller. And you are said to be good.";
			}

			return "Crossing problems. Help, please!";
		}
	}
}
