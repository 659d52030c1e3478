// Stand-in for the publisher's game server that TorleTor.cs and ObveniaHash talk to (not the real
// server): an HTTP server on 127.0.0.1, on a port free at start, kept in memory while it runs. The host
// (the example or a test) starts it and points the setting TORLETOR_SERVER at its url.
// Pages, written from the client's requests: <url>Connect.php, ConnectAuthenticode.php, Login.php ...
// (TorleTor's own, under /TorleTor/) and /<app>/PayLoad.php, ReceiptSignature.php, GoodsOrder.php,
// GetVersion.php, GoodsStock.php (the application's, hash = encoded JSON). Requests are form posts (GET
// without fields); values that TorleTorFunc.encode wrote are decoded with the same key. A Connect.php
// answer sets the session cookie that the later requests carry. Each answer is one packet a line,
// "Compile=<name>&key=value..."; a refused request answers "Compile=Failed&Function=<page>&reason=...".
// The server cannot ask a store whether a purchase was paid: a receipt is taken as the payload it issued
// for the sku (PayLoad.php), once only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

public class PublisherServer : IDisposable
{
	public class Order { public string sku, orderId, name, address, phone; }

	class Session { public string app, platform, challenge; public bool connected; public Account account; }
	class Account { public string linkage, id, name; public int best, cash, point; public Dictionary<string, int> storage = new Dictionary<string, int>(); public Dictionary<string, string> memo = new Dictionary<string, string>(); public List<string> friends = new List<string>(), purchases = new List<string>(); }
	class Payment { public string sku, orderId; public bool redeemed, ordered; }
	class Score { public Account account; public int score, time, milliSecond; }
	class Failure : Exception { public Failure(string reason) : base(reason) { } }

	static readonly byte[] KEY = { 157, 50, 115, 211 };	// TorleTor.Connect's field key
	const string VERSION = "1.0";	// the application's released version
	static readonly string[] GOODS = { "coin0", "coin1", "coin2", "coin3", "coin4", "coin5", "gem0", "gem1", "gem2", "gem3", "gem4", "gem5" };

	public readonly string url;	// TorleTor's folder on this server
	public readonly List<Order> orders = new List<Order>();

	readonly HttpListener listener = new HttpListener();
	readonly object gate = new object();
	readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
	readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
	readonly Dictionary<string, Payment> payments = new Dictionary<string, Payment>();
	readonly Dictionary<string, List<Score>> ranks = new Dictionary<string, List<Score>>();
	readonly Dictionary<string, int> stock = new Dictionary<string, int> { { "gem2", 10 }, { "gem3", 10 }, { "gem4", 10 }, { "gem5", 10 } };	// the figures
	readonly HashSet<string> localizeIds = new HashSet<string>();
	readonly long updateTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

	PublisherServer(int port)
	{
		string root = "http://127.0.0.1:" + port + "/";
		url = root + "TorleTor/";
		listener.Prefixes.Add(root);
		listener.Start();
		listener.BeginGetContext(OnContext, null);
	}

	public static PublisherServer Start()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return new PublisherServer(port);
	}

	public void Dispose() { listener.Close(); }

	void OnContext(IAsyncResult result)
	{
		HttpListenerContext context;
		try { context = listener.EndGetContext(result); listener.BeginGetContext(OnContext, null); }
		catch (Exception) { return; }	// closed

		int status = 200;
		string body;
		try { lock (gate) body = Answer(context); }
		catch (Failure f) { status = 400; body = f.Message; }
		catch (Exception e) { status = 500; body = e.Message; }
		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "text/plain; charset=utf-8";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	string Answer(HttpListenerContext context)
	{
		string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
		if (path.Length != 2 || !path[1].EndsWith(".php")) throw new Failure("no page " + context.Request.Url.AbsolutePath);
		string page = path[1].Substring(0, path[1].Length - 4);
		Dictionary<string, string> form = ReadForm(context.Request);

		Cookie cookie = context.Request.Cookies["TORLETOR"];
		Session session;
		if (cookie == null || !sessions.TryGetValue(cookie.Value, out session)) session = null;

		if (path[0] == "TorleTor" && page == "Connect") {
			string app = Decode(form, "app");
			string sid = Guid.NewGuid().ToString("N");
			sessions[sid] = new Session { app = app, platform = Get(form, "Platform"), challenge = Guid.NewGuid().ToString("N") };
			context.Response.AppendCookie(new Cookie("TORLETOR", sid, "/"));
			return Packet("ConnectAuthenticode", "Authenticode", sessions[sid].challenge);
		}
		if (path[0] == "TorleTor" && page == "ConnectAuthenticode") {
			if (session == null || session.connected || Decode(form, "Authenticode") != session.challenge) throw new Failure("authenticode refused");
			session.connected = true;
			return Packet("ConnectOK");
		}
		try {
			if (session == null || !session.connected) throw new Failure("not connected");
			if (path[0] == "TorleTor") return TorleTorPage(page, form, session);
			if (path[0] == session.app) return AppPage(page, Json(Decode(form, "hash")));
			throw new Failure("no page " + context.Request.Url.AbsolutePath);
		}
		catch (Failure f) { return Packet("Failed", "Function", page, "reason", f.Message); }
	}

	string TorleTorPage(string page, Dictionary<string, string> form, Session session)
	{
		Account account = session.account;
		switch (page) {
		case "Login": {
			Dictionary<string, string> hash = Json(Decode(form, "hash"));
			string linkage = Get(hash, "linkage"), id = Get(hash, "id");
			string key = linkage + ":" + id;
			if (!accounts.ContainsKey(key))
				accounts[key] = account != null && Get(hash, "integrate") == "True" ? account : new Account { linkage = linkage, id = id };
			account = session.account = accounts[key];
			account.name = Get(hash, "name");
			return Packet("Login", "linkage", linkage, "id", id, "name", account.name);
		}
		case "MarketLogin":
			return Packet("SetMarket", "market", Decode(form, "market"));
		case "LocalizeRegister": {
			string id = Guid.NewGuid().ToString("N");
			localizeIds.Add(id);
			return Packet("LocalizeRegister", "LocalizeID", id);
		}
		case "LocalizeLogin": {
			string id = Decode(form, "id");
			return localizeIds.Contains(id) ? Packet("Language", "LocalizeID", id) : Packet("LocalizeIDNotFound");
		}
		case "Update": return Packet("UpdateTime", "UpdateTime", updateTime.ToString());
		case "Version": return Packet("Version", "Version", VERSION);
		case "GetPlatformInfo": return Packet("PlatformInfo", "app", session.app, "Platform", session.platform);
		}

		if (account == null) throw new Failure("not logged in");
		switch (page) {
		case "Score":
			account.best = Math.Max(account.best, Number(Decode(form, "score")));
			return Packet("Score", "score", Decode(form, "score"), "best", account.best.ToString());
		case "Purchase":
			Redeem(Decode(form, "purchase"), Decode(form, "marketId"), Decode(form, "receipt"));
			account.purchases.Add(Decode(form, "purchase"));
			return Packet("Purchase", "purchase", Decode(form, "purchase"), "marketId", Decode(form, "marketId"));
		case "Buy": {
			string item = Decode(form, "item");
			if (!account.purchases.Remove(item)) throw new Failure("not purchased: " + item);
			return Packet("ItemState", "item", item, "count", Store(account, item, 1).ToString());
		}
		case "GetCash": return Packet("Cash", "cash", account.cash.ToString());
		case "Cash":
			if (account.cash + Number(Get(form, "cash")) < 0) throw new Failure("not enough cash");
			account.cash += Number(Get(form, "cash"));
			return Packet("Cash", "cash", account.cash.ToString());
		case "Point":
			account.point += Number(Get(form, "point"));
			return Packet("Point", "point", account.point.ToString());
		case "StorageIn":
		case "StorageOut": {
			string item = Decode(form, "item");
			int count = Number(Decode(form, "count")) * (page == "StorageIn" ? 1 : -1);
			return Packet(page, "instance", Decode(form, "instance"), "item", item, "count", Store(account, item, count).ToString());
		}
		case "LoadStorage":
			return Packet("Storage", account.storage.SelectMany(p => new[] { p.Key, p.Value.ToString() }).ToArray());
		case "Memorize":
			account.memo[Decode(form, "column")] = Decode(form, "value");
			return Packet("Memorize", "column", Decode(form, "column"), "value", Decode(form, "value"));
		case "GetMemorize": {
			string value;
			account.memo.TryGetValue(Decode(form, "column"), out value);
			return Packet("Memorize", "column", Decode(form, "column"), "value", value ?? "");
		}
		case "Rank": {
			string division = Get(form, "division");
			if (!ranks.ContainsKey(division)) ranks[division] = new List<Score>();
			List<Score> board = ranks[division];
			Score mine = board.Find(s => s.account == account);
			Score sent = new Score { account = account, score = Number(Get(form, "score")), time = Number(Get(form, "time")), milliSecond = Number(Get(form, "milliSecond")) };
			if (mine == null || Better(sent, mine)) { board.Remove(mine); board.Add(mine = sent); }
			board.Sort((a, b) => Better(a, b) ? -1 : Better(b, a) ? 1 : 0);
			return Packet("Rank", "division", division, "rank", (board.IndexOf(mine) + 1).ToString(), "score", mine.score.ToString());
		}
		case "LoadRank": {
			List<Score> board;
			ranks.TryGetValue(Get(form, "division"), out board);
			board = board ?? new List<Score>();
			return Lines(Packet("LoadRank", "division", Get(form, "division"), "count", board.Count.ToString()),
				board.Select((s, i) => Packet("RankData", "rank", (i + 1).ToString(), "name", s.account.name, "score", s.score.ToString(), "time", s.time.ToString(), "milliSecond", s.milliSecond.ToString())));
		}
		case "SendFriends":
			account.friends = Get(form, "friends").Split(',').Select(f => f.Trim()).Where(f => f.Length > 0).Select(f => Get(form, "linkage") + ":" + f).ToList();
			return Packet("SendFriends", "count", account.friends.Count.ToString());
		case "LoadFriend": {
			List<Account> friends = account.friends.Where(accounts.ContainsKey).Select(f => accounts[f]).ToList();
			return Lines(Packet("LoadFriend", "count", friends.Count.ToString()),
				friends.Select(f => Packet("Friend", "linkage", f.linkage, "id", f.id, "name", f.name, "score", f.best.ToString())));
		}
		}
		throw new Failure("no page " + page);
	}

	string AppPage(string page, Dictionary<string, string> hash)
	{
		string sku = Get(hash, "sku");
		switch (page) {
		case "PayLoad": {
			if (!GOODS.Contains(sku)) throw new Failure("no goods " + sku);
			string payload = Guid.NewGuid().ToString("N");
			payments[payload] = new Payment { sku = sku };
			return Packet("PayLoad", "sku", sku, "payload", payload);
		}
		case "ReceiptSignature":
			Redeem(sku, Get(hash, "orderId"), Get(hash, "payload"));
			return Packet("ReceiptSignature", "sku", sku, "orderId", Get(hash, "orderId"), "result", "OK");
		case "GoodsOrder": {
			Payment payment;
			payments.TryGetValue(Get(hash, "payload"), out payment);
			if (payment == null || !payment.redeemed || payment.sku != sku || payment.orderId != Get(hash, "orderId")) throw new Failure("no such purchase");
			if (payment.ordered) throw new Failure("already ordered");
			if (!stock.ContainsKey(sku) || stock[sku] < 1) throw new Failure("out of stock: " + sku);
			Order order = new Order { sku = sku, orderId = payment.orderId, name = Get(hash, "name"), address = Get(hash, "address"), phone = Get(hash, "phone") };
			if (order.name.Trim().Length == 0 || order.address.Trim().Length == 0 || order.phone.Trim().Length == 0) throw new Failure("name, address and phone are needed");
			stock[sku]--;
			payment.ordered = true;
			orders.Add(order);
			return Packet("GoodsOrder", "sku", sku, "orderId", order.orderId, "result", "OK");
		}
		case "GetVersion": return Packet("GetVersion", "version", VERSION);
		case "GoodsStock": return Packet("GoodsStock", stock.SelectMany(p => new[] { p.Key, p.Value.ToString() }).ToArray());
		}
		throw new Failure("no page " + page);
	}

	// A receipt is good once: the payload this server issued for the sku, with the store's order id.
	void Redeem(string sku, string orderId, string payload)
	{
		Payment payment;
		payments.TryGetValue(payload, out payment);
		if (payment == null || payment.sku != sku) throw new Failure("receipt not issued for " + sku);
		if (payment.redeemed) throw new Failure("receipt already used");
		payment.redeemed = true;
		payment.orderId = orderId;
	}

	static int Store(Account account, string item, int count)
	{
		int held;
		account.storage.TryGetValue(item, out held);
		if (held + count < 0) throw new Failure("not enough " + item);
		return account.storage[item] = held + count;
	}

	static bool Better(Score a, Score b)
	{
		return a.score > b.score || a.score == b.score && a.time * 60 + a.milliSecond < b.time * 60 + b.milliSecond;
	}

	static int Number(string text)
	{
		return int.Parse(text);
	}

	static Dictionary<string, string> ReadForm(HttpListenerRequest request)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		string text = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
		foreach (string pair in text.Split('&')) {
			int equal = pair.IndexOf('=');
			if (equal > 0) form[Unescape(pair.Substring(0, equal))] = Unescape(pair.Substring(equal + 1));
		}
		return form;
	}

	static string Unescape(string text) { return Uri.UnescapeDataString(text.Replace('+', ' ')); }

	static string Get(Dictionary<string, string> values, string key)
	{
		string value;
		return values.TryGetValue(key, out value) ? value : "";
	}

	// Undoes TorleTorFunc.encode: Base64 of the UTF-8 bytes XOR the key.
	static string Decode(Dictionary<string, string> form, string key)
	{
		byte[] bytes = Convert.FromBase64String(Get(form, key));
		for (int i = 0; i < bytes.Length; i++) bytes[i] ^= KEY[i % 4];
		return Encoding.UTF8.GetString(bytes);
	}

	static Dictionary<string, string> Json(string text)
	{
		return JsonDocument.Parse(text).RootElement.EnumerateObject().ToDictionary(p => p.Name, p => p.Value.ToString());
	}

	static string Packet(string compile, params string[] pairs)
	{
		StringBuilder packet = new StringBuilder("Compile=" + Uri.EscapeDataString(compile));
		for (int i = 0; i + 1 < pairs.Length; i += 2)
			packet.Append('&').Append(Uri.EscapeDataString(pairs[i])).Append('=').Append(Uri.EscapeDataString(pairs[i + 1]));
		return packet.ToString();
	}

	static string Lines(string first, IEnumerable<string> rest) { return string.Join("\n", new[] { first }.Concat(rest)); }
}
