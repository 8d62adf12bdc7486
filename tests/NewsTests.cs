/*
 * Drives the menu's news popup against a NewsServer serving the www folder beside the test
 * binaries, with http_proxy pointing at it for each test and cleared again in Dispose. Each test
 * seeds PlayerPrefs through Menu, starts or stops the server, then pumps frames with Wait until
 * the popup draws a texture or removes itself. It then checks the drawn bytes, the time scale, the
 * ad state and the URLs the popup's buttons open against entries of _new/index.txt.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The news popup against the news server stand-in on a free loopback port, reached through http_proxy.
public class NewsTests : GameTest
{
	readonly NewsServer server = new NewsServer (Path.Combine (AppContext.BaseDirectory, "www"));
	/// <summary>
	/// Shared by all tests and indexed by position, so reordering index.txt changes which URL or
	/// title each test expects.
	/// </summary>
	static readonly string[] index = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "www", "_new", "index.txt")).Split ('\n');

	/// <summary>
	/// Only the proxy is set here and the server is not started, so each test decides when
	/// responses can arrive.
	/// </summary>
	public NewsTests () { Environment.SetEnvironmentVariable ("http_proxy", server.proxy); }

	public override void Dispose ()
	{
		server.Stop ();
		// Cleared after the server stops so the process-wide variable does not carry this
		// instance's proxy into the next test.
		Environment.SetEnvironmentVariable ("http_proxy", null);
		base.Dispose ();
	}

	static void Menu (string title, int daysAgo, int device = 1)
	{
		PlayerPrefs.SetInt ("prefs_data", 1);
		PlayerPrefs.SetInt ("device", device);
		PlayerPrefs.SetString ("gametitle", title);
		// Stored as ticks in a string: daysAgo 3 puts the date three days back and the popup
		// opens, while 1 leaves it closed.
		PlayerPrefs.SetString ("datetime", DateTime.Now.AddDays (-daysAgo).Ticks.ToString ());
		Scenes.Register ();
		Host.Load ("menu");
		Host.Frame ();
	}

	static void Wait (Func<bool> done)
	{
		// Up to 2000 frames with a 2 ms sleep each, then one last check so a timeout fails the
		// test.
		for (int i = 0; i < 2000 && !done (); i++) { Host.Frame (); Thread.Sleep (2); }
		Assert.True (done ());
	}

	[Fact]
	public void M7_news_image_shows_and_stops_time_then_opens_store_and_demo ()
	{
		string before = PlayerPrefs.GetString ("datetime");
		Menu ("mold", 3);
		Assert.Equal ("demo_movie_en", Get<UISprite> ("demo").spriteName);
		Assert.Equal ("download_en", Get<UISprite> ("download").spriteName);
		Assert.True (Find ("block_collider").activeInHierarchy);
		Assert.True (Find ("new_info_loading_img").activeInHierarchy);
		Host.Run (0.2f);
		Assert.False (AdMobManager.instance.shown);
		// The stored date must already be reset to now, within a minute, while the news is still
		// loading.
		Assert.True (DateTime.Now.Ticks - Convert.ToInt64 (PlayerPrefs.GetString ("datetime")) < TimeSpan.TicksPerMinute);
		server.Start ();
		Wait (() => Host.drawn.Count > 0);
		Assert.Equal (File.ReadAllBytes (Path.Combine (AppContext.BaseDirectory, "www", "_new", "news_en.png")), ((Texture2D)Host.drawn[0]).bytes);
		Assert.Equal (0, Time.timeScale);
		Assert.True (Find ("ngui_button").activeInHierarchy);
		Host.Click (Find ("new_download"));
		Find ("new_info_loading").SendMessage ("new_info_demo");
		Assert.Equal (new[] { index[3], index[5] }, Host.openedUrls);
	}

	[Fact]
	public void M7_news_by_japanese_and_device ()
	{
		Host.language = SystemLanguage.Japanese;
		Menu ("mold", 3, 0);
		Assert.Equal ("demo_movie", Get<UISprite> ("demo").spriteName);
		server.Start ();
		Wait (() => Host.drawn.Count > 0);
		Assert.Equal (File.ReadAllBytes (Path.Combine (AppContext.BaseDirectory, "www", "_new", "news_ja.png")), ((Texture2D)Host.drawn[0]).bytes);
		Host.Click (Find ("new_download"));
		// Switching device between the two download clicks makes them open different entries, 7
		// then 4, before entry 6 from the demo message.
		PlayerPrefs.SetInt ("device", 2);
		Host.Click (Find ("new_download"));
		Find ("new_info_loading").SendMessage ("new_info_demo");
		Assert.Equal (new[] { index[7], index[4], index[6] }, Host.openedUrls);
	}

	[Fact]
	public void M7_closes_when_the_server_is_down_or_the_title_is_the_same ()
	{
		// With the server stopped the popup must remove itself and restore ads, the block collider
		// and a time scale of 1.
		server.Stop ();
		Menu ("mold", 3);
		Wait (() => Find ("new_info") == null);
		Assert.True (AdMobManager.instance.shown);
		Assert.False (Find ("block_collider").activeInHierarchy);
		Assert.Equal (1, Time.timeScale);

		// A separate server for the title case; the test stops it itself because Dispose only
		// stops the instance server.
		NewsServer up = new NewsServer (Path.Combine (AppContext.BaseDirectory, "www"));
		Environment.SetEnvironmentVariable ("http_proxy", up.proxy);
		up.Start ();
		// A title equal to entry 8 closes the popup without drawing anything.
		Menu (index[8], 3);
		Wait (() => Find ("new_info") == null);
		up.Stop ();
		Assert.Empty (Host.drawn);
		Assert.True (AdMobManager.instance.shown);
	}

	[Fact]
	public void M7_no_popup_within_two_days ()
	{
		Menu ("mold", 1);
		Host.Frame ();
		Assert.Null (Find ("new_info"));
		Assert.True (AdMobManager.instance.shown);
	}
}
