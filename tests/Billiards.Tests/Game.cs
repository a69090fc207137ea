using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.Modules.Lobby.Facebook;
using Assets.Scripts.Billiards.Modules.Lobby.Guest;
using Gamedesire.SGS;
using strange.extensions.context.impl;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Billiards.Tests
{
	// Starts the game as example/ does: the boot object with the root context view and the net updater,
	// the game-server stand-in fed by the test. Dispose ends it, so each test starts clean.
	public sealed class Game : IDisposable
	{
		/// <summary>
		/// Every object a test makes should hang under Boot, so that destroying it in Dispose
		/// removes them too.
		/// </summary>
		public readonly GameObject Boot;
		public readonly RootContext Context;
		// What the engine and DOTween stand-ins caught and logged: a test fails when its chain threw
		readonly List<string> exceptions = new List<string>();

		public Game()
		{
			Host.Reset();
			SocialClientWrapper.Reset();
			PlayerPrefs.DeleteAll();
			// Without this, the context made below would not be taken as the first one and would
			// sit beside the previous test's.
			strange.extensions.context.impl.Context.firstContext = null;
			// Subscribed before the boot objects exist, so exceptions thrown while booting are
			// caught too.
			Application.logMessageReceived += OnLog;
			Boot = new GameObject("Boot");
			Boot.AddComponent<RootContextView>();
			Boot.AddComponent<NetUpdater>();
			// The boot components start in these frames; only then is the context read.
			Host.Run(2);
			Context = (RootContext)Boot.GetComponent<RootContextView>().context;
		}

		// The web answer to a guest login: where the game server is and who the player is
		public const string GuestLogin = "{\"host\":\"127.0.0.1\",\"port\":\"4000\",\"user_id\":\"77\",\"sid\":\"s1\",\"group_id\":\"1\"," +
			"\"affiliate_id\":\"5\",\"use_count\":3,\"user_uid\":\"guest77\",\"country\":\"PL\"}";

		// A login button of the lobby's login screen, clicked
		public void ClickLogin<T>() where T : LoginButton
		{
			var button = new GameObject(typeof(T).Name);
			// The Button's target graphic is an Image, as on a real login button.
			button.AddComponent<UnityEngine.UI.Button>().image = button.AddComponent<UnityEngine.UI.Image>();
			button.AddComponent<T>();
			button.transform.SetParent(Boot.transform);
			// Two frames let the new components start before the click.
			Host.Run(2);
			button.GetComponent<T>().OnClick();
		}

		// A guest logs in, answered by a web site of the test's, until the game asks the server for its config
		public void LogInAsGuest()
		{
			// Only /guest/ addresses are answered; every other request gets a 404. The site stops
			// when the block ends, so later web requests find it gone.
			using (new WebSite(url => url.StartsWith("/guest/") ? GuestLogin : null))
			{
				ClickLogin<GuestLoginButton>();
				// The default of 600 frames at 5 ms apiece gives the login at least 3 s.
				Xunit.Assert.True(RunUntil(() => Sent("load_config").Any()));
			}
		}

		public T Get<T>(object name = null)
		{
			return Context.injectionBinder.GetInstance<T>(name);
		}

		public void Run(int frames = 5)
		{
			Host.Run(frames);
		}

		// A server message on a service ("gamestate", "table" or "cup"), delivered on the next frames.
		public void Feed(string service, string messageId, string json)
		{
			SocialClientWrapper.Feed(service, messageId, json);
			// Three frames, so the message is handled before the test goes on.
			Host.Run(3);
		}

		// Runs frames until the condition holds; WWW requests complete on their own threads, so frames are spaced.
		public bool RunUntil(Func<bool> condition, int frames = 600)
		{
			// The loop stops as soon as the condition holds; with frames 0 it only checks once.
			for (int i = 0; i < frames && !condition(); i++)
			{
				Host.Frame();
				System.Threading.Thread.Sleep(5);
			}
			// Checked once more, so a result that arrives during the last frame still counts.
			return condition();
		}

		public List<SocialClientWrapper.SentMessage> Sent(string messageId)
		{
			// This is a new list, filtered from every message sent since the last reset.
			return SocialClientWrapper.Sent.Where(m => m.MessageId == messageId).ToList();
		}

		public void Dispose()
		{
			// Destroy takes effect only at the end of a frame, so one frame runs while logging is
			// still subscribed and OnDestroy errors are caught.
			UnityEngine.Object.Destroy(Boot);
			Host.Run(1);
			// Tweens are killed so that none of them runs into the next test.
			DG.Tweening.DOTween.KillAll();
			Host.Reset();
			SocialClientWrapper.Reset();
			strange.extensions.context.impl.Context.firstContext = null;
			Application.logMessageReceived -= OnLog;
			// The assertion comes after every reset and the unsubscribe, so a failing test still
			// leaves a clean slate.
			Xunit.Assert.Empty(exceptions);
		}

		void OnLog(string message, string stackTrace, LogType type)
		{
			// an exception the engine stand-in logged, or one the DOTween stand-in caught in a tween or its callback
			if (type == LogType.Exception || type == LogType.Warning && message.StartsWith("DOTween: ")) exceptions.Add(message);
		}
	}
}

namespace Billiards.Tests
{
	// The maker's web endpoints, answered on this machine: the setting that WebAddress and WWW read points here.
	public sealed class WebSite : IDisposable
	{
		readonly System.Net.HttpListener listener = new System.Net.HttpListener();
		readonly List<string> requests = new List<string>();
		readonly List<string> posts = new List<string>(); // "url body" of each POST

		// Copies: the listener's thread adds to the lists while a test reads them
		public List<string> Requests { get { lock (requests) return new List<string>(requests); } }
		/// <summary>
		/// Both lists are guarded by the one lock on requests.
		/// </summary>
		public List<string> Posts { get { lock (requests) return new List<string>(posts); } }

		public WebSite(Func<string, string> answer)
		{
			// Port 0 makes the system pick a free port; the probe is stopped so that the
			// HttpListener can take it.
			var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string address = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(address);
			listener.Start();
			// Both the game's web address and WWW are pointed here. That must happen before any
			// request is made, because WWW reads the base when it is built.
			Assets.Scripts.Common.Helpers.WebAddress.BaseAddress = address;
			WWW.WebBase = address;
			System.Threading.Tasks.Task.Run(() =>
			{
				while (listener.IsListening)
				{
					System.Net.HttpListenerContext context;
					// GetContext throws once Dispose stops the listener; that ends this thread.
					try { context = listener.GetContext(); } catch { return; }
					string url = context.Request.RawUrl;
					lock (requests) requests.Add(url);
					if (context.Request.HasEntityBody)
						lock (requests) posts.Add(url + " " + new System.IO.StreamReader(context.Request.InputStream).ReadToEnd());
					// A null or empty answer gives an empty body, and so a 404.
					byte[] body = System.Text.Encoding.UTF8.GetBytes(answer(url) ?? "");
					context.Response.StatusCode = body.Length > 0 ? 200 : 404;
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
			});
		}

		// The analytics events that AnalyticsService posted ("data=<event>" to http://stats.example, which lands here)
		public List<JSON> Events()
		{
			// "/ data=" is a POST to the root path; Substring(7) drops those 7 characters, leaving
			// the url-encoded event.
			return Posts.Where(p => p.StartsWith("/ data=")).Select(p => new JSON(System.Net.WebUtility.UrlDecode(p.Substring(7)))).ToList();
		}

		public void Dispose()
		{
			listener.Stop();
		}
	}
}
