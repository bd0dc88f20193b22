// Stand-in for the game's server (not the real server): on 127.0.0.1 only, answers the gateway and
// resource paths over HTTP and every CallCocServiceI command over TCP in the B2 protocol, written with
// the game's own CocService classes. Replies carry defaults except where a later request reads back
// what an earlier one sent (users, villages and their boosts, troops, spells, research, heroes, chats, mails, clans,
// tasks, shields, activities); all kept in memory. No game rule is checked; gem purchases answer
// unpaid and orders stay unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using CocService;
using Toolkit;

class Cmd
{
	public string name;
	public Type[] args, reply;
}

// One player: profile and village as the client reads them back, troop and spell queues, clan, read marks.
class User
{
	public NUser u = new NUser();
	public string key, card, pass = string.Empty;
	public ArrayList b = new ArrayList(), o = new ArrayList(), t = new ArrayList(), d = new ArrayList(), rf = new ArrayList();
	public HashSet<int> fresh = new HashSet<int>(), up = new HashSet<int>();
	public Dictionary<int, int> chars = new Dictionary<int, int>(), spells = new Dictionary<int, int>(), charLvl = new Dictionary<int, int>(), spellLvl = new Dictionary<int, int>();
	public Dictionary<int, List<int[]>> queues = new Dictionary<int, List<int[]>>();
	public Dictionary<int, long> qStart = new Dictionary<int, long>();
	// Each barrack's gem boost: its begin and end.
	public Dictionary<int, long[]> boosts = new Dictionary<int, long[]>();
	public List<int[]> spellQ = new List<int[]>();
	public Dictionary<int, NHero> heroes = new Dictionary<int, NHero>();
	public NLaboratoryfactory lab = new NLaboratoryfactory();
	public int ally, seenChat, seenMail, session, target;
	// Heartbeat codes the server's events left for this player (THeartBeat: clan news, a robbed
	// village), and the clan troops received.
	public HashSet<int> news = new HashSet<int>();
	public Dictionary<int, int> allyChars = new Dictionary<int, int>();
	public int npc;
	public long lastLogin;
	// Shop, tasks and activities: shields bought, open tasks, activities, players who took this one's invite code.
	public ArrayList shields = new ArrayList(), tasks = new ArrayList(), acts;
	public List<User> invited = new List<User>();
	public long shieldEnd;
	public ArrayList npcs = new ArrayList();
	public Report att;
}

// An attack as the attacker's client reports it: deploys (the replay), troops used, loot, stars, points.
class Report
{
	public int id, npc, star, point, lost, medal;
	public int[] loot = new int[3];
	public User by, to;
	public bool revenge, hero;
	public long begin;
	public NAttackReport r = new NAttackReport { attackPoints = new ArrayList() };
	public ArrayList used = new ArrayList();
	public NAttackMail mail;
	public NAllianceCharacters clan = new NAllianceCharacters { characters = new ArrayList() };
	public NHeros heroes = new NHeros { heros = new ArrayList() };
}

class Chat
{
	public NChat c;
	public int to, ally;
}

static class GameServer
{
	// Starting village: building GID, x, y (lattice corner); obstacle id, x, y. Ids: buildings from 1, then obstacles.
	static readonly int[,] startBuildings = { { 2, 18, 18 }, { 16, 25, 18 }, { 5, 11, 18 }, { 3, 11, 25 }, { 6, 18, 25 }, { 4, 25, 25 }, { 7, 11, 11 }, { 1, 18, 11 }, { 9, 25, 11 },
		{ 8, 32, 11 }, { 21, 32, 18 }, { 15, 32, 25 } };
	static readonly int[,] startObstacles = { { 1, 14, 25 }, { 2, 22, 9 }, { 3, 16, 14 } };
	// Village items with ids after those: defences and a wall row (building GID, x, y), tombstones
	// (obstacle 4, which destoryTombStone takes away), decos and traps (table id, x, y).
	static readonly int[,] startDefences = { { 10, 29, 14 }, { 12, 29, 19 }, { 14, 14, 7 }, { 13, 7, 14 }, { 20, 6, 20 }, { 22, 22, 5 }, { 11, 22, 16 }, { 11, 23, 16 }, { 11, 24, 16 }, { 11, 25, 16 } };
	static readonly int[,] startTombs = { { 4, 9, 20 }, { 4, 9, 22 } }, startDecos = { { 1, 15, 19 }, { 2, 16, 23 } }, startTraps = { { 1, 23, 22 }, { 2, 22, 23 } };
	static int httpPort = 22237, tcpPort = 10007, lastId, lastSession = 1000, lastChat, lastMail, lastAlly, nextTarget, guide, offlineGems, lastOrder;
	// --castle 0: the starting village has no clan castle, so the client shows its broken one to repair.
	static int castle = 1;
	static string pbs, appVersion = "0.997", minVersion = "0", notice = string.Empty, newName = "Chief";
	// The gateway's server list: name and state text id (1269 good, 1270 busy, 1271 maintenance); ids from 1.
	static readonly List<KeyValuePair<string, int>> servers = new List<KeyValuePair<string, int>>();
	static int lastReport;
	static User bot;
	static readonly Trie dirty = new Trie();
	static readonly Dictionary<int, Cmd> cmds = new Dictionary<int, Cmd>();
	static readonly Dictionary<int, User> users = new Dictionary<int, User>(), sessions = new Dictionary<int, User>();
	static readonly Dictionary<int, NAlliance> alliances = new Dictionary<int, NAlliance>();
	static readonly List<Chat> chats = new List<Chat>();
	static readonly List<Report> reports = new List<Report>();
	static readonly List<KeyValuePair<int, NMail>> mails = new List<KeyValuePair<int, NMail>>();
	// Per clan id: join requests, news, troop requests.
	static readonly List<KeyValuePair<int, NJoinAllianceRequest>> joins = new List<KeyValuePair<int, NJoinAllianceRequest>>();
	static readonly List<KeyValuePair<int, NAllianceEvent>> events = new List<KeyValuePair<int, NAllianceEvent>>();
	static readonly List<KeyValuePair<int, NeedHelpRequest>> helps = new List<KeyValuePair<int, NeedHelpRequest>>();
	static int lastClanItem;
	static readonly object gate = new object();
	static readonly Random random = new Random();
	static readonly Dictionary<string, ArrayList> tables = new Dictionary<string, ArrayList>();

	static int Main(string[] a)
	{
		for (int i = 0; i < a.Length; i += 2) {
			string v = i + 1 < a.Length ? a[i + 1] : null;
			switch (v == null ? null : a[i]) {
			case "--http": httpPort = int.Parse(v); break;
			case "--tcp": tcpPort = int.Parse(v); break;
			case "--pbs": pbs = v; break;
			case "--name": {
				// NAME[:good|busy|maintenance]; each further --name adds a server.
				int c = v.LastIndexOf(':');
				int state = c < 0 ? 0 : Array.IndexOf(new[] { "good", "busy", "maintenance" }, v.Substring(c + 1));
				servers.Add(new KeyValuePair<string, int>(c < 0 || state < 0 ? v : v.Substring(0, c), 1269 + Math.Max(0, state)));
				break;
			}
			case "--appversion": appVersion = v; break;
			case "--minversion": minVersion = v; break;
			case "--notice": notice = v; break;
			case "--guide": guide = int.Parse(v); break;
			case "--newname": newName = v; break;
			case "--offlinegems": offlineGems = int.Parse(v); break;
			case "--castle": castle = int.Parse(v); break;
			default: pbs = null; i = a.Length; break;
			}
		}
		if (pbs == null) {
			Console.Error.WriteLine("usage: GameServer --http PORT --tcp PORT --pbs DIR [--name NAME[:good|busy|maintenance]]... [--appversion V] [--minversion V] [--notice TEXT] [--guide STEP] [--newname PREFIX] [--offlinegems N] [--castle 0|1]");
			return 2;
		}
		if (servers.Count == 0) {
			servers.Add(new KeyValuePair<string, int>("Local", 1269));
		}
		// A request method is one whose abstract on<Name> callback ends in ReturnStatus; its replies are
		// that callback's other parameters, in the order __onCallback_<name> reads them.
		Type ci = typeof(CallCocServiceI);
		foreach (MethodInfo m in ci.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			MethodInfo on = m.IsAbstract ? null : ci.GetMethod("on" + char.ToUpper(m.Name[0]) + m.Name.Substring(1));
			ParameterInfo[] ps = on == null || !on.IsAbstract ? null : on.GetParameters();
			if (ps == null || ps.Length == 0 || ps[ps.Length - 1].ParameterType != typeof(ReturnStatus)) {
				continue;
			}
			cmds[JavaHash(m.Name)] = new Cmd { name = m.Name, args = m.GetParameters().Select(p => p.ParameterType).ToArray(), reply = ps.Take(ps.Length - 1).Select(p => p.ParameterType).ToArray() };
		}
		// Chats are masked with the client's own sensitive-word list, so its local copy matches the echo.
		foreach (string w in File.Exists(Path.Combine(pbs, "dirtyword.txt")) ? File.ReadAllLines(Path.Combine(pbs, "dirtyword.txt")) : new string[0]) {
			dirty.Add(w.Trim());
		}
		TcpListener h = new TcpListener(IPAddress.Loopback, httpPort), g = new TcpListener(IPAddress.Loopback, tcpPort);
		h.Start();
		g.Start();
		Console.WriteLine("GameServer stand-in listening on 127.0.0.1: http " + httpPort + ", tcp " + tcpPort + ", " + cmds.Count + " commands, tables " + pbs);
		new Thread(() => Accept(h, Http)) { IsBackground = true }.Start();
		Accept(g, Game);
		return 0;
	}

	static void Accept(TcpListener l, Action<NetworkStream> serve)
	{
		while (true) {
			TcpClient c = l.AcceptTcpClient();
			new Thread(() => {
				try {
					using (c) {
						serve(c.GetStream());
					}
				} catch (Exception e) {
					if (!(e is IOException || e is SocketException || e is ObjectDisposedException)) {
						Console.WriteLine("error: " + e);
					}
				}
			}) { IsBackground = true }.Start();
		}
	}

	static void Http(NetworkStream s)
	{
		string req = ReadLine(s), line;
		while ((line = ReadLine(s)) != null && line.Length > 0) {
		}
		string[] p = (req ?? string.Empty).Split(' ');
		if (p.Length < 2) {
			return;
		}
		string path = p[1].Split('?')[0], dir = "/" + tcpPort + "/";
		byte[] body = null;
		if (path == "/") {
			body = Encoding.UTF8.GetBytes("127.0.0.1:" + httpPort + "|127.0.0.1:" + tcpPort + "|[" + string.Join(",", servers.Select((x, k) => "{\"server_id\":" + (k + 1) + ",\"name\":\"" + x.Key.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",\"state\":" + x.Value + "}")) + "]");
		} else if (path == "/appVersion") {
			body = Encoding.ASCII.GetBytes(appVersion);
		} else if (path.StartsWith("/notification.")) {
			body = Encoding.UTF8.GetBytes(notice);
		} else if (path.StartsWith(dir)) {
			string n = path.Substring(dir.Length), f = Path.Combine(pbs, n);
			if (n.Length > 0 && n[0] != '.' && n.IndexOfAny(new[] { '/', '\\' }) < 0 && (n == "version" || n.EndsWith(".pb")) && File.Exists(f)) {
				// The client splits the version list on CRLF only.
				body = n == "version" ? Encoding.UTF8.GetBytes(string.Concat(File.ReadAllLines(f).Where(x => x.Trim().Length > 0).Select(x => x.Trim() + "\r\n"))) : File.ReadAllBytes(f);
			}
		}
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + (body == null ? "404 Not Found" : "200 OK") + "\r\nContent-Length: " + (body == null ? 0 : body.Length) + "\r\nConnection: close\r\n\r\n");
		s.Write(head, 0, head.Length);
		if (body != null) {
			s.Write(body, 0, body.Length);
		}
		Console.WriteLine("GET " + path + (body == null ? " 404" : " 200"));
	}

	static string ReadLine(Stream s)
	{
		StringBuilder sb = new StringBuilder();
		for (int c; (c = s.ReadByte()) != '\n';) {
			if (c < 0) {
				return sb.Length > 0 ? sb.ToString() : null;
			}
			if (c != '\r' && sb.Length < 8192) {
				sb.Append((char)c);
			}
		}
		return sb.ToString();
	}

	// Frames in: int length, then int __uid, int cmdId, args. Frames out: int length, then int cmdId,
	// ReturnStatus, reply objects. Requests on one connection are answered in turn.
	static void Game(NetworkStream s)
	{
		B2Input inp = new B2Input(s);
		while (true) {
			int len;
			try {
				len = inp.readInt();
			} catch (EndOfStreamException) {
				return;
			}
			if (len <= 0) {
				continue;
			}
			byte[] buf = new byte[len];
			for (int n = 0, k; n < len; n += k) {
				if ((k = s.Read(buf, n, len - n)) <= 0) {
					return;
				}
			}
			B2Input r = new B2Input(buf);
			int sk = r.readInt(), id = r.readInt();
			MemoryStream body = new MemoryStream(), frame = new MemoryStream();
			Cmd cmd;
			if (cmds.TryGetValue(id, out cmd)) {
				object[] args = cmd.args.Select(t => Read(r, t)).ToArray();
				ReturnStatus st = new ReturnStatus();
				object[] rep = cmd.reply.Select(Default).ToArray();
				B2Output bo = new B2Output(body);
				lock (gate) {
					Handle(cmd.name, args, sk, st, rep);
					B2Serial.writeInt(bo, id);
					st.writeObject(bo);
					foreach (B2Serial x in rep) {
						x.writeObject(bo);
					}
				}
				Console.WriteLine(cmd.name + " uid " + sk);
			} else {
				Console.WriteLine("unknown command " + id + " uid " + sk);
			}
			B2Output fo = new B2Output(frame);
			B2Serial.writeInt(fo, (int)body.Length);
			fo.write(body.ToArray());
			s.Write(frame.ToArray(), 0, (int)frame.Length);
		}
	}

	static object Read(B2Input i, Type t)
	{
		if (t == typeof(int)) {
			return B2Serial.readInt(i);
		}
		if (t == typeof(string)) {
			return B2Serial.readString(i);
		}
		if (t == typeof(bool)) {
			return B2Serial.readBool(i);
		}
		if (t == typeof(long)) {
			return B2Serial.readLong(i);
		}
		if (t == typeof(double)) {
			return B2Serial.readDouble(i);
		}
		return t.GetMethod("readInstance", new[] { typeof(B2Input) }).Invoke(null, new object[] { i });
	}

	// A new reply object with every list field empty (not null); strings keep their initialisers.
	static object Default(Type t)
	{
		object o = Activator.CreateInstance(t);
		foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			if (f.FieldType == typeof(ArrayList)) {
				f.SetValue(o, new ArrayList());
			}
		}
		return o;
	}

	static int JavaHash(string s)
	{
		int h = 0;
		foreach (char c in s) {
			h = 31 * h + c;
		}
		return h;
	}

	static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	static void Handle(string n, object[] a, int sk, ReturnStatus st, object[] r)
	{
		Func<int, int> I = k => (int)a[k];
		User u;
		NAlliance al;
		sessions.TryGetValue(sk, out u);
		if ((n == "login" || n == "loginUser") && Version((string)a[a.Length - 1]) < Version(minVersion)) {
			st.succ = -5;
			st.msg = "update the game";
			return;
		}
		switch (n) {
		case "getUsersForUid":
			((NUsers)r[0]).users.AddRange(users.Values.Where(x => x.key != null && x.key == (string)a[0]).Select(x => x.u).ToList());
			return;
		case "login":
			u = NewUser((string)a[2], I(0), (string)a[1], I(5));
			Fill(r, u, 0, r.Length, Session(u));
			return;
		case "loginUser":
			if (!users.TryGetValue(I(0), out u) || u.key == null) {
				st.succ = -3;
				st.msg = "no such user";
				return;
			}
			u.u.previousLoginDate = u.lastLogin;
			u.lastLogin = Now();
			// A returning player's gems for the time away wait in a system mail.
			u.u.lastLoginDiamond = offlineGems;
			if (offlineGems > 0) {
				mails.Add(new KeyValuePair<int, NMail>(u.u.id, new NMail { id = ++lastMail, createDate = Now(), title = "Offline reward", content = "Gems for your time away.", attachment = "[{\"type\":\"Diamonds\",\"count\":" + offlineGems + "}]" }));
			}
			Fill(r, u, 0, r.Length, Session(u));
			return;
		case "forgetUIDForIOS": {
			// Name and password set in the guide (setName) give back the account's key.
			User f = users.Values.FirstOrDefault(x => x.key != null && x.pass.Length > 0 && x.u.name == (string)a[0] && x.pass == (string)a[1]);
			if (f == null) {
				st.succ = -2;
				st.msg = "wrong name or password";
			} else {
				((OutStrVal)r[0]).val = f.key;
			}
			return;
		}
		case "loingCM":
			((NUsers)r[0]).users.AddRange(users.Values.Where(x => x.card != null && x.card == (string)a[0] && x.pass == (string)a[1]).Select(x => x.u).ToList());
			return;
		case "fastRegisterCM":
		case "ordinaryRegisterCM": {
			// A China Mobile account: a card number and password, made up here or chosen; a chosen card
			// already held takes another user only with its password.
			bool fast = n == "fastRegisterCM";
			string card = fast ? (80000000 + lastId + 1).ToString() : (string)a[8], pass = fast ? random.Next(100000, 1000000).ToString() : (string)a[9];
			if (users.Values.Any(x => x.card == card && x.pass != pass)) {
				st.succ = -2;
				st.msg = "card taken";
				return;
			}
			u = NewUser((string)a[2], I(0), (string)a[1], I(5));
			u.card = card;
			u.pass = pass;
			r[0] = new NCmUser { id = u.u.id, card = card, pass = pass };
			return;
		}
		case "buy":
		case "buyDiamond":
			st.succ = -2;
			st.msg = "unpaid";
			return;
		}
		if (u == null && sk == 0) {
			return;
		}
		if (u == null || u.session != sk) {
			// A session a later login of the same player closed: its heartbeat says so (16); any
			// other request on it, or on a session never given, is refused (-1).
			if (u != null && n == "heartbeat") {
				((NHeartBeat)r[0]).types.Add(16);
			} else {
				st.succ = -1;
				st.msg = "TID_ERROR_POP_UP_CONNECTION_LOST_TITLE";
			}
			return;
		}
		NUser me = u.u;
		switch (n) {
		case "goHome":
			// The client reports no step of the guide's battles (from 100); their last one goes home
			// through here (step 115), and the guide goes on at its last step.
			if (me.guide >= 100) {
				me.guide = 116;
			}
			Fill(r, u, 0, r.Length, sk);
			break;
		case "heartbeat": {
			// What the player has not fetched yet (1 mails, 2 world chats, 7 private chats), then the
			// codes events left.
			ArrayList t = ((NHeartBeat)r[0]).types;
			if (mails.Any(m => m.Key == me.id && m.Value.id > u.seenMail)) {
				t.Add(1);
			}
			if (chats.Any(c => c.c.id > u.seenChat && c.c.topic == 1)) {
				t.Add(2);
			}
			if (chats.Any(c => c.c.id > u.seenChat && c.c.topic == 2 && c.to == me.id)) {
				t.Add(7);
			}
			t.AddRange(u.news.ToList());
			u.news.Clear();
			break;
		}
		case "refreshUserBase":
			r[0] = me;
			break;
		case "newOrder":
			// An order to pay through the channel's SDK; nothing here pays it.
			((OutIntVal)r[0]).val = ++lastOrder;
			break;
		case "buyResource":
			me.diamond -= I(1);
			foreach (Database.ResourcePack p in Table<Database.ResourcePacks>("resource_packs").Cast<Database.ResourcePack>().Where(p => p.ID == I(0))) {
				me.gold += p.Resource == "Gold" ? I(2) : 0;
				me.elixir += p.Resource == "Elixir" ? I(2) : 0;
			}
			break;
		case "buyShield":
			foreach (Database.Shield s in Table<Database.Shields>("shields").Cast<Database.Shield>().Where(s => s.ID == I(0))) {
				me.diamond -= s.Diamonds;
				u.shieldEnd = Math.Max(u.shieldEnd, Now()) + s.TimeH * 3600000L;
				foreach (NShield ns in u.shields.Cast<NShield>().Where(ns => ns.shieldId == s.ID)) {
					ns.buyDate = Now();
				}
			}
			break;
		case "buyReserve":
			me.canReseveCount++;
			break;
		case "complateTask": {
			NTask t = u.tasks.Cast<NTask>().FirstOrDefault(x => x.achievementId == I(0));
			Database.Achievement done = Table<Database.Achievements>("achievements").Cast<Database.Achievement>().FirstOrDefault(x => x.ID == I(0));
			if (t == null || done == null) {
				st.succ = -2;
				break;
			}
			u.tasks.Remove(t);
			me.diamond += done.DiamondReward;
			foreach (string next in done.NextID.Split(',').Where(x => x.Trim().Length > 0)) {
				u.tasks.Add(new NTask { achievementId = int.Parse(next) });
			}
			break;
		}
		case "getActivity":
			((NActivitys)r[0]).activities.AddRange(Acts(u));
			break;
		case "completeActivity":
		case "activationCode": {
			// An invite code is another player's; each activity is done once.
			NActivity act = Acts(u).FirstOrDefault(x => x.id == I(0));
			User inviter = n == "activationCode" ? users.Values.FirstOrDefault(x => x != u && x.u.invitationCode == (string)a[1]) : u;
			if (act == null || act.complete) {
				st.succ = -3;
			} else if (inviter == null) {
				st.succ = -2;
			} else {
				act.complete = true;
				if (inviter != u) {
					inviter.invited.Add(u);
				}
			}
			break;
		}
		case "turntable":
			foreach (NActivity act in Acts(u).Where(x => Huodong(x).Type == Database.Huodong.TP_11_TURNTABLE)) {
				if (act.completeCount >= 3) {
					st.succ = -2;
				} else {
					act.completeCount++;
					((OutIntVal)r[0]).val = random.Next(1, 9);
				}
			}
			break;
		case "beginEvpAttack":
			foreach (NActivity act in Acts(u).Where(x => Huodong(x).Type == Database.Huodong.TP_21_LOST_CARAVAN)) {
				act.data = "{\"isAttack\":true}";
			}
			break;
		case "getDiamond2":
			((OutIntVal)r[0]).val = me.diamond;
			break;
		case "refreshResource":
			((OutIntVal)r[0]).val = me.gold;
			((OutIntVal)r[1]).val = me.elixir;
			((OutIntVal)r[2]).val = me.diamond;
			break;
		case "guide":
			me.guide = I(0);
			break;
		case "systemSet":
			me.music = (bool)a[0];
			me.soundEffect = (bool)a[1];
			me.language = I(2);
			break;
		case "setName":
			if (users.Values.Any(x => x != u && x.u.name == (string)a[0])) {
				st.succ = -2;
				st.msg = "name taken";
			} else {
				me.name = (string)a[0];
				u.pass = string.IsNullOrEmpty((string)a[1]) ? u.pass : (string)a[1];
			}
			break;
		case "saveMyInviter":
			if (!users.Values.Any(x => x != u && x.u.invitationCode == (string)a[0])) {
				st.succ = -2;
				st.msg = "no such inviter";
			}
			break;
		case "randomName":
			((OutStrVal)r[0]).val = "Chief" + random.Next(1000, 10000);
			break;
		case "quickenResource":
			// A gem boost runs from now for the minutes of global 72 (collectors), 73 (barracks) or 74 (spells).
			foreach (NResourceFactory f in u.rf.Cast<NResourceFactory>().Where(f => f.clientId == I(0))) {
				f.quickenBeginDate = Now();
				f.quickenEndDate = Now() + Global(72) * 60000L;
			}
			break;
		case "quickenCharacter":
			u.boosts[I(0)] = new[] { Now(), Now() + Global(73) * 60000L };
			break;
		case "quickenSpell":
			me.spellQuickenBeginDate = Now();
			me.spellQuickenEndDate = Now() + Global(74) * 60000L;
			break;
		case "harvestResource":
			foreach (NResourceFactory f in u.rf) {
				if (f.clientId == I(0)) {
					f.lastHarvestDate = Now();
				}
			}
			me.gold = I(2);
			me.elixir = I(3);
			me.darkElixir = I(4);
			break;
		case "buildBuilding":
			u.b.Add(new NBuilding { id = I(1), bid = I(2), uid = me.id, lvl = 1, x = I(6), y = I(7) });
			u.fresh.Add(I(1));
			me.maxBuildId = Math.Max(me.maxBuildId, I(1));
			break;
		case "upgradeBuilding":
			u.up.Add(I(1));
			break;
		case "buildFinish":
		case "finishNow":
			Finish(u, I(0));
			break;
		case "cancelBuilding":
			if (u.fresh.Remove(I(0))) {
				Remove(u.b, I(0));
			}
			u.up.Remove(I(0));
			break;
		case "moveBuilding":
			Move(u.b, I(0), I(1), I(2));
			break;
		case "moveBuildings":
			foreach (MoveItem m in ((MoveItems)a[0]).items) {
				Move(u.b, m.client, m.x, m.y);
			}
			break;
		case "buildTrap":
			u.t.Add(new NTrap { id = I(1), trapId = I(2), uid = me.id, x = I(5), y = I(6) });
			me.maxBuildId = Math.Max(me.maxBuildId, I(1));
			break;
		case "sellTrap":
			Remove(u.t, I(0));
			break;
		case "moveTrap":
			Move(u.t, I(0), I(1), I(2));
			break;
		case "buildDeco":
			u.d.Add(new NDeco { id = I(1), decoId = I(2), uid = me.id, x = I(6), y = I(7) });
			me.maxBuildId = Math.Max(me.maxBuildId, I(1));
			break;
		case "sellDeco":
			Remove(u.d, I(0));
			break;
		case "moveDeco":
			Move(u.d, I(0), I(1), I(2));
			break;
		case "buildObstacle":
			u.o.Add(new NObstacle { id = I(0), obstacleId = I(1), uid = me.id, x = I(2), y = I(3) });
			me.maxBuildId = Math.Max(me.maxBuildId, I(0));
			me.lastBuildObstaclesDate = Now();
			break;
		case "removeObstacleFinish":
		case "removeObstacleFinishNow":
			Remove(u.o, I(0));
			break;
		case "destoryTombStone":
			for (int k = 0; k < I(0); k++) {
				u.o.Remove(u.o.Cast<NObstacle>().FirstOrDefault(x => x.obstacleId == startTombs[0, 0]));
			}
			break;
		case "buildCharacter": {
			BuildCharacter bc = (BuildCharacter)a[2];
			List<int[]> q = Queue(u, I(0));
			if (q.Count == 0) {
				u.qStart[I(0)] = bc.beginDate > 0 ? bc.beginDate : Now();
			}
			foreach (BuildCharacterItem it in bc.items) {
				q.Add(new[] { it.characterId, it.buildNum });
				Pay(me, it.resourceType, it.spendCost);
			}
			break;
		}
		case "buildCharacterFinish": {
			List<int[]> q = Queue(u, I(0));
			if (q.Count > 0) {
				Add(u.chars, q[0][0], 1);
				Take(q, q[0][0], 1);
			}
			u.qStart[I(0)] = Now();
			break;
		}
		case "cancelCharacter":
			foreach (BuildCharacterItem it in ((BuildCharacter)a[1]).items) {
				Take(Queue(u, I(0)), it.characterId, it.buildNum);
			}
			Pay(me, (string)a[2], -I(3));
			break;
		case "fastBuildCharacter":
			foreach (int[] e in Queue(u, I(0))) {
				Add(u.chars, e[0], e[1]);
			}
			Queue(u, I(0)).Clear();
			me.diamond = I(2);
			break;
		case "buildSpell":
			if (u.spellQ.Count == 0) {
				me.lastBuildSpellDate = Now();
			}
			u.spellQ.Add(new[] { I(0), I(2) });
			Pay(me, (string)a[3], I(4));
			break;
		case "buildSpellFinish":
			Add(u.spells, I(0), Take(u.spellQ, I(0), 1));
			me.lastBuildSpellDate = Now();
			break;
		case "cancelSpell":
			Take(u.spellQ, I(0), I(1));
			Pay(me, (string)a[2], -I(3));
			break;
		case "fastBuildSpell":
			foreach (int[] e in u.spellQ) {
				Add(u.spells, e[0], e[1]);
			}
			u.spellQ.Clear();
			me.diamond = I(1);
			break;
		case "upgradeCharacter":
		case "upgradeSpell":
			// Laboratory research: objectType 2 a troop, 1 a spell.
			u.lab = new NLaboratoryfactory { objectType = n == "upgradeSpell" ? 1 : 2, objectId = I(0), upgradeDate = Now() };
			Pay(me, (string)a[2], I(3));
			break;
		case "upgradeCharacterFinish":
			u.charLvl[I(0)] = Lvl(u.charLvl, I(0)) + 1;
			u.lab = new NLaboratoryfactory();
			break;
		case "upgradeSpellFinish":
			u.spellLvl[I(0)] = Lvl(u.spellLvl, I(0)) + 1;
			u.lab = new NLaboratoryfactory();
			break;
		case "upgradeLvlFinishNow":
			if (u.lab.objectType != 0) {
				Dictionary<int, int> lv = u.lab.objectType == 1 ? u.spellLvl : u.charLvl;
				lv[u.lab.objectId] = Lvl(lv, u.lab.objectId) + 1;
			}
			u.lab = new NLaboratoryfactory();
			me.diamond -= I(0);
			break;
		case "buyHero": {
			Database.Hero h = Hero(I(0), 1);
			u.heroes[I(0)] = new NHero { id = I(0), heroId = I(0), lvl = 1, life = h == null ? 0 : h.Hitpoints, skills = new ArrayList(), isBuy = true };
			me.diamond -= h == null ? 0 : h.HeroCost;
			break;
		}
		case "defendHero":
			if (u.heroes.ContainsKey(I(0))) {
				u.heroes[I(0)].isDefend = (bool)a[1];
			}
			break;
		case "restoreHeroLife":
		case "upgradeHero":
			if (u.heroes.ContainsKey(I(0))) {
				NHero h = u.heroes[I(0)];
				h.lvl += n == "upgradeHero" ? 1 : 0;
				Database.Hero d = Hero(h.heroId, h.lvl);
				h.life = d == null ? h.life : d.Hitpoints;
				h.supHHTime = 0;
				// From level 5 the hero has the skill of its level-5 row (the client shows it as skill 1).
				Database.Hero born = h.lvl >= 5 ? Hero(h.heroId, 5) : null;
				Database.HeroSkill k = born == null ? null : Table("hero_skill").Cast<Database.HeroSkill>().FirstOrDefault(x => x.ID == born.HeroSkills);
				if (k != null) {
					Skill(h, k.GID);
				}
			}
			break;
		case "upgradeHeroSkill":
		case "restoreHeroSkill":
			if (u.heroes.ContainsKey(I(0))) {
				NHeroSkill k = Skill(u.heroes[I(0)], I(1));
				k.lvl += n == "upgradeHeroSkill" ? 1 : 0;
				k.useCount = n == "upgradeHeroSkill" ? 0 : Math.Max(0, k.useCount - I(2));
			}
			break;
		case "setFromHeroLife":
			// After a battle: the hero's life, and the minutes it takes to heal back to full.
			if (u.heroes.ContainsKey(I(1))) {
				NHero h = u.heroes[I(1)];
				Database.Hero d = Hero(h.heroId, h.lvl);
				h.life = I(2);
				h.exp = I(3);
				h.supHHTime = d == null || h.life >= d.Hitpoints ? 0 : (long)Math.Ceiling((d.Hitpoints - h.life) * (double)d.RegenerationTimeMinutes / d.Hitpoints);
			}
			break;
		case "setFromHeroSkill":
			// After a battle: the skill's uses, each back after its SkillTimeM minutes.
			if (u.heroes.ContainsKey(I(1))) {
				NHeroSkill k = Skill(u.heroes[I(1)], I(2));
				Database.HeroSkill d = Table("hero_skill").Cast<Database.HeroSkill>().FirstOrDefault(x => x.GID == k.skillId && x.LV == k.lvl);
				if (d != null) {
					k.useCount = I(3);
					k.exp = I(4);
					k.lastAttackDate = (long)k.useCount * d.SkillTimeM;
				}
			}
			break;
		case "refreshHeroSkill": {
			// A skill drawn from the Renovate rows; updateHeroSkill then puts it in the second slot.
			ArrayList draw = Table("Renovate");
			((OutIntVal)r[0]).val = ((Database.Renovate)draw[new Random().Next(draw.Count)]).skillID;
			break;
		}
		case "updateHeroSkill": {
			Database.HeroSkill k = Table("hero_skill").Cast<Database.HeroSkill>().FirstOrDefault(x => x.ID == I(1));
			if (u.heroes.ContainsKey(I(0)) && k != null) {
				NHero h = u.heroes[I(0)];
				h.skills.Remove(h.skills.Cast<NHeroSkill>().FirstOrDefault(x => !x.isFirst));
				h.skills.Add(new NHeroSkill { id = k.ID, skillId = k.GID, lvl = k.LV });
			}
			break;
		}
		case "findOthers2":
		case "findOthersForMedal":
		case "revenge3": {
			// Items 0..8 are the target's village, 9..12 the attacker's own troops, heroes, spells, clan troops.
			Report was = n == "revenge3" ? reports.Find(x => x.id == I(0) && x.to == u) : null;
			User v = n == "findOthers2" ? Other(u) : was != null ? was.by : ByName((string)a[0]);
			if (v == null || v == u) {
				st.succ = -2;
				break;
			}
			if (n == "findOthers2" && (bool)a[0]) {
				me.diamond = I(1);
			} else if (n == "findOthers2") {
				me.gold = I(1);
			} else if (was != null) {
				was.mail.canRevenge = false;
			}
			u.target = v.u.id;
			u.npc = 0;
			Fill(r, v, 0, 9, 0);
			Fill(r, u, 9, r.Length, 0);
			break;
		}
		case "pve":
			u.target = 0;
			u.npc = me.lastNpcId = I(0);
			Fill(r, Fortify(Village(new User(), I(0), me.serverId, me.language)), 0, r.Length, 0);
			break;
		case "viewUser2": {
			User v;
			Fill(r, users.TryGetValue(I(0), out v) ? v : Other(u), 0, r.Length, 0);
			break;
		}
		case "viewReport2": {
			// The defender's village, the attack's deploys, the clan troops and heroes the attacker sent.
			Report rep = reports.Find(x => x.id == I(0) && x.to == u);
			if (rep == null) {
				st.succ = -2;
				break;
			}
			Fill(r, u, 1, 8, 0);
			Fill(r, u, 10, 11, 0);
			r[0] = rep.r;
			r[8] = rep.clan;
			r[9] = rep.heroes;
			break;
		}
		case "attackHistory":
			foreach (Report rep in reports.Where(x => x.to != null && (x.by == u || x.to == u))) {
				User v = rep.by == u ? rep.to : rep.by;
				((NAttackHistorys)r[0]).historys.Add(new NAttackHistory { userName = v.u.name, point = v.u.points, isAttack = rep.by == u });
			}
			break;
		case "beginAttack":
		case "beginAttack2":
		case "beginAttack3":
			me.lastAttackReportId = I(0);
			break;
		case "beginAttack4":
			// A medal attack costs global 125 in medals. Having attacked, the player was warned that
			// deployed troops are used up (UIPMyAnchor.clickAttack).
			me.lastAttackReportId = I(1);
			me.is_Tip_buckle_Bing = true;
			User hit;
			users.TryGetValue(u.target, out hit);
			u.att = new Report { id = ++lastReport, by = u, to = u.npc > 0 ? null : hit, npc = u.npc, begin = Now(), lost = I(3), revenge = (bool)a[5] };
			u.att.r.id = u.att.id;
			reports.Add(u.att);
			if ((bool)a[0]) {
				me.medal = Math.Max(0, me.medal - Global(125));
			}
			break;
		case "dropCharacter":
			foreach (NAttackPoint p in ((NAttackPoints)a[1]).attackPoints) {
				Add(u.chars, p.objId, -1);
				p.objType = 1;
				p.lvl = Lvl(u.charLvl, p.objId);
				Drop(u, p);
			}
			break;
		case "fireSpell":
			Add(u.spells, I(1), -1);
			Drop(u, new NAttackPoint { objType = 2, objId = I(1), lvl = Lvl(u.spellLvl, I(1)), lazyTimeMs = I(2), x = (double)a[3], y = (double)a[4] });
			break;
		case "dropHero":
			if (u.att != null && u.heroes.ContainsKey(I(1))) {
				u.att.hero = true;
				u.att.heroes.heros.Add(u.heroes[I(1)]);
			}
			Drop(u, new NAttackPoint { objType = 4, objId = I(1), lvl = u.heroes.ContainsKey(I(1)) ? u.heroes[I(1)].lvl : 1, x = (double)a[2], y = (double)a[3], lazyTimeMs = I(4) });
			break;
		case "dropAlliance":
			// The clan castle's troops leave it for the battle.
			if (u.att != null) {
				Fill(new object[] { u.att.clan }, u, 0, 1, 0);
			}
			u.allyChars.Clear();
			Drop(u, new NAttackPoint { objType = 3, objId = alliances.TryGetValue(u.ally, out al) ? al.icon : 0, lazyTimeMs = I(1), x = (double)a[2], y = (double)a[3] });
			break;
		case "harvest": {
			// What the attacker takes, the player attacked loses; that player's resources refresh (15),
			// and the whole profile once the attack ends (17).
			User v;
			users.TryGetValue(u.target, out v);
			foreach (RobResourceItem it in ((RobResource)a[1]).items) {
				Rob(me, it.resourceType, it.num);
				if (v != null) {
					Rob(v.u, it.resourceType, -it.num);
					v.news.Add(15);
				}
				if (u.att != null) {
					u.att.loot[it.resourceType == "Gold" ? 0 : it.resourceType == "Elixir" ? 1 : 2] += it.num;
				}
			}
			break;
		}
		case "dead":
			// A fallen attacker leaves a tombstone in a player's village.
			foreach (Dead d in ((Deads)a[1]).deads) {
				if (u.att != null && u.att.to != null) {
					NUser to = u.att.to.u;
					u.att.to.o.Add(new NObstacle { id = ++to.maxBuildId, obstacleId = Table<Database.Obstacles>("obstacles").Cast<Database.Obstacle>().Where(x => x.Name == "TombStone").Select(x => x.ID).FirstOrDefault(), uid = to.id, x = d.x, y = d.y });
				}
			}
			break;
		case "attackGetPoint":
			// Medals are the stars won once a hero fights (UIPAttackTarget.refeshFightGetMedal).
			if (u.att != null) {
				u.att.star += I(1);
				u.att.point += I(2);
				u.att.medal += u.att.hero ? I(1) : 0;
			}
			me.exp += I(3);
			break;
		case "attackEnd":
		case "sendAttackQuit": {
			User v;
			if (users.TryGetValue(u.target, out v)) {
				v.news.Add(17);
			}
			End(u);
			break;
		}
		case "mailsForPage":
		case "mailsSummary": {
			// The attacks on this player, newest first: a page of 20, or those since the given time.
			IEnumerable<NAttackMail> l = reports.Where(x => x.to == u && x.mail != null).Select(x => x.mail).Reverse();
			((NAttackMails)r[0]).attackMails.AddRange((n == "mailsForPage" ? l.Skip(I(0) * 20).Take(20) : l.Where(m => m.createTime > (long)a[0])).ToList());
			break;
		}
		case "sendGlobal":
			Say(u, 1, 0, (string)a[0]);
			break;
		case "sendPrivate":
			Say(u, 2, I(0), (string)a[1]);
			break;
		case "sendAllianceChats":
			if (alliances.TryGetValue(u.ally, out al)) {
				Say(u, 3, 0, (string)a[0]);
				Tell(al, 10, 7);
			}
			break;
		case "sendPrivate2":
		case "send2": {
			User to = ByName((string)a[0]);
			if (to == null) {
				st.succ = -2;
				st.msg = "no such user";
			} else if (n == "send2") {
				Mail(u, to.u.id, (string)a[1], (string)a[2]);
			} else {
				Say(u, 2, to.u.id, (string)a[1]);
			}
			break;
		}
		case "getChats":
			Chats(r, u, c => true, 0);
			break;
		case "getNewChats":
			Chats(r, u, c => c.c.topic != 3, u.seenChat);
			break;
		case "getNewPrivateChats":
			Chats(r, u, c => c.c.topic == 2, u.seenChat);
			break;
		case "getAllianceChats":
			Chats(r, u, c => c.c.topic == 3, 0);
			break;
		case "getNewAllianceChats":
			Chats(r, u, c => c.c.topic == 3, I(0));
			break;
		case "send":
			Mail(u, I(0), (string)a[1], (string)a[2]);
			break;
		case "sendAllianceMail":
			if (alliances.TryGetValue(u.ally, out al)) {
				foreach (NAllianceMember m in al.allianceMembers) {
					Mail(u, m.userId, (string)a[0], (string)a[1]);
				}
			}
			break;
		case "getEmail":
		case "getNewEmail": {
			List<NMail> mine = mails.Where(m => m.Key == me.id).Select(m => m.Value).ToList();
			// The inbox in pages of ten, newest first (past the last page, no list); new mail is what
			// the player has not fetched yet.
			ArrayList page = new ArrayList(n == "getEmail" ? mine.AsEnumerable().Reverse().Skip(I(0) * 10).Take(10).ToList() : mine.Where(m => m.id > u.seenMail).ToList());
			((NMails)r[0]).mails = page.Count > 0 || n == "getNewEmail" ? page : null;
			u.seenMail = mine.Select(m => m.id).DefaultIfEmpty(u.seenMail).Max();
			break;
		}
		case "viewed":
			foreach (KeyValuePair<int, NMail> m in mails) {
				if (m.Key == me.id && m.Value.id == I(0)) {
					m.Value.viewed = true;
				}
			}
			break;
		case "deleteMail":
			mails.RemoveAll(m => m.Key == me.id && m.Value.id == I(0));
			break;
		case "receiveAttachment":
			foreach (NMail m in mails.Where(m => m.Key == me.id && m.Value.id == I(0) && !m.Value.isReceive).Select(m => m.Value)) {
				m.isReceive = true;
				foreach (Hashtable h in (ArrayList)JSON.JsonDecode(m.attachment)) {
					int k = int.Parse(h["count"].ToString());
					if ((string)h["type"] == "Gold") {
						me.gold += k;
					} else if ((string)h["type"] == "Elixir") {
						me.elixir += k;
					} else if ((string)h["type"] == "Diamonds") {
						me.diamond += k;
					}
				}
			}
			break;
		case "createAlliance":
		case "createAlliance2":
			if (alliances.Values.Any(x => x.name == (string)a[0])) {
				// The client keeps the clan of the reply: the player's own stays.
				st.succ = -2;
				st.msg = "name taken";
				Fill(r, u, 0, 1, 0);
				break;
			}
			Leave(u, 3);
			al = (NAlliance)Default(typeof(NAlliance));
			al.id = ++lastAlly;
			al.name = (string)a[0];
			al.summary = (string)a[1];
			al.icon = I(2);
			al.god = n == "createAlliance2" ? I(3) : 0;
			al.createUserId = me.id;
			alliances[al.id] = al;
			Join(u, al, 1);
			r[0] = al;
			break;
		case "joinAlliance":
			// A request the clan's leaders accept or reject; 11 when one is already waiting. The leaders
			// fetch the whole list (5): the client's list takes each reply whole.
			if (joins.Any(j => j.Key == I(0) && j.Value.userId == me.id)) {
				st.succ = 11;
			} else if (alliances.TryGetValue(I(0), out al) && al.id != u.ally) {
				joins.Add(new KeyValuePair<int, NJoinAllianceRequest>(al.id, new NJoinAllianceRequest { id = ++lastClanItem, userId = me.id, userName = me.name, lvl = me.lvl, createDate = Now() }));
				Tell(al, 5, 3);
			}
			break;
		case "acceptedInvite":
			mails.RemoveAll(m => m.Key == me.id && m.Value.type == 1 && m.Value.target_id == I(0));
			if (alliances.TryGetValue(I(0), out al) && al.id != u.ally) {
				Leave(u, 3);
				Join(u, al, 6);
				News(al, 1, string.Empty, me.name);
			}
			break;
		case "viewJoinRequest":
		case "getNewJoinRequest":
			((NJoinAllianceRequests)r[0]).requests.AddRange(joins.Where(j => j.Key == u.ally && (n == "viewJoinRequest" || j.Value.id > I(0))).Select(j => j.Value).ToList());
			break;
		case "agreeJoinAlliance":
		case "rejectJoinAlliance": {
			KeyValuePair<int, NJoinAllianceRequest> j = joins.FirstOrDefault(x => x.Key == u.ally && x.Value.id == I(0));
			User v;
			if (j.Value == null || !alliances.TryGetValue(j.Key, out al)) {
				break;
			}
			joins.Remove(j);
			if (n == "agreeJoinAlliance" && users.TryGetValue(j.Value.userId, out v)) {
				Leave(v, 3);
				Join(v, al, 6);
				v.news.Add(9);
				News(al, 2, me.name, v.u.name);
			}
			Tell(al, 5, 3);
			break;
		}
		case "quitAlliance":
			Leave(u, 3);
			break;
		case "disbandAlliance":
			if (alliances.TryGetValue(u.ally, out al)) {
				Tell(al, 8, 7);
				foreach (User m in users.Values.Where(x => x.ally == al.id)) {
					m.ally = 0;
				}
				alliances.Remove(al.id);
			}
			break;
		case "expelMember":
		case "upgradeMember": {
			User v;
			NAllianceMember m = alliances.TryGetValue(u.ally, out al) ? al.allianceMembers.Cast<NAllianceMember>().FirstOrDefault(x => x.userId == I(0)) : null;
			if (m == null || !users.TryGetValue(m.userId, out v)) {
				break;
			}
			if (n == "expelMember") {
				Leave(v, 0);
				v.news.Add(9);
				News(al, 6, me.name, m.userName);
			} else {
				News(al, I(1) < m.post ? 5 : 4, me.name, m.userName);
				m.post = I(1);
			}
			// The members' lists show the new rank (or the member gone) after a refresh.
			Tell(al, 9, 7);
			break;
		}
		case "updateAlliance":
			if (alliances.TryGetValue(u.ally, out al)) {
				al.icon = I(0);
				al.summary = (string)a[1];
				Tell(al, 9, 7);
			}
			break;
		case "updateAllianceGod":
			if (alliances.TryGetValue(u.ally, out al)) {
				al.god = I(0);
				al.godLvl = 0;
				Tell(al, 9, 7);
			}
			break;
		case "getAllianceEvent":
		case "newAllianceEvent":
			((NAllianceEvents)r[0]).events.AddRange(events.Where(e => e.Key == u.ally && (n == "getAllianceEvent" || e.Value.id > I(0))).Select(e => e.Value).ToList());
			break;
		case "requestAllianceReinforce":
			// Read back at login as the start of the request's cooldown; the clan castle's room is asked for.
			me.lastNeedHelpDate = Now();
			if (alliances.TryGetValue(u.ally, out al)) {
				NBuilding castle = u.b.Cast<NBuilding>().FirstOrDefault(b => b.bid == 15);
				helps.RemoveAll(h => h.Value.userId == me.id);
				helps.Add(new KeyValuePair<int, NeedHelpRequest>(al.id, new NeedHelpRequest { id = ++lastClanItem, userId = me.id, userName = me.name, lvl = me.lvl, createDate = Now(),
					needCharacter = Row("buildings", 15, castle == null ? 1 : castle.lvl, "HousingSpace"), existingCharacter = u.allyChars.Sum(c => c.Value * Row("characters", c.Key, 1, "HousingSpace")) }));
				Tell(al, 11, 7);
			}
			break;
		case "getNeedHelps":
		case "getNewNeedHelps":
			((NeedHelpRequests)r[0]).requests.AddRange(helps.Where(h => h.Key == u.ally && (n == "getNeedHelps" || h.Value.id > I(0))).Select(h => h.Value).ToList());
			break;
		case "reinforceAlliance": {
			// The donor's troops go to the asker's clan castle; -2 when the donor has none or it is full.
			KeyValuePair<int, NeedHelpRequest> h = helps.FirstOrDefault(x => x.Value.id == I(0));
			int room = h.Value == null ? 0 : h.Value.needCharacter - h.Value.existingCharacter, space = Row("characters", I(1), 1, "HousingSpace");
			User v;
			int have;
			if (h.Value == null || !u.chars.TryGetValue(I(1), out have) || have < I(2) || space * I(2) > room || !users.TryGetValue(h.Value.userId, out v)) {
				st.succ = -2;
				break;
			}
			Add(u.chars, I(1), -I(2));
			Add(v.allyChars, I(1), I(2));
			h.Value.existingCharacter += space * I(2);
			// The members' list reads back the troops each one donated and received (9: refresh).
			foreach (NAllianceMember m in alliances[h.Key].allianceMembers) {
				m.donate += m.userId == me.id ? I(2) : 0;
				m.receive += m.userId == v.u.id ? I(2) : 0;
			}
			v.news.Add(13);
			Tell(alliances[h.Key], 12, 7);
			Tell(alliances[h.Key], 9, 7);
			break;
		}
		case "getNAllianceCharacters":
			Fill(r, u, 0, r.Length, 0);
			break;
		case "inviteJoinAlliance": {
			User to = ByName((string)a[0]);
			if (to == null) {
				st.succ = -2;
			} else if (mails.Any(m => m.Key == to.u.id && m.Value.type == 1 && m.Value.target_id == u.ally)) {
				st.succ = -3;
			} else if (alliances.TryGetValue(u.ally, out al)) {
				Mail(u, to.u.id, al.name, al.summary);
				mails[mails.Count - 1].Value.type = 1;
				mails[mails.Count - 1].Value.target_id = al.id;
			}
			break;
		}
		case "rejectInvite":
			mails.RemoveAll(m => m.Key == me.id && m.Value.type == 1 && m.Value.target_id == I(0));
			break;
		case "sendInvite":
			// A recruiting post in the world chat, linked to the clan.
			Say(u, 1, 0, (string)a[0]);
			chats[chats.Count - 1].c.topic_target_id = u.ally;
			break;
		case "top": {
			// Players by trophies, clans by points; the rank is the place in the list.
			int k = 0;
			foreach (User v in users.Values.Where(x => x.key != null).OrderByDescending(x => x.u.points).ThenBy(x => x.u.id)) {
				k++;
				string clan = alliances.TryGetValue(v.ally, out al) ? al.name : string.Empty;
				((NTopUsers)r[0]).topUsers.Add(new NTopUser { uid = v.u.id, name = v.u.name, top = k, yesterdayTop = k, points = v.u.points, allianceId = v.ally, allianceName = clan, icon = al == null ? 0 : al.icon });
			}
			break;
		}
		case "topAlliance": {
			int k = 0;
			foreach (NAlliance x in alliances.Values.OrderByDescending(x => x.point).ThenBy(x => x.id)) {
				k++;
				((NTopAlliances)r[0]).topUsers.Add(new NTopAlliance { aid = x.id, name = x.name, top = k, yesterdayTop = k, points = x.point, members = x.memberCount, maxMembers = 50, icon = x.icon });
			}
			break;
		}
		case "recommendAlliances":
			if (alliances.TryGetValue(u.ally, out al)) {
				al.subRecommendTime = 3600000;
			}
			break;
		case "getAlliance":
		case "refreshAlliance":
		case "viewAlliance":
			if (alliances.TryGetValue(n == "viewAlliance" ? I(0) : u.ally, out al)) {
				r[0] = al;
			}
			break;
		case "canJoinAlliances":
		case "searchAlliance":
			((NAlliances)r[0]).alliances.AddRange(alliances.Values.Where(x => x.id != u.ally && (n == "canJoinAlliances" || x.name.IndexOf((string)a[0] ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)).ToList());
			break;
		}
	}

	static double Version(string v)
	{
		double d;
		return double.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0;
	}

	// The resource a request spent (a negative count gives it back).
	static void Pay(NUser me, string res, int n)
	{
		if (res == "Gold") {
			me.gold -= n;
		} else if (res == "Elixir") {
			me.elixir -= n;
		} else if (res == "DarkElixir") {
			me.darkElixir -= n;
		} else if (res == "Diamonds") {
			me.diamond -= n;
		}
	}

	// A config table's rows, as the game's own Database wrapper reads its .pb file.
	static ArrayList Table(string name)
	{
		byte[] pb = File.ReadAllBytes(Path.Combine(pbs, name + ".pb"));
		return name == "Renovate" ? Database.Renovates.readInstance(pb).datas : name == "hero_skill" ? Database.HeroSkills.readInstance(pb).datas : Database.Heros.readInstance(pb).datas;
	}

	static Database.Hero Hero(int gid, int lvl)
	{
		return Table("hero").Cast<Database.Hero>().FirstOrDefault(h => h.GID == gid && h.LV == lvl);
	}

	// A hero's skill by GID; one it does not have yet is its first (the level-5 row's, upgradeHero).
	static NHeroSkill Skill(NHero h, int gid)
	{
		NHeroSkill k = h.skills.Cast<NHeroSkill>().FirstOrDefault(x => x.skillId == gid);
		if (k == null) {
			h.skills.Add(k = new NHeroSkill { id = gid, skillId = gid, lvl = 1, isFirst = true });
		}
		return k;
	}

	// The end of an attack: points and medals for the attacker, the attack mail for a player it hit,
	// stars and loot for a stage of the campaign, which opens the next one once won.
	static void End(User u)
	{
		Report rep = u.att;
		if (rep == null) {
			return;
		}
		u.att = null;
		NUser me = u.u;
		rep.r.sumMs = (int)(Now() - rep.begin);
		if (rep.npc > 0) {
			NNpc rec = u.npcs.Cast<NNpc>().FirstOrDefault(x => x.npcId == rep.npc);
			if (rec == null) {
				u.npcs.Add(rec = new NNpc { npcId = rep.npc });
			}
			rec.star = Math.Max(rec.star, rep.star);
			rec.robG += rep.loot[0];
			rec.robE += rep.loot[1];
			int next = Table<Database.Npcs>("npcs").Cast<Database.Npc>().Select(x => x.ID).Where(x => x > rep.npc).DefaultIfEmpty().Min();
			if (rep.star > 0 && next > 0 && !u.npcs.Cast<NNpc>().Any(x => x.npcId == next)) {
				u.npcs.Add(new NNpc { npcId = next });
			}
			return;
		}
		int won = rep.star > 0 ? rep.point : -rep.lost;
		me.points = Math.Max(0, me.points + won);
		me.medal += rep.medal;
		if (rep.to == null) {
			return;
		}
		NUser to = rep.to.u;
		to.points = Math.Max(0, to.points - won);
		NAlliance al;
		alliances.TryGetValue(u.ally, out al);
		rep.mail = new NAttackMail { id = rep.id, attackReportId = rep.id, enemyUserId = me.id, enemyUserName = me.name, enemyUserLvl = me.lvl,
			robGold = rep.loot[0], robElixir = rep.loot[1], robDarkElixir = rep.loot[2], robPoint = Math.Abs(won), star = rep.star, createTime = Now(),
			point = me.points, allianceId = u.ally, allianceIcon = al != null ? al.icon : 0, allianceName = al != null ? al.name : string.Empty,
			attackMailCharacters = rep.used, canRevenge = rep.revenge };
	}

	// A deploy goes into the attack's replay and its count of used troops (objType, objId).
	static void Drop(User u, NAttackPoint p)
	{
		if (u.att == null) {
			return;
		}
		u.att.r.attackPoints.Add(p);
		NAttackMailObject o = u.att.used.Cast<NAttackMailObject>().FirstOrDefault(x => x.objType == p.objType && x.objId == p.objId);
		if (o == null) {
			u.att.used.Add(o = new NAttackMailObject { objType = p.objType, objId = p.objId, lvl = p.lvl });
		}
		o.num++;
	}

	// A village to attack built from the tables: the starting village with its wall row closed into a ring
	// and, in a row below, one of each level 1 defence and one of each trap.
	static User Fortify(User v)
	{
		List<Database.Building> b = Table<Database.Buildings>("buildings").Cast<Database.Building>().Where(x => x.Lvl == 1).ToList();
		int id = v.u.maxBuildId, x = 6;
		// Its defences stand in a row at the far edge (below), not where a player's start has them; its wall row stays.
		v.b = new ArrayList(v.b.Cast<NBuilding>().Where(o => o.id <= startBuildings.GetLength(0) || o.bid == 11).ToList());
		foreach (Database.Building d in b.Where(r => r.BuildingClass == "Defense" && !v.b.Cast<NBuilding>().Any(o => o.bid == r.GID))) {
			v.b.Add(new NBuilding { id = ++id, bid = d.GID, uid = v.u.id, lvl = 1, x = x, y = 31 });
			x += d.Width + 1;
		}
		// The wall row closes into a ring round the builder's hut, a cell off its sides (cells 23 to 28, 16 to 21).
		for (int i = 23; i <= 28; i++) {
			for (int j = 16; j <= 21; j++) {
				if ((i == 23 || i == 28 || j == 16 || j == 21) && !v.b.Cast<NBuilding>().Any(o => o.x == i && o.y == j)) {
					v.b.Add(new NBuilding { id = ++id, bid = 11, uid = v.u.id, lvl = 1, x = i, y = j });
				}
			}
		}
		x = 6;
		foreach (Database.Trap t in File.Exists(Path.Combine(pbs, "traps.pb")) ? Table<Database.Traps>("traps") : new ArrayList()) {
			v.t.Add(new NTrap { id = ++id, trapId = t.ID, uid = v.u.id, x = x, y = 7 });
			x += 3;
		}
		v.u.maxBuildId = id;
		return v;
	}

	static int Session(User u)
	{
		sessions[++lastSession] = u;
		return u.session = lastSession;
	}

	static User NewUser(string key, int serverId, string uuid, int language)
	{
		// Player ids lie above the campaign's stage ids: a stage fought under the player's own id is
		// the lost caravan (UIPAttackTarget). The names count from 1.
		User v = Village(new User(), 10000 + ++lastId, serverId, language);
		v.u.name = v.u.randomName = newName + lastId;
		v.key = key;
		v.u.guide = guide;
		if (guide > 0 && guide < 100) {
			// The guide has the cannon, collectors, storages and barrack built on its own tiles (UIPShop.buyBuild):
			// no wall row there, the builder hut beside, none of what it builds.
			v.b.Cast<NBuilding>().Where(b => b.bid == 11 || b.bid == 3 || b.bid == 4 || b.bid == 6 || b.bid == 7).ToList().ForEach(v.b.Remove);
			v.rf.Cast<NResourceFactory>().Where(f => !v.b.Cast<NBuilding>().Any(b => b.id == f.clientId)).ToList().ForEach(v.rf.Remove);
			v.b.Cast<NBuilding>().First(b => b.bid == 16).x = 26;
		}
		// A 10-character invite code, as the activation of a code asks.
		v.u.invitationCode = (1000000000 + lastId).ToString();
		v.u.uuid = uuid ?? string.Empty;
		// The campaign's first stage is open.
		v.npcs.AddRange(Table<Database.Npcs>("npcs").Cast<Database.Npc>().Take(1).Select(x => new NNpc { npcId = x.ID }).ToList());
		v.lastLogin = Now();
		users[v.u.id] = v;
		if (key != null) {
			// A new player's welcome mail from the system (user 0), with a gift to collect.
			mails.Add(new KeyValuePair<int, NMail>(v.u.id, new NMail { id = ++lastMail, createDate = Now(), title = "Welcome", content = "A gift for your village.", attachment = "[{\"type\":\"Gold\",\"count\":500},{\"type\":\"Diamonds\",\"count\":10}]" }));
		}
		// Every shop shield, none bought yet; the tasks that no other task leads to.
		foreach (Database.Shield s in Table<Database.Shields>("shields")) {
			v.shields.Add(new NShield { shieldId = s.ID });
		}
		ArrayList tasks = Table<Database.Achievements>("achievements");
		foreach (Database.Achievement t in tasks) {
			if (!tasks.Cast<Database.Achievement>().Any(x => x.NextID.Split(',').Contains(t.ID.ToString()))) {
				v.tasks.Add(new NTask { achievementId = t.ID });
			}
		}
		return v;
	}

	// A config table's rows, read from the .pb the server hands out.
	static ArrayList Table<T>(string name) where T : B2Serial, new()
	{
		ArrayList rows;
		if (!tables.TryGetValue(name, out rows)) {
			T t = new T();
			t.readObject(new B2Input(File.ReadAllBytes(Path.Combine(pbs, name + ".pb"))));
			tables[name] = rows = (ArrayList)typeof(T).GetField("datas").GetValue(t);
		}
		return rows;
	}

	static Database.Huodong Huodong(NActivity act)
	{
		return Table<Database.Huodongs>("huodong").Cast<Database.Huodong>().First(h => h.ID == act.activityId);
	}

	// The player's activities, one a huodong row, made at the first getActivity; the invite view lists
	// who took this player's code, the level view the players by level.
	static List<NActivity> Acts(User u)
	{
		if (u.acts == null) {
			u.acts = new ArrayList();
			foreach (Database.Huodong h in Table<Database.Huodongs>("huodong")) {
				u.acts.Add(new NActivity { id = h.ID, activityId = h.ID, canComplete = h.Draw == Database.Huodong.DRAW_1 });
			}
		}
		List<NActivity> l = u.acts.Cast<NActivity>().ToList();
		foreach (NActivity act in l) {
			Database.Huodong h = Huodong(act);
			if (h.Type == Database.Huodong.TP_12_INVITE_CODE) {
				act.data = JsonSerializer.Serialize(u.invited.Select(x => new { name = x.u.name, lvl = x.u.lvl, diamonds = h.Cost }));
			} else if (h.Type == Database.Huodong.TP_13_LEVEL_REWARD) {
				act.data = JsonSerializer.Serialize(users.Values.Where(x => x.key != null).OrderByDescending(x => x.u.lvl).Take(10).Select((x, k) => new { top = k + 1, lvl = x.u.lvl, name = x.u.name }));
			}
		}
		return l;
	}

	// The starting village: level 1, one builder hut = one builder, collectors an hour into their
	// production; a new player starts the guide at --guide (0 = done).
	static User Village(User v, int id, int serverId, int language)
	{
		long now = Now();
		NUser me = v.u;
		me.id = id;
		me.name = me.randomName = newName + id;
		me.serverId = serverId;
		me.lvl = 1;
		me.gold = me.elixir = 5000;
		me.diamond = 500;
		me.language = language;
		me.music = me.soundEffect = true;
		me.guide = 0;
		// The first single-player stage stands chosen on the attack map (UIPAttackMap.rightView), where the guide points.
		me.lastNpcId = 1;
		me.previousLoginDate = me.lastBuildObstaclesDate = me.lastBuildSpellDate = now;
		for (int i = 0; i < startBuildings.GetLength(0); i++) {
			if (startBuildings[i, 0] == 15 && castle == 0) {
				continue;
			}
			v.b.Add(new NBuilding { id = i + 1, bid = startBuildings[i, 0], uid = id, lvl = 1, x = startBuildings[i, 1], y = startBuildings[i, 2] });
			if (startBuildings[i, 0] == 3 || startBuildings[i, 0] == 5) {
				v.rf.Add(new NResourceFactory { clientId = i + 1, lastHarvestDate = now - 3600000, lastUpgradeDate = now - 3600000, upgradeCompleteDate = now - 3600000 });
			}
		}
		for (int i = 0; i < startObstacles.GetLength(0); i++) {
			v.o.Add(new NObstacle { id = startBuildings.GetLength(0) + 1 + i, obstacleId = startObstacles[i, 0], uid = id, x = startObstacles[i, 1], y = startObstacles[i, 2] });
		}
		me.maxBuildId = startBuildings.GetLength(0) + startObstacles.GetLength(0);
		for (int i = 0; i < startDefences.GetLength(0); i++) {
			v.b.Add(new NBuilding { id = ++me.maxBuildId, bid = startDefences[i, 0], uid = id, lvl = 1, x = startDefences[i, 1], y = startDefences[i, 2] });
		}
		for (int i = 0; i < startTombs.GetLength(0); i++) {
			v.o.Add(new NObstacle { id = ++me.maxBuildId, obstacleId = startTombs[i, 0], uid = id, x = startTombs[i, 1], y = startTombs[i, 2] });
		}
		for (int i = 0; i < startDecos.GetLength(0); i++) {
			v.d.Add(new NDeco { id = ++me.maxBuildId, decoId = startDecos[i, 0], uid = id, x = startDecos[i, 1], y = startDecos[i, 2] });
			v.t.Add(new NTrap { id = ++me.maxBuildId, trapId = startTraps[i, 0], uid = id, x = startTraps[i, 1], y = startTraps[i, 2] });
		}
		return v;
	}

	// Someone to attack or watch: another player in turn, else one generated village kept as a user.
	static User Other(User u)
	{
		List<User> l = users.Values.Where(x => x != u && x.key != null).ToList();
		if (l.Count > 0) {
			return l[nextTarget++ % l.Count];
		}
		return bot ?? (bot = Fortify(NewUser(null, u.u.serverId, string.Empty, u.u.language)));
	}

	static User ByName(string name)
	{
		return users.Values.FirstOrDefault(x => x.u.name == name);
	}

	// Puts user v's data into the reply objects r[from..to), by type.
	static void Fill(object[] r, User v, int from, int to, int sk)
	{
		NAlliance al;
		for (int i = from; i < to; i++) {
			switch (r[i]) {
			case NSession x:
				x.sessionKey = sk;
				break;
			case NUser x:
				v.u.systemTime = Now();
				v.u.shield = Math.Max(0, v.shieldEnd - v.u.systemTime);
				r[i] = v.u;
				break;
			case NShields x:
				x.shields = v.shields;
				break;
			case NTasks x:
				x.tasks = v.tasks;
				break;
			case NBuildings x:
				x.buildings = v.b;
				break;
			case NResourceFactorys x:
				x.resourceFactorys = v.rf;
				break;
			case NTraps x:
				x.traps = v.t;
				break;
			case NObstacles x:
				x.obstacles = v.o;
				break;
			case NDecos x:
				x.decos = v.d;
				break;
			case NAlliance x:
				if (alliances.TryGetValue(v.ally, out al)) {
					r[i] = al;
				}
				break;
			case NAllianceCharacters x:
				foreach (KeyValuePair<int, int> e in v.allyChars.Where(e => e.Value > 0)) {
					x.characters.Add(new NAllianceCharacter { characterId = e.Key, num = e.Value, lvl = 1 });
				}
				break;
			case NCharacters x:
				foreach (KeyValuePair<int, int> e in v.chars.Where(e => e.Value > 0)) {
					x.characters.Add(new NCharacter { id = e.Key, uid = v.u.id, num = e.Value, lvl = Lvl(v.charLvl, e.Key) });
				}
				break;
			case NSpells x:
				foreach (KeyValuePair<int, int> e in v.spells.Where(e => e.Value > 0)) {
					x.spells.Add(new NSpell { id = e.Key, uid = v.u.id, num = e.Value, lvl = Lvl(v.spellLvl, e.Key) });
				}
				break;
			case NCharacterLvls x:
				foreach (KeyValuePair<int, int> e in v.charLvl) {
					x.characterLvls.Add(new NCharacterLvl { characterId = e.Key, lvl = e.Value });
				}
				break;
			case NSpellLvls x:
				foreach (KeyValuePair<int, int> e in v.spellLvl) {
					x.spellLvls.Add(new NSpellLvl { spellId = e.Key, lvl = e.Value });
				}
				break;
			case NCharacterFactorys x:
				// Each barrack has its factory, with an empty queue until it trains.
				foreach (NBuilding b in v.b.Cast<NBuilding>().Where(b => b.bid == 7)) {
					ArrayList items = new ArrayList(Queue(v, b.id).Select((q, k) => new NCharacterFactoryItem { id = k + 1, characterId = q[0], num = q[1] }).ToList());
					long start;
					long[] boost = v.boosts.TryGetValue(b.id, out boost) ? boost : new long[2];
					x.characterFactorys.Add(new NCharacterFactory { items = items, cooldown = v.qStart.TryGetValue(b.id, out start) ? start : Now(), userBuildingId = b.id,
						quickenBeginDate = boost[0], quickenEndDate = boost[1] });
				}
				break;
			case NLaboratoryfactory x:
				r[i] = v.lab;
				break;
			case NHeros x:
				x.heros.AddRange(v.heroes.Values.ToList());
				break;
			case NNpcs x:
				x.npcs = v.npcs;
				break;
			case OutIntVal x:
				// cdTime of login and goHome: how long an attack on this village still runs.
				x.val = (int)reports.Where(p => p.to == v && p.mail == null && p.by.att == p).Select(p => p.begin + Global(37) * 1000L - Now()).DefaultIfEmpty().Max();
				break;
			case NSpellfactorys x:
				foreach (int[] q in v.spellQ) {
					x.spellfactorys.Add(new NSpellfactory { spellId = q[0], num = q[1] });
				}
				break;
			}
		}
	}

	static void Finish(User u, int id)
	{
		NBuilding b = (NBuilding)Item(u.b, id);
		if (b == null) {
			return;
		}
		bool upgraded = u.up.Remove(id);
		if (upgraded) {
			b.lvl++;
		}
		u.fresh.Remove(id);
		NResourceFactory f = u.rf.Cast<NResourceFactory>().FirstOrDefault(x => x.clientId == id);
		long now = Now();
		if (f == null && (b.bid == 3 || b.bid == 5)) {
			u.rf.Add(new NResourceFactory { clientId = id, lastHarvestDate = now, lastUpgradeDate = now, upgradeCompleteDate = now });
		} else if (f != null && upgraded) {
			f.lastUpgradeDate = f.upgradeCompleteDate = now;
		}
	}

	// Village items (NBuilding, NTrap, NDeco, NObstacle) share the fields id, x, y.
	static object Item(ArrayList l, int id)
	{
		foreach (object x in l) {
			if ((int)x.GetType().GetField("id").GetValue(x) == id) {
				return x;
			}
		}
		return null;
	}

	static void Move(ArrayList l, int id, int x, int y)
	{
		object o = Item(l, id);
		if (o != null) {
			o.GetType().GetField("x").SetValue(o, x);
			o.GetType().GetField("y").SetValue(o, y);
		}
	}

	static void Remove(ArrayList l, int id)
	{
		l.Remove(Item(l, id));
	}

	static List<int[]> Queue(User u, int barrack)
	{
		List<int[]> q;
		if (!u.queues.TryGetValue(barrack, out q)) {
			u.queues[barrack] = q = new List<int[]>();
		}
		return q;
	}

	// Takes up to n units of gid out of a queue of {gid, num}; returns how many were taken.
	static int Take(List<int[]> q, int gid, int n)
	{
		int taken = 0;
		foreach (int[] e in q.Where(e => e[0] == gid)) {
			int k = Math.Min(n - taken, e[1]);
			e[1] -= k;
			taken += k;
		}
		q.RemoveAll(e => e[1] <= 0);
		return taken;
	}

	static void Add(Dictionary<int, int> d, int k, int n)
	{
		int v;
		d.TryGetValue(k, out v);
		d[k] = Math.Max(0, v + n);
	}

	static int Lvl(Dictionary<int, int> d, int k)
	{
		int v;
		return d.TryGetValue(k, out v) ? v : 1;
	}

	// Chat topics as the client files them: 1 world, 2 private, 3 clan.
	static void Say(User u, int topic, int to, string content)
	{
		NChat c = new NChat { id = ++lastChat, fromUser = u.u.id, fromUserName = u.u.name, fromUserLvl = u.u.lvl, content = dirty.filter(content ?? string.Empty), createDate = Now(), topic = topic };
		chats.Add(new Chat { c = c, to = to, ally = u.ally });
	}

	static void Chats(object[] r, User u, Func<Chat, bool> which, int since)
	{
		int me = u.u.id;
		foreach (Chat c in chats) {
			bool seen = c.c.topic == 1 || c.c.topic == 2 && (c.to == me || c.c.fromUser == me) || c.c.topic == 3 && u.ally > 0 && c.ally == u.ally;
			if (seen && c.c.id > since && which(c)) {
				((NChats)r[0]).chats.Add(c.c);
				if (c.c.topic != 3) {
					u.seenChat = Math.Max(u.seenChat, c.c.id);
				}
			}
		}
	}

	static void Mail(User from, int to, string title, string content)
	{
		if (users.ContainsKey(to)) {
			mails.Add(new KeyValuePair<int, NMail>(to, new NMail { id = ++lastMail, fromUserId = from.u.id, fromUserName = from.u.name, createDate = Now(), title = title ?? string.Empty, content = content ?? string.Empty }));
		}
	}

	static void Join(User u, NAlliance al, int post)
	{
		al.allianceMembers.Add(new NAllianceMember { userId = u.u.id, userName = u.u.name, userLvl = u.u.lvl, createDate = Now(), post = post, top = al.allianceMembers.Count + 1 });
		al.memberCount = al.allianceMembers.Count;
		u.ally = al.id;
	}

	static void Rob(NUser x, string type, int n)
	{
		if (type == "Gold") {
			x.gold = Math.Max(0, x.gold + n);
		} else if (type == "Elixir") {
			x.elixir = Math.Max(0, x.elixir + n);
		} else if (type == "DarkElixir") {
			x.darkElixir = Math.Max(0, x.darkElixir + n);
		}
	}

	static void Leave(User u, int eventType)
	{
		NAlliance al;
		if (alliances.TryGetValue(u.ally, out al)) {
			al.allianceMembers.Remove(al.allianceMembers.Cast<NAllianceMember>().FirstOrDefault(m => m.userId == u.u.id));
			al.memberCount = al.allianceMembers.Count;
			if (al.memberCount == 0) {
				alliances.Remove(al.id);
			} else if (eventType > 0) {
				News(al, eventType, string.Empty, u.u.name);
			}
		}
		u.ally = 0;
	}

	// Clan news (1 joined, 2 accepted, 3 left, 4 demoted, 5 promoted, 6 kicked), announced to the members.
	static void News(NAlliance al, int type, string from, string to)
	{
		events.Add(new KeyValuePair<int, NAllianceEvent>(al.id, new NAllianceEvent { id = ++lastClanItem, eventType = type, fromName = from, toName = to, createDate = Now() }));
		Tell(al, 4, 7);
	}

	// Gives the heartbeat type to the clan's members whose post is at most maxPost (1 leader .. 6 member).
	static void Tell(NAlliance al, int type, int maxPost)
	{
		foreach (NAllianceMember m in al.allianceMembers) {
			User v;
			if (m.post <= maxPost && users.TryGetValue(m.userId, out v)) {
				v.news.Add(type);
			}
		}
	}

	static int Global(int id)
	{
		return Table<Database.Globals>("globals").Cast<Database.Global>().First(g => g.ID == id).NumberValue;
	}

	// A number from a table's text form: the column of the row with that GID and level (0 if none).
	static int Row(string table, int gid, int lvl, string column)
	{
		string f = Path.Combine(pbs, table + ".tsv");
		string[] lines = File.Exists(f) ? File.ReadAllLines(f) : new string[0];
		List<string> head = lines.Length > 0 ? lines[0].Split('\t').ToList() : new List<string>();
		foreach (string[] row in lines.Skip(1).Select(l => l.Split('\t'))) {
			if (row[head.IndexOf("GID")] == gid.ToString() && row[head.IndexOf("Lvl")] == lvl.ToString()) {
				return int.Parse(row[head.IndexOf(column)]);
			}
		}
		return 0;
	}
}
