/*
 * Acts as a static client for a PHP game server, with all state kept in one shared tagData
 * instance. Connect normalizes the server address, builds every endpoint URL, attaches a
 * TorleTorHTTP component and posts the app name. Server replies come back through Receive, which
 * picks a handler or event from each reply's "Compile" value. A handshake comes first: a
 * ConnectAuthenticode reply is echoed to its own endpoint, and ConnectOK sets bConnect. Until
 * then, Receive drops other replies and _Function and Function refuse to post. Localize IDs, the
 * last update time and version strings are kept as small text files under
 * Application.persistentDataPath.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;

public class TorleTor
{
    /// <summary>
    /// Single shared state object read and written by every static method, so there is one
    /// connection per process; nothing here resets it apart from the flag cleared by Disconnect.
    /// </summary>
    public static tagData		data	= new tagData();
	
	/// <summary>
	/// Holds settings, derived endpoint URLs, the HTTP component, status flags and registered
	/// listeners; the URL fields stay null until Connect(Transform, ...) fills them.
	/// </summary>
	public class tagData
	{
		/// <summary>
		/// Written only through AutoUpdate(bool).
		/// </summary>
		public bool				AutoUpdate				= true;
		public string			app;
		/// <summary>
		/// Chooses which linkage the overloads without a Base argument use; GetLinkageBase maps
		/// MARKETPLACE to Market and anything else to Linkage.
		/// </summary>
		public DALLATRA_LINKAGE_BASE	Base;
		public DALLATRA_OS              OS;
        public DALLATRA_PLATFORM        Platform;
        public DALLATRA_LINKAGE         Market;
        public DALLATRA_LINKAGE         Linkage;
        /// <summary>
        /// Taken from the "linkage" field of a Login reply; IsLinkageLogin and
        /// GetLinkageBaseToString read it.
        /// </summary>
        public DALLATRA_LINKAGE         LoginLinkage;
        /// <summary>
        /// App version set by SetVersion and compared against the server's "Version" value in
        /// Version(TorleTorParameter).
        /// </summary>
        public float                fVersion;
		/// <summary>
		/// Normalized base address that always ends in "/"; relative names passed to _Function are
		/// resolved against it.
		/// </summary>
		public string			serverAddr;
		/// <summary>
		/// Scheme plus host only, derived by GetRoot; Function joins it with Root.
		/// </summary>
		public string			serverRoot;
		public string			Root;
		public string		    httpConnect;
        public string           httpConnectAuthenticode;
		public string			httpAccount;
		public string			httpLogin;
		public string			httpScore;
		public string			httpPurchase;
		public string			httpGetCash;
		public string			httpStorageIn;
		public string			httpStorageOut;
		public string			httpMarketLogin;
		public string			httpMemorize;
		public string			httpGetMemorize;
		public string			httpLocalizeRegister;
		public string			httpLocalizeLogin;
		public string			httpUpdate;
        public string           httpRank;
        public string           httpLoadRank;
        public string           httpVersion;
        public string           httpBuy;
        public string           httpGetPlatformInfo;
        public string           httpSendFriends;
        public string           httpLoadFriend;
        public string           httpPoint;
        public string           httpCash;
		/// <summary>
		/// Component that performs the posts, found or added by InitHTTP; any method that posts
		/// will throw a NullReferenceException if it is still null.
		/// </summary>
		public TorleTorHTTP		http;
		/// <summary>
		/// Set only by a ConnectOK reply and cleared only by Disconnect; it gates both outgoing
		/// requests and the handling of incoming replies.
		/// </summary>
		public bool				bConnect;
        public bool             bLogin;
        public bool             bMarket;
        public bool             bPacketEventLog;
        public bool             bLog;
        public TorleTorLanguage languageModule;

        /// <summary>
        /// Untyped list of TorleTorAssetBundleListener entries, offered ItemState replies in
        /// insertion order; duplicates are not filtered.
        /// </summary>
        public ArrayList                        AssetBundleListeners = new ArrayList();
        /// <summary>
        /// Generic reply listeners, kept free of duplicates by AddListener and called in
        /// registration order.
        /// </summary>
        public List<TorleTorEventListener>      EventListerners = new List<TorleTorEventListener>();
	}

#region event

    /// <summary>
    /// 接続に失敗した場合のイベント
    /// </summary>
    public static event System.Action onConnectFailed;
    /// <summary>
    /// Raised with the failed request for any HTTP error whose URL is not the Connect endpoint.
    /// </summary>
    public static event System.Action<UnityEngine.WWW> onProtocolError;
    /// <summary>
    /// Raised with the Compile name and parameters for every reply received while connected, before
    /// the specific handler runs.
    /// </summary>
    public static event System.Action<string, TorleTorParameter> onReceive;

    /// <summary>
    /// Raised once the server accepts the handshake with ConnectOK; requests sent through _Function
    /// work only after this point.
    /// </summary>
    public static event System.Action<TorleTorParameter> onConnect;
    public static event System.Action<TorleTorParameter> onLogin;
    public static event System.Action<TorleTorParameter> onFriend;
    public static event System.Action<TorleTorParameter> onMemorize;
    public static event System.Action<TorleTorParameter> onStorageIn;
    public static event System.Action<TorleTorParameter> onStorageOut;
    public static event System.Action<TorleTorParameter> onFailed;
    public static event System.Action<TorleTorParameter> onEcho;
    public static event System.Action<TorleTorParameter> onItemState;
    public static event System.Action<TorleTorParameter> onVersion;
    public static event System.Action<TorleTorParameter> onClientMessage;
    public static event System.Action<TorleTorParameter> onDebugMessage;
    public static event System.Action<TorleTorParameter> onPlatformInfo;
    public static event System.Action<TorleTorParameter> onPoint;
    public static event System.Action<TorleTorParameter> onCash;

#endregion

#region main

    /// <summary>
    /// サーバーに接続します
    /// </summary>
    /// <param name="transform">WWWクラスを扱うためTransformクラスを渡す</param>
    /// <param name="serveraddr">サーバーのアドレス(http://付き)</param>
    /// <param name="app">アプリケーション名</param>
    /// <param name="root">サーバー上のルートディレクトリ</param>
    public static void Connect(Transform transform, string serveraddr, string app, string root)
    {
		// Any null argument aborts without touching state, so no endpoint URLs are set and no
		// request is sent.
		if(transform == null) return;
		if(serveraddr == null) return;
		if(app == null) return;
		if(root == null) return;

		data.serverAddr		= serveraddr;
		if(!IsAbsoluteUrl(data.serverAddr)) {
			data.serverAddr		= "http://" + data.serverAddr;
		}
		if(!data.serverAddr.EndsWith("/")) {
			data.serverAddr		+= "/";
		}
		// Must run after the slash is appended; GetRoot keeps only the text up to the first "/"
		// after the scheme.
		data.serverRoot		= GetRoot(data.serverAddr);
		data.Root			= root;
		data.httpConnect	= data.serverAddr + "Connect.php";
        data.httpConnectAuthenticode = data.serverAddr + "ConnectAuthenticode.php";
		data.httpAccount	= data.serverAddr + "Account.php";
		data.httpLogin		= data.serverAddr + "Login.php";
		data.httpScore		= data.serverAddr + "Score.php";
		data.httpPurchase	= data.serverAddr + "Purchase.php";
		data.httpGetCash	= data.serverAddr + "GetCash.php";
		data.httpStorageIn	= data.serverAddr + "StorageIn.php";
		data.httpStorageOut	= data.serverAddr + "StorageOut.php";
		data.httpMarketLogin= data.serverAddr + "MarketLogin.php";
		data.httpMemorize	= data.serverAddr + "Memorize.php";
		data.httpGetMemorize= data.serverAddr + "GetMemorize.php";
		data.httpLocalizeRegister= data.serverAddr + "LocalizeRegister.php";
		data.httpLocalizeLogin	 = data.serverAddr + "LocalizeLogin.php";
		data.httpUpdate			= data.serverAddr + "Update.php";
        data.httpRank           = data.serverAddr + "Rank.php";
        data.httpLoadRank       = data.serverAddr + "LoadRank.php";
        data.httpVersion        = data.serverAddr + "Version.php";
        data.httpBuy            = data.serverAddr + "Buy.php";
        data.httpGetPlatformInfo = data.serverAddr + "GetPlatformInfo.php";
        data.httpSendFriends     = data.serverAddr + "SendFriends.php";
        data.httpLoadFriend      = data.serverAddr + "LoadFriend.php";
        data.httpPoint           = data.serverAddr + "Point.php";
        data.httpCash = data.serverAddr + "Cash.php";

        // The encoder is seeded only when all four EncodeBit entries are still zero, so values set
        // earlier by other code are kept.
        if(TorleTorFunc.EncodeBit[0] == 0 && TorleTorFunc.EncodeBit[1] == 0 && TorleTorFunc.EncodeBit[2] == 0 && TorleTorFunc.EncodeBit[3] == 0) {
            TorleTorFunc.InitEncodeBit(157, 50, 115, 211);
        }

        // The HTTP component has to exist before Connect() posts through data.http.
        InitHTTP( transform );

        // Stored before Connect() because the parameterless overload reads data.app.
        data.app         = app;

        Connect();
    }
    /// <summary>
    /// 再接続時に使います
    /// </summary>
    public static void Connect()
    {
        // Posts straight to data.http instead of going through _Function, because bConnect is
        // still false during the handshake and _Function would refuse. Calling this before the
        // first Connect(Transform, ...) leaves data.http null and throws.
        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("app", TorleTorFunc.encode(data.app));
        // Sent as plain text, unlike the app name, which goes through TorleTorFunc.encode.
        post.Register("Platform", Application.platform.ToString());

        data.http.Post(data.httpConnect, post);
    }
    /// <summary>
    /// バージョンを設定する
    /// </summary>
    /// <param name="value"></param>
    public static void SetVersion(float value)
    {
        // Used only by Version(TorleTorParameter) when it compares against the server version, so
        // it should be set before Connect.
        data.fVersion = value;
    }
    /// <summary>
    /// プラットフォームを設定する
    /// </summary>
    /// <param name="Base"></param>
    /// <param name="OS"></param>
    /// <param name="Platform"></param>
    /// <param name="Market"></param>
    /// <param name="Linkage"></param>
    public static void SetPlatform(DALLATRA_LINKAGE_BASE Base, DALLATRA_OS OS, DALLATRA_PLATFORM Platform, DALLATRA_LINKAGE Market, DALLATRA_LINKAGE Linkage)
    {
        // Only stores the values; requests read them when they are built, so later calls pick up
        // changes.
        data.Base       = Base;
        data.OS         = OS;
        data.Platform   = Platform;
        data.Market     = Market;
        data.Linkage    = Linkage;
    }
    /// <summary>
    /// HTTPクラスへ登録されているので使わない！
    /// 受信した瞬間に文字列を解析します
    /// </summary>
    /// <param name="col"></param>
    public static void Receive( TorleTorParameter col )
    {
        if (col == null) return;

        // The reply type that selects the handler below; an unknown or missing Compile value
        // matches no branch and is ignored.
        string		compile	    = col.Get("Compile");

        // While connected, every reply is logged if enabled and passed to the generic events and
        // listeners first. A listener returning true stops only the other listeners, not the
        // specific handling that follows.
        if(data.bConnect) {
            if(data.bPacketEventLog) {
                Debug.LogWarning(col.GetEcho());
            }
            _OnReceive( compile, col );
        }

        // サーバー認証
        if(TorleTorFunc.IsEquals(compile, "ConnectAuthenticode")) {
            TorleTorHTTPPost	post	= new TorleTorHTTPPost();
            post.Register("Authenticode", TorleTorFunc.encode(col.Get("Authenticode")));

            data.http.Post(data.httpConnectAuthenticode, post);

            return;

        // サーバー認証成功
        } else if(TorleTorFunc.IsEquals(compile, "ConnectOK")) {
            // Handshake step 2: from here on, replies are dispatched and _Function posts requests.
            data.bConnect = true;

            if (onConnect != null) onConnect(col);
            return;

        // ---未接続中は受け付けない---
        } else if(data.bConnect == false) {
            // Replies other than the two handshake types are dropped until the connection is
            // confirmed.
            return;
        }

        // バージョン
        if(TorleTorFunc.IsEquals(compile, "Version")) {
            Version( col );
            return;

        // アップデート時間
        } else if(TorleTorFunc.IsEquals(compile, "UpdateTime")) {
            // Convert.ToInt32 throws on non-numeric text and turns a null string into 0; the value
            // is written to the LastUpdate file.
            UpdateTime( Convert.ToInt32( col.Get("UpdateTime") ) );

            return;

        // ---ログイン---
        } else if(TorleTorFunc.IsEquals(compile, "Login")) {
            // The server-side linkage string is converted back to the enum and remembered, so
            // Memorize calls with Base NOTHING use it.
            data.LoginLinkage   = TorleTorFunc.StringToLinkage(col.Get("linkage"));
            data.bLogin = true;
            if(onLogin != null) onLogin(col);
            return;

        // マーケットへのログインが成功
        } else if(TorleTorFunc.IsEquals(compile, "SetMarket")) {
            // No event is raised; callers can only poll this through IsMarketLogin or IsCheckIn.
            data.bMarket        = true;
            return;

        // フレンドの情報
        } else if(TorleTorFunc.IsEquals(compile, "Friend")) {
            if(onFriend != null) onFriend(col);
            return;

        // ---Cash---
        } else if(TorleTorFunc.IsEquals(compile, "Cash")) {
            if(onCash != null) onCash(col);
            return;

        // ---データ保存読み込み---
        } else if(TorleTorFunc.IsEquals(compile, "Memorize")) {
            if(onMemorize != null) onMemorize(col);
            return;

        // ---インベントリイン---
        } else if(TorleTorFunc.IsEquals(compile, "StorageIn")) {
            if(onStorageIn != null) onStorageIn(col);
            return;

        // ---インベントリアウト---
        } else if(TorleTorFunc.IsEquals(compile, "StorageOut")) {
            if(onStorageOut != null) onStorageOut(col);
            return;

        // ---ローカライズIDを登録---
        } else if(TorleTorFunc.IsEquals(compile, "LocalizeRegister")) {
            // The server has issued a new localize ID; it overwrites the local ID file so the next
            // LocalizeLogin sends it.
            LocalizeUpdate( col.Get("LocalizeID") );
            return;

        // ---ローカライズに失敗---
        } else if(TorleTorFunc.IsEquals(compile, "LocalizeIDNotFound")) {
            // The server did not know the stored ID, so a fresh registration is requested, which
            // leads back to a LocalizeRegister reply.
            LocalizeRegister();
            return;

        // エラー
        } else if(TorleTorFunc.IsEquals(compile, "Failed")) {
            if(onFailed != null) onFailed(col);
            return;

        // おうむ返し
        } else if(TorleTorFunc.IsEquals(compile, "Echo")) {
            if(onEcho != null) onEcho(col);
            return;
        }
        // オブジェクト
        if(TorleTorFunc.IsEquals(compile, "ItemState")) {
            // Assetbundleに引き渡す
            if(eventItemState(col)) return;
            // Raised only when no asset-bundle listener has claimed the item.
            if(onItemState != null) onItemState(col);
            return;

        // ランゲージ
        } else if(TorleTorFunc.IsEquals(compile, "Language")) {
            // Forwarded to the registered TorleTorLanguage module, or ignored when there is none.
            onLanguage(col);
            return;
        }
        // クライアントメッセージ
        if(TorleTorFunc.IsEquals(compile, "ClientMessage")) {
            if(onClientMessage != null) onClientMessage(col);
            return;

        // デバッグメッセージ
        } else if(TorleTorFunc.IsEquals(compile, "DebugMessage")) {
            if(onDebugMessage != null) onDebugMessage(col);
            return;
        }
        // プラットフォーム情報
        if(TorleTorFunc.IsEquals(compile, "PlatformInfo")) {
            if(onPlatformInfo != null) onPlatformInfo(col);
            return;
        }
        // Point
        if(TorleTorFunc.IsEquals(compile, "Point")) {
            if(onPoint != null) onPoint(col);
            return;
        }
    }

    /// <summary>
    /// デリゲートとイベントで通知するコールバック
    /// </summary>
    /// <param name="compile"></param>
    /// <param name="col"></param>
    public static void _OnReceive( string compile, TorleTorParameter col )
    {
		// Either argument being null skips the event and all listeners.
		if(compile == null) return;
		if(col == null) return;
        
        // イベント
        if(onReceive != null) onReceive(compile, col);

        // EventListener
        foreach( TorleTorEventListener listener in data.EventListerners )
        {
            // Listeners run in the order they were added; the first to return true stops the rest.
            if(listener.onReceive(compile, col)) return;
        }
    }
    /// <summary>
    /// 通信モジュールを初期化する
    /// </summary>
    /// <param name="transform"></param>
    public static void InitHTTP(Transform transform)
    {
        // A null transform leaves data.http unchanged.
        if(transform == null) return;

        // Only the first call takes effect, so a later Connect with a different transform keeps
        // the component already attached.
        if(data.http == null) {
            // Reuses an existing TorleTorHTTP on the object rather than adding a second one.
            if(transform.GetComponent( typeof(TorleTorHTTP) )) {
                data.http   = transform.GetComponent( typeof(TorleTorHTTP) ) as TorleTorHTTP;

            } else {
                data.http   = transform.gameObject.AddComponent( typeof(TorleTorHTTP) ) as TorleTorHTTP;
            }
        }
    }
#endregion


#region Function

    /// <summary>
    /// ログ機能
    /// </summary>
    /// <param name="log"></param>
    public static void SetLog(bool log)
    {
        // Only stores the flag; its use is left to other code.
        data.bLog = log;
    }
    /// <summary>
    /// パケットイベントログ
    /// </summary>
    /// <param name="value"></param>
    public static void SetPacketEventLog(bool value)
    {
        // When set, Receive logs each reply's echo text as a warning, but only while connected.
        data.bPacketEventLog = value;
    }
#region login
    /// <summary>
    /// 認証付きログイン：リンケージ / id
    /// </summary>
    /// <param name="linkage"></param>
    /// <param name="id"></param>
    /// <param name="name"></param>
    public static void Login(DALLATRA_LINKAGE linkage, string id, string name, bool integrate = true)
    {
        // Null checks only; blank strings are caught by the string overload, which this delegates
        // to.
        if(id == null) return;
        if(name == null) return;

        Login( linkage.ToString(), id, name, integrate );
    }
    /// <summary>
    /// 認証付きログイン：文字
    /// </summary>
    /// <param name="linkage"></param>
    /// <param name="id"></param>
    /// <param name="name"></param>
    public static void Login(string linkage, string id, string name, bool integrate = true)
    {
        if(linkage == null) return;
        // A blank id aborts, while a blank name is replaced by the id, so the server always gets a
        // non-empty name.
        if(TorleTorFunc.IsBlank(id)) return;
        if(TorleTorFunc.IsBlank(name)) name = id;

        // The five fields are packed into one JSON object, encoded and sent as the single "hash"
        // field rather than as separate form fields.
        Hashtable table = new Hashtable();
        table.Add("linkage", linkage);
        table.Add("id", id);
        table.Add("name", name);
        // The device language name and the integrate flag are sent as text, for example "True" or
        // "False" for the flag.
        table.Add("language", Application.systemLanguage.ToString());
        table.Add("integrate", integrate.ToString());

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("hash", TorleTorFunc.encode( table.toJson() ));

        // Goes through _Function, so it is dropped with a log line when not connected; a
        // successful Login reply sets bLogin and LoginLinkage.
        _Function(data.httpLogin, post);
    }
#endregion

#region Check

    /// <summary>
    /// リンケージと接続しているか
    /// </summary>
    /// <returns></returns>
    public static bool IsLinkage()
    {
        // Checks the configured Linkage from SetPlatform, not what the server reported at login.
        if(data.Linkage != DALLATRA_LINKAGE.NOTHING) return true;
        return false;
    }
    /// <summary>
    /// リンケージでログインしているか
    /// </summary>
    /// <returns></returns>
    public static bool IsLinkageLogin()
    {
        // True once a Login reply reported a linkage other than NOTHING.
        if(data.LoginLinkage != DALLATRA_LINKAGE.NOTHING) return true;
        return false;
    }
    /// <summary>
    /// 指定のリンケージでログインしているか
    /// </summary>
    /// <param name="linkage">リンケージ名</param>
    /// <returns></returns>
    public static bool IsLinkageLogin(DALLATRA_LINKAGE linkage)
    {
        if(data.LoginLinkage == linkage) return true;
        return false;
    }
    /// <summary>
    /// サーバーに接続しているか
    /// </summary>
    /// <returns></returns>
    public static bool IsConnect()
    {
        return data.bConnect;
    }
    /// <summary>
    /// ログインしているか
    /// </summary>
    /// <returns></returns>
    public static bool IsLogin()
    {
        return data.bLogin;
    }
    /// <summary>
    /// マーケットにログオンしているか
    /// </summary>
    /// <returns></returns>
    public static bool IsMarketLogin()
    {
        return data.bMarket;
    }
    /// <summary>
    /// チェックインしているか：ログイン/マーケットのログイン
    /// </summary>
    /// <returns></returns>
    public static bool IsCheckIn()
    {
        // True after either a Login reply or a SetMarket reply has been received.
        if(IsLogin() || IsMarketLogin()) return true;
        return false;
    }
#endregion
#region Score

    /// <summary>
    /// 送信：スコア
    /// </summary>
    /// <param name="score"></param>
    public static void Score(int score)
    {
        // Uses the Base set by SetPlatform.
        Score(data.Base, score);
    }
    /// <summary>
    /// 送信：スコア / リンケージベース
    /// </summary>
    /// <param name="Base"></param>
    /// <param name="score"></param>
    public static void Score(DALLATRA_LINKAGE_BASE Base, int score)
    {
        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        // The linkage sent is Market when Base is MARKETPLACE and Linkage for any other Base,
        // NOTHING included; the Memorize calls handle NOTHING differently.
        post.Register("linkage", TorleTorFunc.encode(GetLinkageBase(Base).ToString()));
        post.Register("score", TorleTorFunc.encode(score.ToString()));

        _Function(data.httpScore, post);
    }
#endregion

#region Purchase / GetCash
    /// <summary>
    /// 送信：課金情報 / サーバー課金
    /// </summary>
    /// <param name="market"></param>
    /// <param name="marketId"></param>
    public static void Purchase(DALLATRA_LINKAGE market, string marketId, string purchase, string receipt, DALLATRA_PURCHASE_TYPE type, DALLATRA_CURRENCY currency, float price)
    {
		// Only purchase is checked; marketId and receipt go to encode whatever their value.
		if(purchase == null) return;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("market", TorleTorFunc.encode(market.ToString()));
        post.Register("marketId", TorleTorFunc.encode(marketId));
        post.Register("purchase", TorleTorFunc.encode(purchase));
        post.Register("receipt", TorleTorFunc.encode(receipt));
        post.Register("type", TorleTorFunc.encode(type.ToString()));
        post.Register("currency", TorleTorFunc.encode(currency.ToString()));
        // float.ToString uses the current culture, so the decimal separator sent can differ
        // between devices.
        post.Register("price", TorleTorFunc.encode(price.ToString()));
        post.Register("language", TorleTorFunc.encode(Application.systemLanguage.ToString()));

        _Function(data.httpPurchase, post);
    }
    /// <summary>
    /// キャッシュを取得する
    /// </summary>
    public static void GetCash()
    {
        // Sends no fields; the reply to this request is not matched by name in Receive.
        TorleTorHTTPPost	post	= new TorleTorHTTPPost();

        _Function(data.httpGetCash, post);
    }
#endregion
#region Inventry
    /// <summary>
    /// 送信：インベントリイン / サーバー課金
    /// </summary>
    /// <param name="instance"></param>
    /// <param name="item"></param>
    /// <param name="count"></param>
    public static void StorageIn(string instance, string item, int count)
    {
        StorageIn( data.Base, instance, item, count );
    }
    /// <summary>
    /// 送信：インベントリイン　リンケージベース
    /// </summary>
    /// <param name="Base"></param>
    /// <param name="instance"></param>
    /// <param name="item"></param>
    /// <param name="count"></param>
    public static void StorageIn(DALLATRA_LINKAGE_BASE Base, string instance, string item, int count)
    {
        // A null instance is sent as an empty string, while a null item or a count below 1 drops
        // the request.
        if(instance == null) instance = string.Empty;
        if(item == null) return;
		if(count < 1) return;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("linkage", TorleTorFunc.encode(GetLinkageBase(Base).ToString()));
        post.Register("instance", TorleTorFunc.encode(instance.ToString()));
        post.Register("item", TorleTorFunc.encode(item.ToString()));
        post.Register("count", TorleTorFunc.encode(count.ToString()));

        _Function(data.httpStorageIn, post);
    }
    /// <summary>
    /// 送信：インベントリアウト / サーバー課金
    /// </summary>
    /// <param name="instance"></param>
    /// <param name="item"></param>
    /// <param name="count"></param>
    public static void StorageOut(string instance, string item, int count)
    {
        StorageOut( data.Base, instance, item, count );
    }
    /// <summary>
    /// 送信：インベントリアウト　リンケージベース
    /// </summary>
    /// <param name="Base"></param>
    /// <param name="instance"></param>
    /// <param name="item"></param>
    /// <param name="count"></param>
    public static void StorageOut(DALLATRA_LINKAGE_BASE Base, string instance, string item, int count)
    {
        // Same checks as StorageIn: a null instance becomes empty, and a null item or a count
        // below 1 sends nothing.
        if(instance == null) instance = string.Empty;
        if(item == null) return;
		if(count < 1) return;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("linkage", TorleTorFunc.encode(GetLinkageBase(Base).ToString()));
        post.Register("instance", TorleTorFunc.encode(instance.ToString()));
        post.Register("item", TorleTorFunc.encode(item.ToString()));
        post.Register("count", TorleTorFunc.encode(count.ToString()));

        _Function(data.httpStorageOut, post);
    }
#endregion
#region MarketLogin
    /// <summary>
    /// 送信：マーケットログイン
    /// </summary>
    /// <param name="market"></param>
    /// <param name="id"></param>
    public static void MarketLogin(DALLATRA_LINKAGE market, string id)
    {
        // A market of NOTHING or a null id sends nothing; a successful reply is a SetMarket that
        // sets bMarket.
        if(market == DALLATRA_LINKAGE.NOTHING) return;
        if(id == null) return;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("market", TorleTorFunc.encode(market.ToString()));
        post.Register("id", TorleTorFunc.encode(id.ToString()));
        post.Register("language", TorleTorFunc.encode(Application.systemLanguage.ToString()));

        _Function(data.httpMarketLogin, post);
    }
#endregion
#region Memorize
    /// <summary>
    /// Stores one named value on the server under the current default Base.
    /// </summary>
    public static void Memorize(string column, string value)
    {
        Memorize(data.Base, column, value);
    }
    public static void Memorize(DALLATRA_LINKAGE_BASE Base, string column, string value)
    {
		if(column == null) return;
        // A null value is stored as an empty string; a null column aborts.
        if(value == null) value = string.Empty;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        // The linkage comes from GetLinkageBaseToString, so Base NOTHING uses the linkage reported
        // at login.
        post.Register("linkage", TorleTorFunc.encode( GetLinkageBaseToString(Base) ));
        post.Register("column", TorleTorFunc.encode(column.ToString()));
        post.Register("value", TorleTorFunc.encode(value.ToString()));

        _Function(data.httpMemorize, post);
    }
    /// <summary>
    /// For example, with Base NOTHING after a Login reply with some linkage, that linkage's name is
    /// returned; any other Base goes through GetLinkageBase.
    /// </summary>
    public static string GetLinkageBaseToString(DALLATRA_LINKAGE_BASE Base)
    {
        if(Base == DALLATRA_LINKAGE_BASE.NOTHING) return data.LoginLinkage.ToString();
        else                    return GetLinkageBase(Base).ToString();
    }
    /// <summary>
    /// MARKETPLACE maps to Market and every other value, NOTHING included, maps to Linkage.
    /// </summary>
    public static DALLATRA_LINKAGE GetLinkageBase(DALLATRA_LINKAGE_BASE Base)
    {
        switch(Base) {
        case DALLATRA_LINKAGE_BASE.MARKETPLACE: return data.Market;
        default:                            return data.Linkage;
        }
    }

    /// <summary>
    /// Asks the server for a stored column; the value comes back in a Memorize reply.
    /// </summary>
    public static void GetMemorize(string column)
    {
        GetMemorize(data.Base, column);
    }
    /// <summary>
    /// Uses the same linkage rule as Memorize, so reads and writes with the same Base address the
    /// same record.
    /// </summary>
    public static void GetMemorize(DALLATRA_LINKAGE_BASE Base, string column)
    {
		if(column == null) return;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("linkage", TorleTorFunc.encode(GetLinkageBaseToString(Base)));
        post.Register("column", TorleTorFunc.encode(column.ToString()));

        _Function(data.httpGetMemorize, post);
    }
#endregion

#region フォルダ参照

    /// <summary>
    /// 絶対フォルダファイルを参照
    /// </summary>
    /// <param name="file"></param>
    /// <param name="post"></param>
    public static void _Function(string file, TorleTorHTTPPost post=null)
    {
        // A null name sends nothing and logs nothing.
        if(file == null) return;

        string uri = null;

        // A full URL is used as it is; a bare name like LoadStorage becomes serverAddr plus
        // LoadStorage.php.
        if(IsAbsoluteUrl(file)) {
            uri = file;
        } else {
            uri = data.serverAddr + file + ".php";
        }

        // There is no queue: requests made before ConnectOK or after Disconnect are only logged
        // and then lost.
        if(data.bConnect) {
            data.http.Post(uri, post);
        } else {
            Debug.Log("Not Connect => " + uri);
        }
    }
    /// <summary>
    /// ルートディレクトリファイルを参照
    /// </summary>
    /// <param name="file"></param>
    /// <param name="post"></param>
    public static void Function(string file, TorleTorHTTPPost post=null)
    {
        // Same as _Function except that relative names resolve under serverRoot plus Root.
        if(file == null) return;

        string uri = null;

        if(IsAbsoluteUrl(file)) {
            uri = file;
        } else {
            // For example, with Root "app" and name "Shop", the URL is the host root plus
            // app/Shop.php, whatever path serverAddr had.
            uri = data.serverRoot + data.Root + "/" + file + ".php";
        }

        if(data.bConnect) {
            data.http.Post(uri, post);
        } else {
            Debug.Log("Not Connect => " + uri);
        }
    }
    /// <summary>
    /// Reduces an address to scheme plus host and a trailing slash. For example, host/game/ under
    /// http gives the scheme plus host/, and https addresses keep their scheme.
    /// </summary>
    static string GetRoot(string address)
    {
		if(address == null) return null;
        string		scheme	= "http://";
        string		text	= address;
        if(address.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
            scheme	= address.Substring(0, "https://".Length);
            text	= address.Substring(scheme.Length);
        } else {
            // Non-https input has its http scheme prefix removed by a case-sensitive Replace; the
            // scheme added back is always lower-case http.
            text	= address.Replace("http://", string.Empty);
        }
        string[]	table	= text.Split('/');
        // Split always returns at least one element, so this branch always returns the first
        // segment.
        if(table.Length > 0) {
            return scheme + table[0] + "/";
        } else {
            return address;
        }
    }
    /// <summary>
    /// A case-insensitive prefix check; null counts as not absolute.
    /// </summary>
    static bool IsAbsoluteUrl(string address)
    {
        if(address == null) return false;
        return address.StartsWith("http://", StringComparison.OrdinalIgnoreCase)
            || address.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
    }

#endregion

#region ローカライズ

    static string GetLocalizeFilePath()
    {
    	// Text file holding the localize ID issued by the server.
    	return Application.persistentDataPath + "/localize.id";
    }
    static string GetLastUpdateTimeFilePath()
    {
    	// Text file holding the last UpdateTime value as a decimal integer.
    	return Application.persistentDataPath + "/LastUpdate";
    }
    static string GetSetupVersionFilePath()
    {
    	// Text file holding the last-write time of Application.dataPath as text, used to detect a
    	// reinstalled app.
    	return Application.persistentDataPath + "/setupVersion";
    }
    static string GetVersionFilePath()
    {
    	// Text file holding the raw Version string last accepted from the server.
    	return Application.persistentDataPath + "/version";
    }
    /// <summary>
    /// IDの確認、新規の場合はRegisterを送信する
    /// </summary>
    public static void LocalizeLogin()
    {
        // Entry point of the localize flow: a stored ID is sent for login, and with no file a new
        // ID is requested.
        string      filepath    = GetLocalizeFilePath();

        if(File.Exists(filepath)) {
            LocalizeLogin( LoadLocalizeID(filepath) );

        } else {
            LocalizeRegister();
        }
    }
    /// <summary>
    /// ローカリゼーションIDを読み込む
    /// </summary>
    /// <param name="filepath">読み込むファイルパス / nullの場合は自動で設定する</param>
    /// <returns>読み込んだLocalizationID</returns>
    static string LoadLocalizeID(string filepath)
    {
        // A null path falls back to the default ID file.
        if(filepath == null)   filepath    = GetLocalizeFilePath();
        if(filepath == null) return null;

        string          id      = null;

        // The whole file is returned as-is, with no trimming, so any trailing whitespace becomes
        // part of the ID.
        StreamReader    file    = File.OpenText( filepath );
        if(file != null) {
            id = file.ReadToEnd();
        }
        file.Close();
        file    = null;

        return id;
    }
    /// <summary>
    /// ローカライズ情報を最新に更新
    /// </summary>
    /// <param name="id"></param>
    static void LocalizeUpdate(string id)
    {
    	// A reply without LocalizeID leaves the stored file untouched.
    	if(id == null) return;

        string      filepath    = GetLocalizeFilePath();

        TorleTorFunc.Log("(LocalizeRegister : " + id + ")");

        // CreateText replaces any existing file, so only the newest ID is kept.
        StreamWriter    file    = File.CreateText(filepath);
        if(file != null) {
            file.Write(id);
        }
        file.Close();
        file    = null;
    }
    /// <summary>
    /// ローカライズ情報を生成
    /// </summary>
    static void LocalizeRegister()
    {
        // Sends no fields; the server answers with a LocalizeRegister reply carrying the new ID.
        _Function(data.httpLocalizeRegister, null);
    }
    /// <summary>
    /// ローカライズ情報をサーバーへ受信するポスト
    /// </summary>
    /// <param name="id">新規で受信したローカライズID</param>
    static void LocalizeLogin( string id )
    {
    	// A null ID sends nothing.
    	if(id == null) return;

        TorleTorHTTPPost    post    = new TorleTorHTTPPost();
        post.Register("id", TorleTorFunc.encode(id));

        _Function(data.httpLocalizeLogin, post);
    }
#endregion
#region Update

    /// <summary>
    /// 更新時間を更新
    /// </summary>
    /// <param name="LastUpdateTime"></param>
    public static void Update(int LastUpdateTime)
    {
        // The timestamp is sent encoded as LastTime; Version(TorleTorParameter) passes 0 when a
        // forced refresh is wanted, or the stored value otherwise.
        TorleTorHTTPPost    post    = new TorleTorHTTPPost();
        post.Register("LastTime", TorleTorFunc.encode(LastUpdateTime.ToString()));

        _Function(data.httpUpdate, post);
    }
    /// <summary>
    /// 保存処理：アプリケーションの最終更新時間
    /// </summary>
    /// <param name="UpdateTime"></param>
    static void UpdateTime(int UpdateTime)
    {
        // Called from Receive when an UpdateTime reply arrives; it overwrites the previous value.
        string      filepath    = GetLastUpdateTimeFilePath();

        TorleTorFunc.Log("(LastUpdate : " + UpdateTime + ")");

        // StreamWriter.Write(int) writes the decimal text, which LoadUpdateTime parses back with
        // Convert.ToInt32.
        StreamWriter    file    = File.CreateText(filepath);
        if(file != null) {
            file.Write(UpdateTime);
        }
        file.Close();
        file    = null;
    }

    /// <summary>
    /// アプリケーション最終更新時間を取得
    /// </summary>
    /// <returns></returns>
    static int LoadUpdateTime()
    {
        // Returns 0 when no time has been stored yet, the same value used for a forced refresh.
        if(!File.Exists(GetLastUpdateTimeFilePath())) return 0;

        int          date    = 0;

        StreamReader    file    = File.OpenText( GetLastUpdateTimeFilePath() );
        if(file != null) {
            date = Convert.ToInt32( file.ReadToEnd() );
        }
        file.Close();
        file    = null;

        return date;
    }
#endregion
#region Rank

    /// <summary>
    /// Sends a rank entry; the division and numbers are registered as plain text without
    /// TorleTorFunc.encode.
    /// </summary>
    public static void Rank(string division, int Score, float fTime)
    {
        if(division == null) return;

        // Splits fTime into its whole part and its fraction times 60, both truncated; for example,
        // 2.5 gives 2 and 30.
        int TimeMinute      = (int)(fTime);
        int TimeMilliSecond = (int)((fTime-(int)fTime)*60);

        TorleTorHTTPPost    post    = new TorleTorHTTPPost();
        post.Register("division", division);
        post.Register("score", Score.ToString());
        post.Register("time", TimeMinute.ToString());
        post.Register("milliSecond", TimeMilliSecond.ToString());

        _Function(data.httpRank, post);
    }
    /// <summary>
    /// ランキングロード
    /// </summary>
    /// <param name="division"></param>
    public static void LoadRank(string division)
    {
        // Not null-checked, unlike Rank; the division is passed to Register as it is.
        TorleTorHTTPPost    post    = new TorleTorHTTPPost();
        post.Register("division", division);

        _Function(data.httpLoadRank, post);
    }
#endregion

#region Dataフォルダアップデート

    /// <summary>
    /// Dataフォルダの情報を最新へ
    /// </summary>
    /// <param name="version"></param>
    public static void Version(float version)
    {
        // Asks the server for its data version; the Version reply is handled by the
        // TorleTorParameter overload.
        TorleTorHTTPPost    post    = new TorleTorHTTPPost();
        post.Register("version", version.ToString());

        _Function(data.httpVersion, post);
    }
    /// <summary>
    /// バージョンを読み込む
    /// </summary>
    /// <returns></returns>
    static float LoadVersion() {
        // No file means 0, and blank content also gives 0.
        if(!File.Exists(GetVersionFilePath())) return 0.0f;

        float        version = 0.0f;

        StreamReader    file    = File.OpenText( GetVersionFilePath() );
        if(file != null) {
            string      text        = file.ReadToEnd();
            if(TorleTorFunc.IsBlank(text)) {
                version = 0.0f;
            } else {
                // Convert.ToSingle parses with the current culture and throws on text it cannot
                // read.
                version = Convert.ToSingle( text );
            }
        }
        file.Close();
        file    = null;

        return version;
    }
    /// <summary>
    /// バージョンを保存
    /// </summary>
    /// <param name="version"></param>
    static void SaveVersion(string version)
    {
        // Stores the server's raw string, which LoadVersion later parses for comparison.
        if(version == null) return;

        StreamWriter    file    = File.CreateText(GetVersionFilePath());
        if(file != null) {
            file.Write(version);
        }
        file.Close();
        file    = null;
    }

    /// <summary>
    /// アプリケーションのセットアップ情報
    /// </summary>
    /// <returns></returns>
    static string LoadSetupVersion() {
        // Returns null when nothing has been stored, so the first run as a player always differs
        // and forces an update.
        if(!File.Exists(GetSetupVersionFilePath())) return null;

        string       version = null;

        StreamReader    file    = File.OpenText( GetSetupVersionFilePath() );
        if(file != null) {
            version = file.ReadToEnd();
        }
        file.Close();
        file    = null;

        return version;
    }
    /// <summary>
    /// Overwrites the stored setup marker with the given text; a null value is not written.
    /// </summary>
    static void SaveSetupVersion(string version)
    {
        if(version == null) return;

        StreamWriter    file    = File.CreateText(GetSetupVersionFilePath());
        if(file != null) {
            file.Write(version);
        }
        file.Close();
        file    = null;
    }
    /// <summary>
    /// iPhoneのアプリケーションのバージョンをコンフィグと確認する
    /// </summary>
    /// <param name="col"></param>
    static void Version(TorleTorParameter col)
    {
        // Picks which Update request to send, then raises onVersion if the app version differs
        // from the server's.
        if(col == null) return;

        // サーバーのファイルが更新されているか
        if(data.fVersion >= col.GetFloat("Version")  &&  LoadVersion() != col.GetFloat("Version")) {
            // 更新情報取得
            SaveVersion( col.Get("Version") );
            // 0 is sent instead of the stored time so the server is asked for everything.
            Update( 0 );
        } else {

            // アプリケーションが更新されているか
            if(Application.isPlayer) {
                // Outside the editor, a change in the last-write time of Application.dataPath
                // compared with the stored string is treated as a reinstall, which forces
                // Update(0) and stores the new time.
                if(File.GetLastWriteTime( Application.dataPath ).ToString() != LoadSetupVersion()) {
                    // 更新情報取得
                    SaveSetupVersion( File.GetLastWriteTime( Application.dataPath ).ToString() );
                    // Same forced refresh as a data-version change.
                    Update( 0 );
                } else {
                    // 通常の更新情報確認
                    Update( LoadUpdateTime() );
                }
            } else {
                // 通常の更新情報確認
                Update( LoadUpdateTime() );
            }
        }

        // Fires whenever the versions are unequal, in either direction; in the example above, 1.2
        // against 1.1 fires it.
        if(data.fVersion != col.GetFloat("Version"))   if(onVersion != null) onVersion(col);
    }

#endregion

    /// <summary>
    /// Httpのエラーリターン
    /// </summary>
    /// <param name="www"></param>
    public static void HttpError(WWW www)
    {
        // Meant to be called with the failed request; a null request is ignored.
        if(www == null) return;

        // コネクトエラー
        if(www.url == data.httpConnect) {
            // Matched by exact URL, so only the initial Connect.php post raises onConnectFailed;
            // the Authenticode step's failure goes to ProtocolError.
            if(onConnectFailed != null) onConnectFailed();
            return;
        }
        // Any other page's failure goes on as a protocol error.
        ProtocolError(www);
    }
    /// <summary>
    /// プロトコルエラー：/あるいはごみファイル
    /// </summary>
    /// <param name="www"></param>
    public static void ProtocolError(WWW www)
    {
        if(www == null) return;

        // With no subscribers the error is silently ignored.
        if(onProtocolError != null) onProtocolError(www);
    }
    /// <summary>
    /// 自動アップデート機能 / アプリケーション起動時に更新チェック
    /// </summary>
    /// <param name="value"></param>
    public static void AutoUpdate(bool value)
    {
        // Only stores the flag for code that reads data.AutoUpdate.
        data.AutoUpdate = value;
    }
    /// <summary>
    /// AssetBundleListenerへ物を渡す
    /// </summary>
    /// <param name="col"></param>
    public static bool eventItemState(TorleTorParameter col)
    {
        // Returns true when some asset-bundle listener handled the reply, which stops Receive from
        // raising onItemState.
        if(col == null) return false;

		// The foreach casts every entry in the untyped ArrayList to TorleTorAssetBundleListener,
		// in insertion order.
		foreach(TorleTorAssetBundleListener listener in data.AssetBundleListeners) {
            // The first listener returning true claims the item, and later listeners are not
            // asked.
            if(listener._onItemState(col)) return true;
        }
        return false;
    }
    public static void onLanguage(TorleTorParameter col)
    {
        // Does nothing without a registered language module or with null parameters.
        if(col == null) return;

        if(data.languageModule != null) {
            data.languageModule.Update(col);
        }
    }
#endregion

#region Action

#region AddListener

        /// <summary>
        /// 機能追加:汎用的応答パーサー
        /// </summary>
        /// <param name="listener"></param>
    public static void AddListener( TorleTorEventListener listener )
    {
		// Null is ignored, and a listener already in the list is not added twice, so each is
		// called once per reply.
		if(listener == null) return;

        if(!data.EventListerners.Contains(listener)) {
            data.EventListerners.Add(listener);
        }
    }
        /// <summary>
        /// 機能追加：ランゲージ
        /// </summary>
        /// <param name="listener"></param>
    public static void AddListener( TorleTorLanguage listener )
    {
        // There is only one language module; a new one replaces the previous one.
        if(listener == null) return;

        data.languageModule = listener;
    }
        /// <summary>
        /// 機能追加：アセットバンドルダウンロード
        /// </summary>
        /// <param name="listener"></param>
    public static void AddListener( TorleTorAssetBundleListener listener )
    {
        if(listener == null) return;

        // Appended without a duplicate check, so adding the same listener twice lets it be offered
        // an item twice.
        data.AssetBundleListeners.Add( listener );
    }

#endregion

    /// <summary>
    /// Sends the item id encoded as "item"; a null id sends nothing.
    /// </summary>
    public static void Buy(string id)
    {
        if(id == null) return;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("item", TorleTorFunc.encode(id));

        _Function(data.httpBuy, post);
    }
    /// <summary>
    /// プラットフォーム情報
    /// </summary>
    public static void GetPlatformInfo()
    {
        // Sends no fields; the answer arrives as a PlatformInfo reply and raises onPlatformInfo.
        _Function(data.httpGetPlatformInfo, null);
    }
    /// <summary>
    /// フレンドを追加する
    /// </summary>
    /// <param name="linkage"></param>
    /// <param name="friends"></param>
    public static void SendFriends(DALLATRA_LINKAGE linkage, string friends)
    {
        // Both fields are registered as plain text, without TorleTorFunc.encode.
        if(friends == null) return;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("linkage", linkage.ToString());
        post.Register("friends", friends);

        _Function(data.httpSendFriends, post);
    }
    /// <summary>
    /// フレンドのキーを読み込む
    /// </summary>
    public static void LoadFriend()
    {
        // Sends no fields; the answer arrives as Friend replies and raises onFriend.
        _Function(data.httpLoadFriend, null);
    }
    public static void Point(int point)
    {
        // Zero is skipped, while negative amounts are sent; the value is not encoded.
        if(point == 0) return;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("point", point.ToString());

        _Function(data.httpPoint, post);
    }
    public static void Cash(int cash)
    {
        // Zero is skipped and negative amounts are sent; the answer arrives as a Cash reply and
        // raises onCash.
        if(cash == 0) return;

        TorleTorHTTPPost	post	= new TorleTorHTTPPost();
        post.Register("cash", cash.ToString());

        _Function(data.httpCash, post);
    }
    public static void LoadStorage()
    {
        // A relative name, so the request goes to serverAddr plus LoadStorage.php.
        _Function("LoadStorage");
    }
    /// <summary>
    /// サーバーから切断する！
    /// </summary>
    public static void Disconnect()
    {
        // Only the flag is cleared: bLogin, bMarket, the URLs and the HTTP component stay, and
        // Connect() can start a new handshake. Until then, non-handshake replies and outgoing
        // requests are dropped.
        data.bConnect   = false;
    }

#endregion
}
