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
	public ArrayList buildings = new ArrayList(), obstacles = new ArrayList(), traps = new ArrayList(), decos = new ArrayList(), resourceFactories = new ArrayList();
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

	static void Handle(string command, object[] args, int sk, ReturnStatus st, object[] replies)
	{
		Func<int, int> intArg = k => (int)args[k];
		User user;
		NAlliance al;
		sessions.TryGetValue(sk, out user);
		if ((command == "login" || command == "loginUser") && Version((string)args[args.Length - 1]) < Version(minVersion)) {
			st.succ = -5;
			st.msg = "update the game";
			return;
		}
		switch (command) {
		case "getUsersForUid":
			((NUsers)replies[0]).users.AddRange(users.Values.Where(x => x.key != null && x.key == (string)args[0]).Select(x => x.u).ToList());
			return;
		case "login":
			user = NewUser((string)args[2], intArg(0), (string)args[1], intArg(5));
			Fill(replies, user, 0, replies.Length, Session(user));
			return;
		case "loginUser":
			if (!users.TryGetValue(intArg(0), out user) || user.key == null) {
				st.succ = -3;
				st.msg = "no such user";
				return;
			}
			user.u.previousLoginDate = user.lastLogin;
			user.lastLogin = Now();
			// A returning player's gems for the time away wait in a system mail.
			user.u.lastLoginDiamond = offlineGems;
			if (offlineGems > 0) {
				mails.Add(new KeyValuePair<int, NMail>(user.u.id, new NMail { id = ++lastMail, createDate = Now(), title = "Offline reward", content = "Gems for your time away.", attachment = "[{\"type\":\"Diamonds\",\"count\":" + offlineGems + "}]" }));
			}
			Fill(replies, user, 0, replies.Length, Session(user));
			return;
		case "forgetUIDForIOS": {
			// Name and password set in the guide (setName) give back the account's key.
			User owner = users.Values.FirstOrDefault(x => x.key != null && x.pass.Length > 0 && x.u.name == (string)args[0] && x.pass == (string)args[1]);
			if (owner == null) {
				st.succ = -2;
				st.msg = "wrong name or password";
			} else {
				((OutStrVal)replies[0]).val = owner.key;
			}
			return;
		}
		case "loingCM":
			((NUsers)replies[0]).users.AddRange(users.Values.Where(x => x.card != null && x.card == (string)args[0] && x.pass == (string)args[1]).Select(x => x.u).ToList());
			return;
		case "fastRegisterCM":
		case "ordinaryRegisterCM": {
			// A China Mobile account: a card number and password, made up here or chosen; a chosen card
			// already held takes another user only with its password.
			bool fast = command == "fastRegisterCM";
			string card = fast ? (80000000 + lastId + 1).ToString() : (string)args[8], pass = fast ? random.Next(100000, 1000000).ToString() : (string)args[9];
			if (users.Values.Any(x => x.card == card && x.pass != pass)) {
				st.succ = -2;
				st.msg = "card taken";
				return;
			}
			user = NewUser((string)args[2], intArg(0), (string)args[1], intArg(5));
			user.card = card;
			user.pass = pass;
			replies[0] = new NCmUser { id = user.u.id, card = card, pass = pass };
			return;
		}
		case "buy":
		case "buyDiamond":
			st.succ = -2;
			st.msg = "unpaid";
			return;
		}
		if (user == null && sk == 0) {
			return;
		}
		if (user == null || user.session != sk) {
			// A session a later login of the same player closed: its heartbeat says so (16); any
			// other request on it, or on a session never given, is refused (-1).
			if (user != null && command == "heartbeat") {
				((NHeartBeat)replies[0]).types.Add(16);
			} else {
				st.succ = -1;
				st.msg = "TID_ERROR_POP_UP_CONNECTION_LOST_TITLE";
			}
			return;
		}
		NUser me = user.u;
		switch (command) {
		case "goHome":
			// The client reports no step of the guide's battles (from 100); their last one goes home
			// through here (step 115), and the guide goes on at its last step.
			if (me.guide >= 100) {
				me.guide = 116;
			}
			Fill(replies, user, 0, replies.Length, sk);
			break;
		case "heartbeat": {
			// What the player has not fetched yet (1 mails, 2 world chats, 7 private chats), then the
			// codes events left.
			ArrayList types = ((NHeartBeat)replies[0]).types;
			if (mails.Any(m => m.Key == me.id && m.Value.id > user.seenMail)) {
				types.Add(1);
			}
			if (chats.Any(c => c.c.id > user.seenChat && c.c.topic == 1)) {
				types.Add(2);
			}
			if (chats.Any(c => c.c.id > user.seenChat && c.c.topic == 2 && c.to == me.id)) {
				types.Add(7);
			}
			types.AddRange(user.news.ToList());
			user.news.Clear();
			break;
		}
		case "refreshUserBase":
			replies[0] = me;
			break;
		case "newOrder":
			// An order to pay through the channel's SDK; nothing here pays it.
			((OutIntVal)replies[0]).val = ++lastOrder;
			break;
		case "buyResource":
			me.diamond -= intArg(1);
			foreach (Database.ResourcePack pack in Table<Database.ResourcePacks>("resource_packs").Cast<Database.ResourcePack>().Where(p => p.ID == intArg(0))) {
				me.gold += pack.Resource == "Gold" ? intArg(2) : 0;
				me.elixir += pack.Resource == "Elixir" ? intArg(2) : 0;
			}
			break;
		case "buyShield":
			foreach (Database.Shield shield in Table<Database.Shields>("shields").Cast<Database.Shield>().Where(s => s.ID == intArg(0))) {
				me.diamond -= shield.Diamonds;
				user.shieldEnd = Math.Max(user.shieldEnd, Now()) + shield.TimeH * 3600000L;
				foreach (NShield ns in user.shields.Cast<NShield>().Where(ns => ns.shieldId == shield.ID)) {
					ns.buyDate = Now();
				}
			}
			break;
		case "buyReserve":
			me.canReseveCount++;
			break;
		case "complateTask": {
			NTask task = user.tasks.Cast<NTask>().FirstOrDefault(x => x.achievementId == intArg(0));
			Database.Achievement done = Table<Database.Achievements>("achievements").Cast<Database.Achievement>().FirstOrDefault(x => x.ID == intArg(0));
			if (task == null || done == null) {
				st.succ = -2;
				break;
			}
			user.tasks.Remove(task);
			me.diamond += done.DiamondReward;
			foreach (string next in done.NextID.Split(',').Where(x => x.Trim().Length > 0)) {
				user.tasks.Add(new NTask { achievementId = int.Parse(next) });
			}
			break;
		}
		case "getActivity":
			((NActivitys)replies[0]).activities.AddRange(Activities(user));
			break;
		case "completeActivity":
		case "activationCode": {
			// An invite code is another player's; each activity is done once.
			NActivity act = Activities(user).FirstOrDefault(x => x.id == intArg(0));
			User inviter = command == "activationCode" ? users.Values.FirstOrDefault(x => x != user && x.u.invitationCode == (string)args[1]) : user;
			if (act == null || act.complete) {
				st.succ = -3;
			} else if (inviter == null) {
				st.succ = -2;
			} else {
				act.complete = true;
				if (inviter != user) {
					inviter.invited.Add(user);
				}
			}
			break;
		}
		case "turntable":
			foreach (NActivity act in Activities(user).Where(x => Huodong(x).Type == Database.Huodong.TP_11_TURNTABLE)) {
				if (act.completeCount >= 3) {
					st.succ = -2;
				} else {
					act.completeCount++;
					((OutIntVal)replies[0]).val = random.Next(1, 9);
				}
			}
			break;
		case "beginEvpAttack":
			foreach (NActivity act in Activities(user).Where(x => Huodong(x).Type == Database.Huodong.TP_21_LOST_CARAVAN)) {
				act.data = "{\"isAttack\":true}";
			}
			break;
		case "getDiamond2":
			((OutIntVal)replies[0]).val = me.diamond;
			break;
		case "refreshResource":
			((OutIntVal)replies[0]).val = me.gold;
			((OutIntVal)replies[1]).val = me.elixir;
			((OutIntVal)replies[2]).val = me.diamond;
			break;
		case "guide":
			me.guide = intArg(0);
			break;
		case "systemSet":
			me.music = (bool)args[0];
			me.soundEffect = (bool)args[1];
			me.language = intArg(2);
			break;
		case "setName":
			if (users.Values.Any(x => x != user && x.u.name == (string)args[0])) {
				st.succ = -2;
				st.msg = "name taken";
			} else {
				me.name = (string)args[0];
				user.pass = string.IsNullOrEmpty((string)args[1]) ? user.pass : (string)args[1];
			}
			break;
		case "saveMyInviter":
			if (!users.Values.Any(x => x != user && x.u.invitationCode == (string)args[0])) {
				st.succ = -2;
				st.msg = "no such inviter";
			}
			break;
		case "randomName":
			((OutStrVal)replies[0]).val = "Chief" + random.Next(1000, 10000);
			break;
		case "quickenResource":
			// A gem boost runs from now for the minutes of global 72 (collectors), 73 (barracks) or 74 (spells).
			foreach (NResourceFactory factory in user.resourceFactories.Cast<NResourceFactory>().Where(f => f.clientId == intArg(0))) {
				factory.quickenBeginDate = Now();
				factory.quickenEndDate = Now() + Global(72) * 60000L;
			}
			break;
		case "quickenCharacter":
			user.boosts[intArg(0)] = new[] { Now(), Now() + Global(73) * 60000L };
			break;
		case "quickenSpell":
			me.spellQuickenBeginDate = Now();
			me.spellQuickenEndDate = Now() + Global(74) * 60000L;
			break;
		case "harvestResource":
			foreach (NResourceFactory factory in user.resourceFactories) {
				if (factory.clientId == intArg(0)) {
					factory.lastHarvestDate = Now();
				}
			}
			me.gold = intArg(2);
			me.elixir = intArg(3);
			me.darkElixir = intArg(4);
			break;
		case "buildBuilding":
			user.buildings.Add(new NBuilding { id = intArg(1), bid = intArg(2), uid = me.id, lvl = 1, x = intArg(6), y = intArg(7) });
			user.fresh.Add(intArg(1));
			me.maxBuildId = Math.Max(me.maxBuildId, intArg(1));
			break;
		case "upgradeBuilding":
			user.up.Add(intArg(1));
			break;
		case "buildFinish":
		case "finishNow":
			Finish(user, intArg(0));
			break;
		case "cancelBuilding":
			if (user.fresh.Remove(intArg(0))) {
				Remove(user.buildings, intArg(0));
			}
			user.up.Remove(intArg(0));
			break;
		case "moveBuilding":
			Move(user.buildings, intArg(0), intArg(1), intArg(2));
			break;
		case "moveBuildings":
			foreach (MoveItem item in ((MoveItems)args[0]).items) {
				Move(user.buildings, item.client, item.x, item.y);
			}
			break;
		case "buildTrap":
			user.traps.Add(new NTrap { id = intArg(1), trapId = intArg(2), uid = me.id, x = intArg(5), y = intArg(6) });
			me.maxBuildId = Math.Max(me.maxBuildId, intArg(1));
			break;
		case "sellTrap":
			Remove(user.traps, intArg(0));
			break;
		case "moveTrap":
			Move(user.traps, intArg(0), intArg(1), intArg(2));
			break;
		case "buildDeco":
			user.decos.Add(new NDeco { id = intArg(1), decoId = intArg(2), uid = me.id, x = intArg(6), y = intArg(7) });
			me.maxBuildId = Math.Max(me.maxBuildId, intArg(1));
			break;
		case "sellDeco":
			Remove(user.decos, intArg(0));
			break;
		case "moveDeco":
			Move(user.decos, intArg(0), intArg(1), intArg(2));
			break;
		case "buildObstacle":
			user.obstacles.Add(new NObstacle { id = intArg(0), obstacleId = intArg(1), uid = me.id, x = intArg(2), y = intArg(3) });
			me.maxBuildId = Math.Max(me.maxBuildId, intArg(0));
			me.lastBuildObstaclesDate = Now();
			break;
		case "removeObstacleFinish":
		case "removeObstacleFinishNow":
			Remove(user.obstacles, intArg(0));
			break;
		case "destoryTombStone":
			for (int index = 0; index < intArg(0); index++) {
				user.obstacles.Remove(user.obstacles.Cast<NObstacle>().FirstOrDefault(x => x.obstacleId == startTombs[0, 0]));
			}
			break;
		case "buildCharacter": {
			BuildCharacter bc = (BuildCharacter)args[2];
			List<int[]> queue = Queue(user, intArg(0));
			if (queue.Count == 0) {
				user.qStart[intArg(0)] = bc.beginDate > 0 ? bc.beginDate : Now();
			}
			foreach (BuildCharacterItem it in bc.items) {
				queue.Add(new[] { it.characterId, it.buildNum });
				Pay(me, it.resourceType, it.spendCost);
			}
			break;
		}
		case "buildCharacterFinish": {
			List<int[]> queue = Queue(user, intArg(0));
			if (queue.Count > 0) {
				Add(user.chars, queue[0][0], 1);
				Take(queue, queue[0][0], 1);
			}
			user.qStart[intArg(0)] = Now();
			break;
		}
		case "cancelCharacter":
			foreach (BuildCharacterItem it in ((BuildCharacter)args[1]).items) {
				Take(Queue(user, intArg(0)), it.characterId, it.buildNum);
			}
			Pay(me, (string)args[2], -intArg(3));
			break;
		case "fastBuildCharacter":
			foreach (int[] entry in Queue(user, intArg(0))) {
				Add(user.chars, entry[0], entry[1]);
			}
			Queue(user, intArg(0)).Clear();
			me.diamond = intArg(2);
			break;
		case "buildSpell":
			if (user.spellQ.Count == 0) {
				me.lastBuildSpellDate = Now();
			}
			user.spellQ.Add(new[] { intArg(0), intArg(2) });
			Pay(me, (string)args[3], intArg(4));
			break;
		case "buildSpellFinish":
			Add(user.spells, intArg(0), Take(user.spellQ, intArg(0), 1));
			me.lastBuildSpellDate = Now();
			break;
		case "cancelSpell":
			Take(user.spellQ, intArg(0), intArg(1));
			Pay(me, (string)args[2], -intArg(3));
			break;
		case "fastBuildSpell":
			foreach (int[] entry in user.spellQ) {
				Add(user.spells, entry[0], entry[1]);
			}
			user.spellQ.Clear();
			me.diamond = intArg(1);
			break;
		case "upgradeCharacter":
		case "upgradeSpell":
			// Laboratory research: objectType 2 a troop, 1 a spell.
			user.lab = new NLaboratoryfactory { objectType = command == "upgradeSpell" ? 1 : 2, objectId = intArg(0), upgradeDate = Now() };
			Pay(me, (string)args[2], intArg(3));
			break;
		case "upgradeCharacterFinish":
			user.charLvl[intArg(0)] = Lvl(user.charLvl, intArg(0)) + 1;
			user.lab = new NLaboratoryfactory();
			break;
		case "upgradeSpellFinish":
			user.spellLvl[intArg(0)] = Lvl(user.spellLvl, intArg(0)) + 1;
			user.lab = new NLaboratoryfactory();
			break;
		case "upgradeLvlFinishNow":
			if (user.lab.objectType != 0) {
				Dictionary<int, int> lv = user.lab.objectType == 1 ? user.spellLvl : user.charLvl;
				lv[user.lab.objectId] = Lvl(lv, user.lab.objectId) + 1;
			}
			user.lab = new NLaboratoryfactory();
			me.diamond -= intArg(0);
			break;
		case "buyHero": {
			Database.Hero hero = Hero(intArg(0), 1);
			user.heroes[intArg(0)] = new NHero { id = intArg(0), heroId = intArg(0), lvl = 1, life = hero == null ? 0 : hero.Hitpoints, skills = new ArrayList(), isBuy = true };
			me.diamond -= hero == null ? 0 : hero.HeroCost;
			break;
		}
		case "defendHero":
			if (user.heroes.ContainsKey(intArg(0))) {
				user.heroes[intArg(0)].isDefend = (bool)args[1];
			}
			break;
		case "restoreHeroLife":
		case "upgradeHero":
			if (user.heroes.ContainsKey(intArg(0))) {
				NHero hero = user.heroes[intArg(0)];
				hero.lvl += command == "upgradeHero" ? 1 : 0;
				Database.Hero heroRow = Hero(hero.heroId, hero.lvl);
				hero.life = heroRow == null ? hero.life : heroRow.Hitpoints;
				hero.supHHTime = 0;
				// From level 5 the hero has the skill of its level-5 row (the client shows it as skill 1).
				Database.Hero born = hero.lvl >= 5 ? Hero(hero.heroId, 5) : null;
				Database.HeroSkill skillRow = born == null ? null : Table("hero_skill").Cast<Database.HeroSkill>().FirstOrDefault(x => x.ID == born.HeroSkills);
				if (skillRow != null) {
					Skill(hero, skillRow.GID);
				}
			}
			break;
		case "upgradeHeroSkill":
		case "restoreHeroSkill":
			if (user.heroes.ContainsKey(intArg(0))) {
				NHeroSkill skill = Skill(user.heroes[intArg(0)], intArg(1));
				skill.lvl += command == "upgradeHeroSkill" ? 1 : 0;
				skill.useCount = command == "upgradeHeroSkill" ? 0 : Math.Max(0, skill.useCount - intArg(2));
			}
			break;
		case "setFromHeroLife":
			// After a battle: the hero's life, and the minutes it takes to heal back to full.
			if (user.heroes.ContainsKey(intArg(1))) {
				NHero hero = user.heroes[intArg(1)];
				Database.Hero heroRow = Hero(hero.heroId, hero.lvl);
				hero.life = intArg(2);
				hero.exp = intArg(3);
				hero.supHHTime = heroRow == null || hero.life >= heroRow.Hitpoints ? 0 : (long)Math.Ceiling((heroRow.Hitpoints - hero.life) * (double)heroRow.RegenerationTimeMinutes / heroRow.Hitpoints);
			}
			break;
		case "setFromHeroSkill":
			// After a battle: the skill's uses, each back after its SkillTimeM minutes.
			if (user.heroes.ContainsKey(intArg(1))) {
				NHeroSkill skill = Skill(user.heroes[intArg(1)], intArg(2));
				Database.HeroSkill skillRow = Table("hero_skill").Cast<Database.HeroSkill>().FirstOrDefault(x => x.GID == skill.skillId && x.LV == skill.lvl);
				if (skillRow != null) {
					skill.useCount = intArg(3);
					skill.exp = intArg(4);
					skill.lastAttackDate = (long)skill.useCount * skillRow.SkillTimeM;
				}
			}
			break;
		case "refreshHeroSkill": {
			// A skill drawn from the Renovate rows, other than the hero's first skill, which the draw does not
			// replace (-2 when none is left); updateHeroSkill then puts it in the second slot, at level 1.
			NHero hero;
			List<int> first = user.heroes.TryGetValue(intArg(0), out hero) ? hero.skills.Cast<NHeroSkill>().Where(x => x.isFirst).Select(x => x.skillId).ToList() : new List<int>();
			List<Database.HeroSkill> skills = Table("hero_skill").Cast<Database.HeroSkill>().ToList();
			List<Database.Renovate> draw = Table("Renovate").Cast<Database.Renovate>().Where(x => !skills.Any(k => k.ID == x.skillID && first.Contains(k.GID))).ToList();
			if (draw.Count == 0) {
				st.succ = -2;
				break;
			}
			((OutIntVal)replies[0]).val = draw[random.Next(draw.Count)].skillID;
			break;
		}
		case "updateHeroSkill": {
			Database.HeroSkill skillRow = Table("hero_skill").Cast<Database.HeroSkill>().FirstOrDefault(x => x.ID == intArg(1));
			if (user.heroes.ContainsKey(intArg(0)) && skillRow != null) {
				NHero hero = user.heroes[intArg(0)];
				hero.skills.Remove(hero.skills.Cast<NHeroSkill>().FirstOrDefault(x => !x.isFirst));
				hero.skills.Add(new NHeroSkill { id = skillRow.ID, skillId = skillRow.GID, lvl = skillRow.LV });
			}
			break;
		}
		case "findOthers2":
		case "findOthersForMedal":
		case "revenge3": {
			// Items 0..8 are the target's village, 9..12 the attacker's own troops, heroes, spells, clan troops.
			Report was = command == "revenge3" ? reports.Find(x => x.id == intArg(0) && x.to == user) : null;
			User defender = command == "findOthers2" ? Other(user) : was != null ? was.by : ByName((string)args[0]);
			if (defender == null || defender == user) {
				st.succ = -2;
				break;
			}
			if (command == "findOthers2" && (bool)args[0]) {
				me.diamond = intArg(1);
			} else if (command == "findOthers2") {
				me.gold = intArg(1);
			} else if (was != null) {
				was.mail.canRevenge = false;
			}
			user.target = defender.u.id;
			user.npc = 0;
			Fill(replies, defender, 0, 9, 0);
			Fill(replies, user, 9, replies.Length, 0);
			break;
		}
		case "pve":
			user.target = 0;
			user.npc = me.lastNpcId = intArg(0);
			Fill(replies, Fortify(Village(new User(), intArg(0), me.serverId, me.language)), 0, replies.Length, 0);
			break;
		case "viewUser2": {
			User other;
			Fill(replies, users.TryGetValue(intArg(0), out other) ? other : Other(user), 0, replies.Length, 0);
			break;
		}
		case "viewReport2": {
			// The defender's village, the attack's deploys, the clan troops and heroes the attacker sent.
			Report rep = reports.Find(x => x.id == intArg(0) && x.to == user);
			if (rep == null) {
				st.succ = -2;
				break;
			}
			Fill(replies, user, 1, 8, 0);
			Fill(replies, user, 10, 11, 0);
			replies[0] = rep.r;
			replies[8] = rep.clan;
			replies[9] = rep.heroes;
			break;
		}
		case "attackHistory":
			foreach (Report rep in reports.Where(x => x.to != null && (x.by == user || x.to == user))) {
				User other = rep.by == user ? rep.to : rep.by;
				((NAttackHistorys)replies[0]).historys.Add(new NAttackHistory { userName = other.u.name, point = other.u.points, isAttack = rep.by == user });
			}
			break;
		case "beginAttack":
		case "beginAttack2":
		case "beginAttack3":
			me.lastAttackReportId = intArg(0);
			break;
		case "beginAttack4":
			// A medal attack costs global 125 in medals. Having attacked, the player was warned that
			// deployed troops are used up (UIPMyAnchor.clickAttack).
			me.lastAttackReportId = intArg(1);
			me.is_Tip_buckle_Bing = true;
			User hit;
			users.TryGetValue(user.target, out hit);
			user.att = new Report { id = ++lastReport, by = user, to = user.npc > 0 ? null : hit, npc = user.npc, begin = Now(), lost = intArg(3), revenge = (bool)args[5] };
			user.att.r.id = user.att.id;
			reports.Add(user.att);
			if ((bool)args[0]) {
				me.medal = Math.Max(0, me.medal - Global(125));
			}
			break;
		case "dropCharacter":
			foreach (NAttackPoint point in ((NAttackPoints)args[1]).attackPoints) {
				Add(user.chars, point.objId, -1);
				point.objType = 1;
				point.lvl = Lvl(user.charLvl, point.objId);
				Drop(user, point);
			}
			break;
		case "fireSpell":
			Add(user.spells, intArg(1), -1);
			Drop(user, new NAttackPoint { objType = 2, objId = intArg(1), lvl = Lvl(user.spellLvl, intArg(1)), lazyTimeMs = intArg(2), x = (double)args[3], y = (double)args[4] });
			break;
		case "dropHero":
			if (user.att != null && user.heroes.ContainsKey(intArg(1))) {
				user.att.hero = true;
				user.att.heroes.heros.Add(user.heroes[intArg(1)]);
			}
			Drop(user, new NAttackPoint { objType = 4, objId = intArg(1), lvl = user.heroes.ContainsKey(intArg(1)) ? user.heroes[intArg(1)].lvl : 1, x = (double)args[2], y = (double)args[3], lazyTimeMs = intArg(4) });
			break;
		case "dropAlliance":
			// The clan castle's troops leave it for the battle.
			if (user.att != null) {
				Fill(new object[] { user.att.clan }, user, 0, 1, 0);
			}
			user.allyChars.Clear();
			Drop(user, new NAttackPoint { objType = 3, objId = alliances.TryGetValue(user.ally, out al) ? al.icon : 0, lazyTimeMs = intArg(1), x = (double)args[2], y = (double)args[3] });
			break;
		case "harvest": {
			// What the attacker takes, the player attacked loses; that player's resources refresh (15),
			// and the whole profile once the attack ends (17).
			User defender;
			users.TryGetValue(user.target, out defender);
			foreach (RobResourceItem it in ((RobResource)args[1]).items) {
				Rob(me, it.resourceType, it.num);
				if (defender != null) {
					Rob(defender.u, it.resourceType, -it.num);
					defender.news.Add(15);
				}
				if (user.att != null) {
					user.att.loot[it.resourceType == "Gold" ? 0 : it.resourceType == "Elixir" ? 1 : 2] += it.num;
				}
			}
			break;
		}
		case "dead":
			// A fallen attacker leaves a tombstone in a player's village.
			foreach (Dead dead in ((Deads)args[1]).deads) {
				if (user.att != null && user.att.to != null) {
					NUser to = user.att.to.u;
					user.att.to.obstacles.Add(new NObstacle { id = ++to.maxBuildId, obstacleId = Table<Database.Obstacles>("obstacles").Cast<Database.Obstacle>().Where(x => x.Name == "TombStone").Select(x => x.ID).FirstOrDefault(), uid = to.id, x = dead.x, y = dead.y });
				}
			}
			break;
		case "attackGetPoint":
			// Medals are the stars won once a hero fights (UIPAttackTarget.refeshFightGetMedal).
			if (user.att != null) {
				user.att.star += intArg(1);
				user.att.point += intArg(2);
				user.att.medal += user.att.hero ? intArg(1) : 0;
			}
			me.exp += intArg(3);
			break;
		case "attackEnd":
		case "sendAttackQuit": {
			User defender;
			if (users.TryGetValue(user.target, out defender)) {
				defender.news.Add(17);
			}
			End(user);
			break;
		}
		case "mailsForPage":
		case "mailsSummary": {
			// The attacks on this player, newest first: a page of 20, or those since the given time.
			IEnumerable<NAttackMail> attackMails = reports.Where(x => x.to == user && x.mail != null).Select(x => x.mail).Reverse();
			((NAttackMails)replies[0]).attackMails.AddRange((command == "mailsForPage" ? attackMails.Skip(intArg(0) * 20).Take(20) : attackMails.Where(m => m.createTime > (long)args[0])).ToList());
			break;
		}
		case "sendGlobal":
			Say(user, 1, 0, (string)args[0]);
			break;
		case "sendPrivate":
			Say(user, 2, intArg(0), (string)args[1]);
			break;
		case "sendAllianceChats":
			if (alliances.TryGetValue(user.ally, out al)) {
				Say(user, 3, 0, (string)args[0]);
				Tell(al, 10, 7);
			}
			break;
		case "sendPrivate2":
		case "send2": {
			User to = ByName((string)args[0]);
			if (to == null) {
				st.succ = -2;
				st.msg = "no such user";
			} else if (command == "send2") {
				Mail(user, to.u.id, (string)args[1], (string)args[2]);
			} else {
				Say(user, 2, to.u.id, (string)args[1]);
			}
			break;
		}
		case "getChats":
			Chats(replies, user, c => true, 0);
			break;
		case "getNewChats":
			Chats(replies, user, c => c.c.topic != 3, user.seenChat);
			break;
		case "getNewPrivateChats":
			Chats(replies, user, c => c.c.topic == 2, user.seenChat);
			break;
		case "getAllianceChats":
			Chats(replies, user, c => c.c.topic == 3, 0);
			break;
		case "getNewAllianceChats":
			Chats(replies, user, c => c.c.topic == 3, intArg(0));
			break;
		case "send":
			Mail(user, intArg(0), (string)args[1], (string)args[2]);
			break;
		case "sendAllianceMail":
			if (alliances.TryGetValue(user.ally, out al)) {
				foreach (NAllianceMember member in al.allianceMembers) {
					Mail(user, member.userId, (string)args[0], (string)args[1]);
				}
			}
			break;
		case "getEmail":
		case "getNewEmail": {
			List<NMail> mine = mails.Where(m => m.Key == me.id).Select(m => m.Value).ToList();
			// The inbox in pages of ten, newest first (past the last page, no list); new mail is what
			// the player has not fetched yet.
			ArrayList page = new ArrayList(command == "getEmail" ? mine.AsEnumerable().Reverse().Skip(intArg(0) * 10).Take(10).ToList() : mine.Where(m => m.id > user.seenMail).ToList());
			((NMails)replies[0]).mails = page.Count > 0 || command == "getNewEmail" ? page : null;
			user.seenMail = mine.Select(m => m.id).DefaultIfEmpty(user.seenMail).Max();
			break;
		}
		case "viewed":
			foreach (KeyValuePair<int, NMail> mail in mails) {
				if (mail.Key == me.id && mail.Value.id == intArg(0)) {
					mail.Value.viewed = true;
				}
			}
			break;
		case "deleteMail":
			mails.RemoveAll(m => m.Key == me.id && m.Value.id == intArg(0));
			break;
		case "receiveAttachment":
			foreach (NMail mail in mails.Where(m => m.Key == me.id && m.Value.id == intArg(0) && !m.Value.isReceive).Select(m => m.Value)) {
				mail.isReceive = true;
				foreach (Hashtable attachment in (ArrayList)JSON.JsonDecode(mail.attachment)) {
					int count = int.Parse(attachment["count"].ToString());
					if ((string)attachment["type"] == "Gold") {
						me.gold += count;
					} else if ((string)attachment["type"] == "Elixir") {
						me.elixir += count;
					} else if ((string)attachment["type"] == "Diamonds") {
						me.diamond += count;
					}
				}
			}
			break;
		case "createAlliance":
		case "createAlliance2":
			if (alliances.Values.Any(x => x.name == (string)args[0])) {
				// The client keeps the clan of the reply: the player's own stays.
				st.succ = -2;
				st.msg = "name taken";
				Fill(replies, user, 0, 1, 0);
				break;
			}
			Leave(user, 3);
			al = (NAlliance)Default(typeof(NAlliance));
			al.id = ++lastAlly;
			al.name = (string)args[0];
			al.summary = (string)args[1];
			al.icon = intArg(2);
			al.god = command == "createAlliance2" ? intArg(3) : 0;
			al.createUserId = me.id;
			alliances[al.id] = al;
			Join(user, al, 1);
			replies[0] = al;
			break;
		case "joinAlliance":
			// A request the clan's leaders accept or reject; 11 when one is already waiting. The leaders
			// fetch the whole list (5): the client's list takes each reply whole.
			if (joins.Any(j => j.Key == intArg(0) && j.Value.userId == me.id)) {
				st.succ = 11;
			} else if (alliances.TryGetValue(intArg(0), out al) && al.id != user.ally) {
				joins.Add(new KeyValuePair<int, NJoinAllianceRequest>(al.id, new NJoinAllianceRequest { id = ++lastClanItem, userId = me.id, userName = me.name, lvl = me.lvl, createDate = Now() }));
				Tell(al, 5, 3);
			}
			break;
		case "acceptedInvite":
			mails.RemoveAll(m => m.Key == me.id && m.Value.type == 1 && m.Value.target_id == intArg(0));
			if (alliances.TryGetValue(intArg(0), out al) && al.id != user.ally) {
				Leave(user, 3);
				Join(user, al, 6);
				News(al, 1, string.Empty, me.name);
			}
			break;
		case "viewJoinRequest":
		case "getNewJoinRequest":
			((NJoinAllianceRequests)replies[0]).requests.AddRange(joins.Where(j => j.Key == user.ally && (command == "viewJoinRequest" || j.Value.id > intArg(0))).Select(j => j.Value).ToList());
			break;
		case "agreeJoinAlliance":
		case "rejectJoinAlliance": {
			KeyValuePair<int, NJoinAllianceRequest> request = joins.FirstOrDefault(x => x.Key == user.ally && x.Value.id == intArg(0));
			User applicant;
			if (request.Value == null || !alliances.TryGetValue(request.Key, out al)) {
				break;
			}
			joins.Remove(request);
			if (command == "agreeJoinAlliance" && users.TryGetValue(request.Value.userId, out applicant)) {
				Leave(applicant, 3);
				Join(applicant, al, 6);
				applicant.news.Add(9);
				News(al, 2, me.name, applicant.u.name);
			}
			Tell(al, 5, 3);
			break;
		}
		case "quitAlliance":
			Leave(user, 3);
			break;
		case "disbandAlliance":
			if (alliances.TryGetValue(user.ally, out al)) {
				Tell(al, 8, 7);
				foreach (User member in users.Values.Where(x => x.ally == al.id)) {
					member.ally = 0;
				}
				alliances.Remove(al.id);
			}
			break;
		case "expelMember":
		case "upgradeMember": {
			User player;
			NAllianceMember member = alliances.TryGetValue(user.ally, out al) ? al.allianceMembers.Cast<NAllianceMember>().FirstOrDefault(x => x.userId == intArg(0)) : null;
			if (member == null || !users.TryGetValue(member.userId, out player)) {
				break;
			}
			if (command == "expelMember") {
				Leave(player, 0);
				player.news.Add(9);
				News(al, 6, me.name, member.userName);
			} else {
				News(al, intArg(1) < member.post ? 5 : 4, me.name, member.userName);
				member.post = intArg(1);
			}
			// The members' lists show the new rank (or the member gone) after a refresh.
			Tell(al, 9, 7);
			break;
		}
		case "updateAlliance":
			if (alliances.TryGetValue(user.ally, out al)) {
				al.icon = intArg(0);
				al.summary = (string)args[1];
				Tell(al, 9, 7);
			}
			break;
		case "updateAllianceGod":
			if (alliances.TryGetValue(user.ally, out al)) {
				al.god = intArg(0);
				al.godLvl = 0;
				Tell(al, 9, 7);
			}
			break;
		case "getAllianceEvent":
		case "newAllianceEvent":
			((NAllianceEvents)replies[0]).events.AddRange(events.Where(e => e.Key == user.ally && (command == "getAllianceEvent" || e.Value.id > intArg(0))).Select(e => e.Value).ToList());
			break;
		case "requestAllianceReinforce":
			// Read back at login as the start of the request's cooldown; the clan castle's room is asked for.
			me.lastNeedHelpDate = Now();
			if (alliances.TryGetValue(user.ally, out al)) {
				NBuilding castle = user.buildings.Cast<NBuilding>().FirstOrDefault(b => b.bid == 15);
				helps.RemoveAll(h => h.Value.userId == me.id);
				helps.Add(new KeyValuePair<int, NeedHelpRequest>(al.id, new NeedHelpRequest { id = ++lastClanItem, userId = me.id, userName = me.name, lvl = me.lvl, createDate = Now(),
					needCharacter = Row("buildings", 15, castle == null ? 1 : castle.lvl, "HousingSpace"), existingCharacter = user.allyChars.Sum(c => c.Value * Row("characters", c.Key, 1, "HousingSpace")) }));
				Tell(al, 11, 7);
			}
			break;
		case "getNeedHelps":
		case "getNewNeedHelps":
			((NeedHelpRequests)replies[0]).requests.AddRange(helps.Where(h => h.Key == user.ally && (command == "getNeedHelps" || h.Value.id > intArg(0))).Select(h => h.Value).ToList());
			break;
		case "reinforceAlliance": {
			// The donor's troops go to the asker's clan castle; -2 when the donor has none or it is full.
			KeyValuePair<int, NeedHelpRequest> help = helps.FirstOrDefault(x => x.Value.id == intArg(0));
			int room = help.Value == null ? 0 : help.Value.needCharacter - help.Value.existingCharacter, space = Row("characters", intArg(1), 1, "HousingSpace");
			User asker;
			int have;
			if (help.Value == null || !user.chars.TryGetValue(intArg(1), out have) || have < intArg(2) || space * intArg(2) > room || !users.TryGetValue(help.Value.userId, out asker)) {
				st.succ = -2;
				break;
			}
			Add(user.chars, intArg(1), -intArg(2));
			Add(asker.allyChars, intArg(1), intArg(2));
			help.Value.existingCharacter += space * intArg(2);
			// The members' list reads back the troops each one donated and received (9: refresh).
			foreach (NAllianceMember member in alliances[help.Key].allianceMembers) {
				member.donate += member.userId == me.id ? intArg(2) : 0;
				member.receive += member.userId == asker.u.id ? intArg(2) : 0;
			}
			asker.news.Add(13);
			Tell(alliances[help.Key], 12, 7);
			Tell(alliances[help.Key], 9, 7);
			break;
		}
		case "getNAllianceCharacters":
			Fill(replies, user, 0, replies.Length, 0);
			break;
		case "inviteJoinAlliance": {
			User to = ByName((string)args[0]);
			if (to == null) {
				st.succ = -2;
			} else if (mails.Any(m => m.Key == to.u.id && m.Value.type == 1 && m.Value.target_id == user.ally)) {
				st.succ = -3;
			} else if (alliances.TryGetValue(user.ally, out al)) {
				Mail(user, to.u.id, al.name, al.summary);
				mails[mails.Count - 1].Value.type = 1;
				mails[mails.Count - 1].Value.target_id = al.id;
			}
			break;
		}
		case "rejectInvite":
			mails.RemoveAll(m => m.Key == me.id && m.Value.type == 1 && m.Value.target_id == intArg(0));
			break;
		case "sendInvite":
			// A recruiting post in the world chat, linked to the clan.
			Say(user, 1, 0, (string)args[0]);
			chats[chats.Count - 1].c.topic_target_id = user.ally;
			break;
		case "top": {
			// Players by trophies, clans by points; the rank is the place in the list.
			int rank = 0;
			foreach (User player in users.Values.Where(x => x.key != null).OrderByDescending(x => x.u.points).ThenBy(x => x.u.id)) {
				rank++;
				string clan = alliances.TryGetValue(player.ally, out al) ? al.name : string.Empty;
				((NTopUsers)replies[0]).topUsers.Add(new NTopUser { uid = player.u.id, name = player.u.name, top = rank, yesterdayTop = rank, points = player.u.points, allianceId = player.ally, allianceName = clan, icon = al == null ? 0 : al.icon });
			}
			break;
		}
		case "topAlliance": {
			int rank = 0;
			foreach (NAlliance alliance in alliances.Values.OrderByDescending(x => x.point).ThenBy(x => x.id)) {
				rank++;
				((NTopAlliances)replies[0]).topUsers.Add(new NTopAlliance { aid = alliance.id, name = alliance.name, top = rank, yesterdayTop = rank, points = alliance.point, members = alliance.memberCount, maxMembers = 50, icon = alliance.icon });
			}
			break;
		}
		case "recommendAlliances":
			if (alliances.TryGetValue(user.ally, out al)) {
				al.subRecommendTime = 3600000;
			}
			break;
		case "getAlliance":
		case "refreshAlliance":
		case "viewAlliance":
			if (alliances.TryGetValue(command == "viewAlliance" ? intArg(0) : user.ally, out al)) {
				replies[0] = al;
			}
			break;
		case "canJoinAlliances":
		case "searchAlliance":
			((NAlliances)replies[0]).alliances.AddRange(alliances.Values.Where(x => x.id != user.ally && (command == "canJoinAlliances" || x.name.IndexOf((string)args[0] ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)).ToList());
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
		v.buildings = new ArrayList(v.buildings.Cast<NBuilding>().Where(o => o.id <= startBuildings.GetLength(0) || o.bid == 11).ToList());
		foreach (Database.Building d in b.Where(r => r.BuildingClass == "Defense" && !v.buildings.Cast<NBuilding>().Any(o => o.bid == r.GID))) {
			v.buildings.Add(new NBuilding { id = ++id, bid = d.GID, uid = v.u.id, lvl = 1, x = x, y = 31 });
			x += d.Width + 1;
		}
		// The wall row closes into a ring round the builder's hut, a cell off its sides (cells 23 to 28, 16 to 21).
		for (int i = 23; i <= 28; i++) {
			for (int j = 16; j <= 21; j++) {
				if ((i == 23 || i == 28 || j == 16 || j == 21) && !v.buildings.Cast<NBuilding>().Any(o => o.x == i && o.y == j)) {
					v.buildings.Add(new NBuilding { id = ++id, bid = 11, uid = v.u.id, lvl = 1, x = i, y = j });
				}
			}
		}
		x = 6;
		foreach (Database.Trap t in File.Exists(Path.Combine(pbs, "traps.pb")) ? Table<Database.Traps>("traps") : new ArrayList()) {
			v.traps.Add(new NTrap { id = ++id, trapId = t.ID, uid = v.u.id, x = x, y = 7 });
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
			v.buildings.Cast<NBuilding>().Where(b => b.bid == 11 || b.bid == 3 || b.bid == 4 || b.bid == 6 || b.bid == 7).ToList().ForEach(v.buildings.Remove);
			v.resourceFactories.Cast<NResourceFactory>().Where(f => !v.buildings.Cast<NBuilding>().Any(b => b.id == f.clientId)).ToList().ForEach(v.resourceFactories.Remove);
			v.buildings.Cast<NBuilding>().First(b => b.bid == 16).x = 26;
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
	static List<NActivity> Activities(User u)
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
			v.buildings.Add(new NBuilding { id = i + 1, bid = startBuildings[i, 0], uid = id, lvl = 1, x = startBuildings[i, 1], y = startBuildings[i, 2] });
			if (startBuildings[i, 0] == 3 || startBuildings[i, 0] == 5) {
				v.resourceFactories.Add(new NResourceFactory { clientId = i + 1, lastHarvestDate = now - 3600000, lastUpgradeDate = now - 3600000, upgradeCompleteDate = now - 3600000 });
			}
		}
		for (int i = 0; i < startObstacles.GetLength(0); i++) {
			v.obstacles.Add(new NObstacle { id = startBuildings.GetLength(0) + 1 + i, obstacleId = startObstacles[i, 0], uid = id, x = startObstacles[i, 1], y = startObstacles[i, 2] });
		}
		me.maxBuildId = startBuildings.GetLength(0) + startObstacles.GetLength(0);
		for (int i = 0; i < startDefences.GetLength(0); i++) {
			v.buildings.Add(new NBuilding { id = ++me.maxBuildId, bid = startDefences[i, 0], uid = id, lvl = 1, x = startDefences[i, 1], y = startDefences[i, 2] });
		}
		for (int i = 0; i < startTombs.GetLength(0); i++) {
			v.obstacles.Add(new NObstacle { id = ++me.maxBuildId, obstacleId = startTombs[i, 0], uid = id, x = startTombs[i, 1], y = startTombs[i, 2] });
		}
		for (int i = 0; i < startDecos.GetLength(0); i++) {
			v.decos.Add(new NDeco { id = ++me.maxBuildId, decoId = startDecos[i, 0], uid = id, x = startDecos[i, 1], y = startDecos[i, 2] });
			v.traps.Add(new NTrap { id = ++me.maxBuildId, trapId = startTraps[i, 0], uid = id, x = startTraps[i, 1], y = startTraps[i, 2] });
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
				x.buildings = v.buildings;
				break;
			case NResourceFactorys x:
				x.resourceFactorys = v.resourceFactories;
				break;
			case NTraps x:
				x.traps = v.traps;
				break;
			case NObstacles x:
				x.obstacles = v.obstacles;
				break;
			case NDecos x:
				x.decos = v.decos;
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
				foreach (NBuilding b in v.buildings.Cast<NBuilding>().Where(b => b.bid == 7)) {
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
		NBuilding b = (NBuilding)Item(u.buildings, id);
		if (b == null) {
			return;
		}
		bool upgraded = u.up.Remove(id);
		if (upgraded) {
			b.lvl++;
		}
		u.fresh.Remove(id);
		NResourceFactory f = u.resourceFactories.Cast<NResourceFactory>().FirstOrDefault(x => x.clientId == id);
		long now = Now();
		if (f == null && (b.bid == 3 || b.bid == 5)) {
			u.resourceFactories.Add(new NResourceFactory { clientId = id, lastHarvestDate = now, lastUpgradeDate = now, upgradeCompleteDate = now });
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
