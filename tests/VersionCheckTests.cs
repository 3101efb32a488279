/*
 * Serves a store page carrying a chosen version from a local HttpListener and points the game's
 * web requests at it through OBTAVEL_WWW_HOST. The tests check that a newer version raises the
 * update warning and shows the update button, that the update turns mandatory once the first-found
 * date is over fourteen days old, and which version pairs count as newer.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static FrameworkWorld;

public class VersionCheckTests
{
	const string Market = "market://details?id=com.obtavel.game";

	/// <summary>
	/// The store's page of the app, served on this machine, where the WWW stand-in is pointed.
	/// </summary>
	sealed class StorePage : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		/// <summary>
		/// The value held before the test, put back in Dispose.
		/// </summary>
		readonly string host = Environment.GetEnvironmentVariable("OBTAVEL_WWW_HOST");

		public StorePage(string version)
		{
			// Port 0 makes the system choose a free port; the probe is stopped so the HttpListener
			// can bind that port.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Environment.SetEnvironmentVariable("OBTAVEL_WWW_HOST", "http://127.0.0.1:" + port);
			var page = Encoding.UTF8.GetBytes("<html><div>Current Version</div><span><div><span>" + version + "</span></div></span></html>");
			// Every request gets the same page until Stop ends listening.
			Task.Run(async () =>
			{
				while (listener.IsListening)
				{
					var context = await listener.GetContextAsync();
					context.Response.OutputStream.Write(page);
					context.Response.Close();
				}
			});
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("OBTAVEL_WWW_HOST", host);
			listener.Stop();
		}
	}

	[Fact]
	public void NewerStoreVersionPromptsAnUpdateAndShowsTheUpdateButton()
	{
		using (new StorePage("1.2.0"))
		{
			Launch("MainMenu");
			var button = new GameObject("ButtonUpdate").AddComponent<UpdateAppButton>().gameObject;
			Assert.False(button.activeSelf);
			// The update button starts hidden and is shown once the check finds a newer version.
			Assert.True(RunUntil(() => Find("WarningPanel")));
			Assert.Equal("A new version of the game is available. Please update.", Find("WarningPanel/Panel/Text").GetComponent<Text>().text);
			Assert.True(button.activeSelf);
			Click("ButtonCancel");
			Assert.Null(Find("WarningPanel"));
			// Cancel on an optional update closes the panel without quitting.
			Assert.False(Host.QuitCalled);
			Host.Click(button);
			Assert.Equal(new[] { Market }, Host.OpenedUrls);
		}
	}

	[Fact]
	public void UpdateBecomesMandatoryFourteenDaysAfterItWasFound()
	{
		using (new StorePage("1.2.0"))
		{
			Launch("MainMenu");
			Assert.True(RunUntil(() => Find("WarningPanel")));
			// Backdating the first-found date to 15 days ago passes the fourteen-day limit, so
			// after the relaunch Cancel quits and the panel stays.
			PlayerPrefs.SetString("dateFirstRequereUpdate", DateTime.UtcNow.AddDays(-15).Ticks.ToString());
			Relaunch("MainMenu");
			Click("ButtonCancel");
			Assert.True(Host.QuitCalled);
			Assert.True(Find("WarningPanel"));
			Click("ButtonAccept");
			Assert.Equal(new[] { Market }, Host.OpenedUrls);
		}
	}

	[Theory]
	[InlineData("1.2", "1.2.0", false)]
	[InlineData("1.9", "1.10", true)]
	[InlineData("1.0", "2.0-beta", false)]
	public void UpdateIsOfferedOnlyForANewerStoreVersion(string app, string store, bool offered)
	{
		using (new StorePage(store))
		{
			Launch("MainMenu", () => Host.Version = app);
			// dateVersLastCheck being saved marks the check as finished; the extra 0.2 seconds
			// gives any panel time to appear.
			Assert.True(RunUntil(() => PlayerPrefs.HasKey("dateVersLastCheck")));
			Host.Run(0.2f);
			Assert.Equal(offered, (bool)Find("WarningPanel"));
			Assert.Equal(offered, CheckVersionModule.IsAvailableUpdateApp());
		}
	}
}
