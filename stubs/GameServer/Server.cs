// Stand-in for the game's own server (server time, switches, accounts, ranks, funny ranks, mail, lantern prizes, PK lottery):
// a plain HttpListener on 127.0.0.1 that answers every request from its own in-memory state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Server
	{
		static HttpListener listener;
		static string baseUrl;
		static readonly object gate = new object();
		static State state;

		// What a test may change: the clock (to reach a season's end), the season length, and switch values sent to the client.
		// A start may set the season length in minutes (GAME_SERVER_SEASON_MINUTES; a week when unset) to reach a season's end.
		public static TimeSpan TimeOffset = TimeSpan.Zero;
		public static TimeSpan SeasonLength = TimeSpan.FromMinutes(double.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_SEASON_MINUTES") ?? "10080", CultureInfo.InvariantCulture));
		public static readonly Dictionary<string, object> Switches = new Dictionary<string, object>();
		public static DateTime Now { get { return DateTime.Now + TimeOffset; } }

		// Starts on 127.0.0.1 (port 0: a free one) with fresh state; returns the base URL, e.g. http://127.0.0.1:5123
		public static string Start(int port = 0)
		{
			lock (gate)
			{
				if (listener != null) return baseUrl;
				if (port == 0)
				{
					var probe = new TcpListener(IPAddress.Loopback, 0);
					probe.Start();
					port = ((IPEndPoint)probe.LocalEndpoint).Port;
					probe.Stop();
				}
				baseUrl = "http://127.0.0.1:" + port;
				state = new State(Now.Date);
				var l = listener = new HttpListener();
				l.Prefixes.Add(baseUrl + "/");
				l.Start();
				new Thread(() => Serve(l)) { IsBackground = true, Name = "GameServer" }.Start();
				return baseUrl;
			}
		}

		public static void Stop()
		{
			lock (gate)
			{
				if (listener == null) return;
				listener.Close();
				listener = null;
			}
		}

		static void Serve(HttpListener l)
		{
			while (l.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = l.GetContext(); } catch { return; }
				string reply;
				try { reply = Answer(ctx.Request.RawUrl); }
				catch (Exception e) { reply = "0|" + new JObject { ["errcode"] = -1, ["msg"] = e.Message }.ToString(Formatting.None); }
				byte[] body = Encoding.UTF8.GetBytes(reply);
				try
				{
					ctx.Response.ContentType = "text/plain; charset=utf-8";
					ctx.Response.ContentLength64 = body.Length;
					ctx.Response.OutputStream.Write(body, 0, body.Length);
					ctx.Response.Close();
				}
				catch (Exception) { return; } // stopped while answering
			}
		}

		// One request: the last part of the path names it, the query carries its fields.
		public static string Answer(string rawUrl)
		{
			int q = rawUrl.IndexOf('?');
			string path = q < 0 ? rawUrl : rawUrl.Substring(0, q);
			var args = new Dictionary<string, string>();
			if (q >= 0)
				foreach (string pair in rawUrl.Substring(q + 1).Split('&'))
				{
					int e = pair.IndexOf('=');
					if (e > 0) args[Unescape(pair.Substring(0, e))] = Unescape(pair.Substring(e + 1));
				}
			lock (gate) return state.Answer(path.Substring(path.LastIndexOf('/') + 1), args);
		}

		static string Unescape(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

		static void Main(string[] args)
		{
			Console.WriteLine(Start(args.Length > 0 ? int.Parse(args[0]) : 0));
			if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite); // Enter stops it; with no console it serves until killed
			Stop();
		}
	}

	class State
	{
		class User { public string Name, Icon, Channel = "", Equip = "1"; public int Role = 1, Lv = 1; }
		class Entry { public int Score; public DateTime Time; }
		class Board { public bool Funny; public int Settled; public readonly Dictionary<int, Dictionary<string, Entry>> Seasons = new Dictionary<int, Dictionary<string, Entry>>(); }
		class Mail { public int Id; public string To, Title, Content, Attachment; public DateTime Time; }

		// Prizes by rank (ChipType:count), lantern prizes (ChipType, lanterns needed), wheel top prizes per ticket (Cu, Ag, Au).
		static readonly string[] Awards = { "2:500", "2:300", "2:100", "1:5000", "1:5000", "1:3000", "1:3000", "1:3000", "1:3000", "1:3000" };
		static readonly int[] EntityTypes = { 10003, 10005, 10007 }, EntityNeed = { 100, 200, 500 }, WheelEntity = { 10003, 10001, 10000 };
		static readonly string[] WheelEntityName = { "大白玩偶", "iPhone6s", "PS4" };
		static readonly string[] First = { "快乐", "勇敢", "可爱", "聪明", "飞翔", "闪电", "阳光", "彩虹" }, Second = { "兔兔", "小熊", "小猫", "厨神", "跑者", "星星", "萝卜", "团子" };
		static readonly string[] BadWords = { "笨蛋", "坏蛋", "傻瓜" };
		const int EntityCount = 10, WheelEntityCount = 3;
		// Redeem codes (code -> ChipType:count list); each user may redeem a code once.
		static readonly Dictionary<string, string> GiftCodes = new Dictionary<string, string> { ["TUTU2016"] = "1:5000;2:50", ["TUTURUN"] = "2:20" };

		readonly DateTime epoch;
		readonly Dictionary<string, User> users = new Dictionary<string, User>();
		readonly Board rank = new Board(), funny = new Board { Funny = true };
		readonly List<Mail> mails = new List<Mail>();
		readonly Dictionary<string, int> stock = new Dictionary<string, int>();
		readonly HashSet<string> exchanged = new HashSet<string>(), redeemed = new HashSet<string>();
		readonly Random rnd = new Random();
		int nextMail = 1;

		public State(DateTime epoch) { this.epoch = epoch; }

		static string T(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
		static string Ok(JToken json) { return "1|" + json.ToString(Formatting.None); }
		static string Fail(int code) { return "0|" + new JObject { ["errcode"] = code }.ToString(Formatting.None); }
		static string Arg(Dictionary<string, string> a, string k) { string v; return a.TryGetValue(k, out v) ? v : ""; }
		static int Num(Dictionary<string, string> a, string k) { int v; return int.TryParse(Arg(a, k), out v) ? v : 0; }

		int Current { get { return (int)Math.Floor((Server.Now - epoch).Ticks / (double)Server.SeasonLength.Ticks) + 1; } }
		DateTime SeasonStart(int id) { return epoch + TimeSpan.FromTicks(Server.SeasonLength.Ticks * (id - 1)); }

		public string Answer(string name, Dictionary<string, string> a)
		{
			Settle(rank);
			Settle(funny);
			string uid = Arg(a, "uid");
			if (name.Contains("servertime")) return "DATE:" + T(Server.Now);
			if (name.StartsWith("manager_channel_name")) return "Info|" + Arg(a, "channel") + "|" + Switches(a).ToString(Formatting.None);
			switch (name)
			{
				case "GetRndName": return Ok(new JObject { ["u_name"] = new JArray(RndNames()) });
				case "Regist": return Regist(Arg(a, "name"), Arg(a, "icon"), Arg(a, "channel"));
				case "GetRankInfo": return Ok(RankInfo(rank, uid));
				case "GetFunnyRankInfo": return Ok(RankInfo(funny, uid));
				case "GetRankLstInfo": return Ok(RankLst(rank, uid));
				case "GetFunnyRankLstInfo": return Ok(RankLst(funny, uid));
				case "GetDetailInfo": return Detail(rank, uid, Num(a, "season"));
				case "GetFunnyDetailInfo": return Detail(funny, uid, Num(a, "season"));
				case "UpdateRankInfo": return Update(rank, a);
				case "UpdateFunnyRankInfo": return Update(funny, a);
				case "GetNextSeasonInfo": Join(rank, uid); return Ok(new JObject { ["pre_rank"] = Block(rank, Num(a, "season"), uid), ["cur_rank"] = Block(rank, Num(a, "season") + 1, uid) });
				case "GetNextFunnySeasonInfo": Join(funny, uid); return Ok(new JObject { ["pre_rank"] = Block(funny, Num(a, "season"), uid), ["cur_rank"] = Block(funny, Num(a, "season") + 1, uid) });
				case "GetMailLst": return Ok(MailLst(uid));
				case "DeleteMail":
					var ids = Arg(a, "ids").Split(',');
					mails.RemoveAll(m => m.To == uid && ids.Contains(m.Id.ToString()));
					return Ok(MailLst(uid));
				case "GetEntityInfo": return Ok(EntityInfo());
				case "ExchangeEntity": return Exchange(uid, Num(a, "season"), Num(a, "type"), Num(a, "count"));
				case "PKLottery": return Lottery(uid, Num(a, "ticket"), Num(a, "season"));
				case "GetActivityInfo": return Ok(Activity());
				case "RedeemGift":
					string award, code = Arg(a, "cdkey").ToUpperInvariant();
					if (!GiftCodes.TryGetValue(code, out award)) return Fail(-102);
					return redeemed.Add(uid + "|" + code) ? Ok(new JObject { ["award"] = award }) : Fail(-103);
			}
			return Fail(-404);
		}

		JObject Switches(Dictionary<string, string> a)
		{
			var o = new JObject
			{
				["VERSION_CODE"] = Num(a, "version"), ["ENABLE_UPDATE"] = "0", ["URL_DOWNLOAD"] = "", ["ENABLE_SHARE"] = "0", ["BOX_CHAPTER"] = 1,
				["ENABLE_IAP_TIP"] = 1, ["PAUSE_SELL_VISIBLE"] = 1, ["ACTIVITY_CENTER"] = 1, ["ENABLE_FINGERGUIDE"] = 1, ["ENABLE_COMPLAIN"] = 1,
				["PG_PAY_CHANNEL"] = "0", ["ENTITY_COLLECT"] = 1, ["PopStrategy"] = new JArray(), ["ENABLE_PKLOTTERY"] = 1, ["ENABLE_MM"] = 0,
				["SUSPENDGIFT"] = 1, ["BILLING_VIEW"] = 1, ["FILM_AD"] = 1, ["VIP_FINGER_PRO"] = 100, ["ADV_INS"] = 0, ["ADV_START_VIDEO"] = 0
			};
			foreach (var kv in Server.Switches) o[kv.Key] = JToken.FromObject(kv.Value);
			return o;
		}

		IEnumerable<string> RndNames()
		{
			var names = new List<string>();
			while (names.Count < 10)
			{
				string n = First[rnd.Next(First.Length)] + Second[rnd.Next(Second.Length)] + rnd.Next(10, 100);
				if (!names.Contains(n) && !users.Values.Any(u => u.Name == n)) names.Add(n);
			}
			return names;
		}

		string Regist(string name, string icon, string channel)
		{
			if (name.Length == 0 || name.Length > 8 || name.Contains(" ")) return Fail(-11);
			if (BadWords.Any(name.Contains)) return Fail(-12);
			if (users.Values.Any(u => u.Name == name)) return Fail(-10);
			string uid = "U" + (100001 + users.Count);
			users[uid] = new User { Name = name, Icon = icon, Channel = channel };
			Join(rank, uid);
			Join(funny, uid);
			return Ok(new JObject { ["u_id"] = uid, ["name"] = name, ["icon"] = icon, ["rank"] = Ranking(rank, Current).FindIndex(p => p.Key == uid) + 1 });
		}

		// A registered player takes part in the current season of a board as soon as he asks for it.
		void Join(Board b, string uid)
		{
			if (!users.ContainsKey(uid)) return;
			Dictionary<string, Entry> s;
			if (!b.Seasons.TryGetValue(Current, out s)) b.Seasons[Current] = s = new Dictionary<string, Entry>();
			if (!s.ContainsKey(uid)) s[uid] = new Entry { Time = Server.Now };
		}

		List<KeyValuePair<string, Entry>> Ranking(Board b, int id)
		{
			Dictionary<string, Entry> s;
			return b.Seasons.TryGetValue(id, out s) ? s.OrderByDescending(p => p.Value.Score).ThenBy(p => p.Value.Time).ToList() : new List<KeyValuePair<string, Entry>>();
		}

		JObject Item(int id, List<KeyValuePair<string, Entry>> r, int i)
		{
			if (i < 0 || i >= r.Count) return new JObject();
			User u = users[r[i].Key];
			return new JObject { ["rank"] = i + 1, ["u_id"] = r[i].Key, ["name"] = u.Name, ["channel"] = u.Channel, ["score"] = r[i].Value.Score, ["time"] = T(r[i].Value.Time), ["icon"] = u.Icon, ["season_id"] = id };
		}

		JArray Top(int id, List<KeyValuePair<string, Entry>> r) { return new JArray(Enumerable.Range(0, Math.Min(50, r.Count)).Select(i => Item(id, r, i))); }

		JObject SeasonInfo(int id, string name)
		{
			return new JObject { ["season_id"] = id, ["start_time"] = T(SeasonStart(id)), ["end_time"] = T(SeasonStart(id + 1)), ["name"] = name + "第" + id + "期" };
		}

		JObject Block(Board b, int id, string uid)
		{
			if (id < 1) return new JObject { ["rank_info"] = "", ["award_info"] = new JArray(), ["rank_list"] = new JArray(), ["u_rank"] = new JObject() };
			var r = Ranking(b, id);
			var info = SeasonInfo(id, b.Funny ? "趣味大奖赛" : "大奖赛");
			if (b.Funny) { info["theme"] = 1 + (id - 1) % 11; info["game_mode"] = 2; }
			return new JObject
			{
				["rank_info"] = info, ["award_info"] = new JArray(Awards.Select((w, i) => new JObject { ["rank"] = i + 1, ["award"] = w })),
				["rank_list"] = Top(id, r), ["u_rank"] = Item(id, r, r.FindIndex(p => p.Key == uid))
			};
		}

		JObject RankInfo(Board b, string uid)
		{
			Join(b, uid);
			return new JObject { ["cur_rank"] = Block(b, Current, uid), ["pre_rank"] = Block(b, Current - 1, uid) };
		}

		JObject RankLst(Board b, string uid)
		{
			Join(b, uid);
			var r = Ranking(b, Current);
			int i = r.FindIndex(p => p.Key == uid);
			return new JObject { ["u_rank"] = Item(Current, r, i), ["next_player"] = Item(Current, r, i + 1), ["rank_list"] = Top(Current, r) };
		}

		string Detail(Board b, string uid, int season)
		{
			User u;
			if (!users.TryGetValue(uid, out u)) return Fail(-2);
			var pre = Ranking(b, season - 1);
			int i = pre.FindIndex(p => p.Key == uid);
			var o = new JObject { ["role"] = u.Role, ["lv"] = u.Lv, ["equip"] = u.Equip, ["pre_score"] = i < 0 ? "" : pre[i].Value.Score.ToString(), ["pre_rank"] = i < 0 ? "" : (i + 1).ToString() };
			if (b.Funny)
			{
				var places = Enumerable.Range(1, Math.Max(0, season - 1)).Select(s => Ranking(b, s).FindIndex(p => p.Key == uid && p.Value.Score > 0)).ToList();
				o["count1st"] = places.Count(p => p == 0);
				o["count2nd"] = places.Count(p => p == 1);
				o["count3rd"] = places.Count(p => p == 2);
			}
			return Ok(o);
		}

		string Update(Board b, Dictionary<string, string> a)
		{
			string uid = Arg(a, "uid");
			User u;
			if (!users.TryGetValue(uid, out u)) return Fail(-2);
			if (Num(a, "season") != Current) return Fail(-3);
			Join(b, uid);
			Entry e = b.Seasons[Current][uid];
			if (Num(a, "score") > e.Score) { e.Score = Num(a, "score"); e.Time = Server.Now; }
			u.Role = Num(a, "role");
			u.Lv = Num(a, "lv");
			u.Equip = Arg(a, "equip");
			return Ok(new JObject { ["rank"] = Ranking(b, Current).FindIndex(p => p.Key == uid) + 1 });
		}

		// When a season has ended, its prizes go to the top players by mail.
		void Settle(Board b)
		{
			while (b.Settled < Current - 1)
			{
				int id = ++b.Settled;
				var r = Ranking(b, id);
				for (int i = 0; i < Math.Min(Awards.Length, r.Count); i++)
					if (r[i].Value.Score > 0)
						SendMail(r[i].Key, (b.Funny ? "趣味大奖赛" : "大奖赛") + "奖励", "恭喜您在第" + id + "期" + (b.Funny ? "趣味大奖赛" : "大奖赛") + "中获得第" + (i + 1) + "名！", Awards[i] + ";");
			}
		}

		void SendMail(string to, string title, string content, string attachment)
		{
			mails.Add(new Mail { Id = nextMail++, To = to, Title = title, Content = content, Attachment = attachment, Time = Server.Now });
		}

		JObject MailLst(string uid)
		{
			return new JObject
			{
				["mail"] = new JArray(mails.Where(m => m.To == uid).Select(m => new JObject
				{ ["ID"] = m.Id, ["SEND_ID"] = "system", ["RECEIVE_ID"] = m.To, ["TITLE"] = m.Title, ["CONTENT"] = m.Content, ["ATTACHMENT"] = m.Attachment, ["SEND_TIME"] = T(m.Time) }))
			};
		}

		int Left(string key, int full) { int n; return stock.TryGetValue(key, out n) ? n : full; }

		JObject EntityInfo()
		{
			var data = new JArray();
			for (int i = 0; i < EntityTypes.Length; i++)
				data.Add(new JObject { ["INDEX"] = i + 1, ["ENTITY_TYPE"] = EntityTypes[i], ["LEFT_COUNT"] = Left("E" + Current + ":" + i, EntityCount), ["CONFIG_COUNT"] = EntityCount, ["NEED_COUNT"] = EntityNeed[i] });
			return new JObject { ["ENTITY_SEASON"] = Current, ["ENTITY_DATA"] = data };
		}

		string Exchange(string uid, int season, int type, int count)
		{
			if (!users.ContainsKey(uid)) return Fail(-702);
			if (season != Current) return Fail(season < Current ? -704 : -703);
			int i = Array.IndexOf(EntityTypes, type);
			if (i < 0) return Fail(-707);
			string key = "E" + season + ":" + i;
			if (exchanged.Contains(key + ":" + uid)) return Fail(-708);
			if (count < EntityNeed[i]) return Fail(-706);
			if (Left(key, EntityCount) <= 0) return Fail(-705);
			stock[key] = Left(key, EntityCount) - 1;
			exchanged.Add(key + ":" + uid);
			SendMail(uid, "兑换成功", "恭喜您用" + EntityNeed[i] + "个小萝卜兑换到实物奖品，工作人员将与您联系。", "");
			return Ok(EntityInfo());
		}

		// Wheel of one ticket type (0 Cu, 1 Ag, 2 Au): slot 0 is a real prize with a stock per season, slot 6 a gift box, the rest coins or gems.
		JObject WheelAward(int season, int t, int id)
		{
			if (id == 0) return new JObject { ["id"] = 0, ["name"] = WheelEntityName[t], ["content"] = WheelEntity[t] + ":1", ["type"] = 1, ["num"] = Left("W" + season + ":" + t, WheelEntityCount) };
			if (id == 6) return new JObject { ["id"] = 6, ["name"] = "礼盒", ["content"] = "1:" + 1000 * (t + 1) + ";2:" + 20 * (t + 1), ["type"] = 0, ["num"] = 1 };
			bool gem = id % 2 == 0;
			return new JObject { ["id"] = id, ["name"] = gem ? "宝石" : "金币", ["content"] = (gem ? 2 : 1) + ":" + (gem ? 10 : 500) * (t + 1) * (1 + id / 4), ["type"] = 0, ["num"] = 1 };
		}

		string Lottery(string uid, int t, int season)
		{
			if (!users.ContainsKey(uid)) return Fail(-802);
			if (season != Current) return Fail(-801);
			if (t < 0 || t > 2) return Fail(-803);
			string key = "W" + season + ":" + t;
			int prizeWeight = Left(key, WheelEntityCount) > 0 ? 1 : 0, roll = rnd.Next(prizeWeight + 11 * 10), id = roll < prizeWeight ? 0 : 1 + (roll - prizeWeight) / 10;
			// Every prize goes to the player by mail, its content as the attachment.
			JObject award = WheelAward(season, t, id);
			if (id == 0)
			{
				stock[key] = Left(key, WheelEntityCount) - 1;
				SendMail(uid, "PK转盘大奖", "恭喜您在PK转盘中抽中" + WheelEntityName[t] + "，工作人员将与您联系领取实物奖品。", (string)award["content"]);
			}
			else SendMail(uid, "PK转盘奖励", "恭喜您在PK转盘中抽中" + award["name"] + "！", (string)award["content"]);
			return Ok(new JObject { ["result"] = id });
		}

		JObject Activity()
		{
			var weekly = new JArray();
			for (int d = 0; d < 7; d++)
				if (d == 0 || d == 6) weekly.Add(new JObject { ["day"] = d, ["start"] = 600, ["finish"] = 1320, ["content"] = "2:2" });
				else
				{
					weekly.Add(new JObject { ["day"] = d, ["start"] = 720, ["finish"] = 780, ["content"] = "1.5:1.5" });
					weekly.Add(new JObject { ["day"] = d, ["start"] = 1200, ["finish"] = 1260, ["content"] = "1.5:1.5" });
				}
			var flash = new JArray(new[] { 1, 5, 10 }.Select(m =>
			{
				var day = new DateTime(Server.Now.Year, m, 1);
				if (day.AddDays(1) <= Server.Now) day = day.AddYears(1);
				return new JObject { ["date"] = T(day), ["content"] = "3:3" };
			}));
			var pk = SeasonInfo(Current, "PK赛");
			pk["wheels"] = new JArray(Enumerable.Range(0, 3).Select(t => new JObject { ["tt"] = t, ["as"] = new JArray(Enumerable.Range(0, 12).Select(id => WheelAward(Current, t, id))) }));
			return new JObject
			{
				["weekly"] = weekly, ["flash"] = flash,
				["gift_state"] = new JArray(Enumerable.Range(1, 10).Select(g => new JObject { ["giftid"] = g, ["state"] = "A", ["finger"] = 0 })),
				["entity"] = new JObject { ["start_time"] = T(SeasonStart(Current)), ["end_time"] = T(SeasonStart(Current + 1)) },
				["pk"] = pk,
				// Banners of the activity centre (id, picture, web page, shown from st until et); the last one has ended.
				["activity"] = new JArray(new[] { "AD_Grand Prix", "AD_Qinzi", "AD_Lantern", "AD_Christmas" }.Select((pic, i) => new JObject
				{
					["id"] = i + 1, ["pic"] = pic, ["url"] = "http://plugin.gameserver.example/activity/" + (i + 1) + ".html",
					["st"] = T(SeasonStart(Current) - TimeSpan.FromDays(i == 3 ? 14 : 0)), ["et"] = T(SeasonStart(Current + (i == 3 ? -1 : 1)))
				}))
			};
		}
	}
}
