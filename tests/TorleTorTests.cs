/*
 * Checks TorleTor against the server that ShopScene.Server starts and names in TORLETOR_SERVER. It
 * covers connecting, a Google Play login, storage in and out with a failure reaching onFailed, the
 * version reply, and a refused connection. Handlers are removed in finally because TorleTor's
 * events are static and would otherwise fire in later tests.
 */
using System;
using UnityEngine;
using Xunit;

public class TorleTorTests
{
	[Fact]
	public void J35_ConnectLoginAndStorageAgainstTheServerWithAnErrorReachingOnFailed()
	{
		TorleTorParameter login = null, stored = null, failed = null, version = null;
		Action<TorleTorParameter> onLogin = p => login = p, onStorageOut = p => stored = p, onFailed = p => failed = p, onVersion = p => version = p;
		TorleTor.onLogin += onLogin; TorleTor.onStorageOut += onStorageOut; TorleTor.onFailed += onFailed; TorleTor.onVersion += onVersion;
		try {
			using (ShopScene.Server()) {
				TorleTor.Connect(new GameObject("Net").transform, Environment.GetEnvironmentVariable("TORLETOR_SERVER"), "Mandalgo", "Mandalgo");
				World.Until(TorleTor.IsConnect);
				TorleTor.Login(DALLATRA_LINKAGE.GOOGLEPLAY, "g-1001", "Kim");
				World.Until(() => login != null);
				Assert.True(TorleTor.IsLinkageLogin(DALLATRA_LINKAGE.GOOGLEPLAY));

				// 3 are stored, so taking 5 fails in StorageOut; taking 2 succeeds and leaves 1.
				TorleTor.StorageIn("", "tire", 3);
				TorleTor.StorageOut("", "tire", 5);
				World.Until(() => failed != null);
				Assert.Equal("StorageOut", failed.Get("Function"));
				TorleTor.StorageOut("", "tire", 2);
				World.Until(() => stored != null);
				Assert.Equal("1", stored.Get("count"));

				TorleTor.SetVersion(1.1f);
				TorleTor.Version(1.1f);
				World.Until(() => version != null);
				// The reply reports 1.0 even though 1.1 was set.
				Assert.Equal("1.0", version.Get("Version"));
			}
		}
		finally { TorleTor.onLogin -= onLogin; TorleTor.onStorageOut -= onStorageOut; TorleTor.onFailed -= onFailed; TorleTor.onVersion -= onVersion; }
	}

	[Fact]
	public void AConnectionTheServerRefusesEndsInOnConnectFailed()
	{
		bool refused = false;
		Action onConnectFailed = () => refused = true;
		TorleTor.onConnectFailed += onConnectFailed;
		try {
			// The server is started and disposed at once, so its url has nothing listening.
			ShopScene.Server().Dispose();
			TorleTor.Connect(new GameObject("Net").transform, Environment.GetEnvironmentVariable("TORLETOR_SERVER"), "Mandalgo", "Mandalgo");
			World.Until(() => refused);
			Assert.False(TorleTor.IsConnect());
		}
		finally { TorleTor.onConnectFailed -= onConnectFailed; }
	}
}
