/*
 * Checks the client's plumbing without a server. A reply posted from a worker thread must wait for
 * the main thread's frame before it reaches the top panel. A hand-built login reply run through
 * the service dispatcher must fill the stored village. The edge pool must reuse returned objects,
 * and the request queue must run its tasks strictly in order. Every test starts from a reset
 * engine with one recording panel on top, and the engine is reset again on dispose. Tests run one
 * at a time because they share the static engine, panel and storage state.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using CocService;
using Toolkit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrameworkTests : System.IDisposable
{
	/// <summary>A top panel that records the replies handed to it and the thread they came on.</summary>
	class RecordingPanel : NAbsPanel
	{
		/// <summary>
		/// Each entry is the interface name and status code joined by a colon, for example
		/// "onTest:3".
		/// </summary>
		public List<string> seen = new List<string>();
		/// <summary>
		/// The managed thread id of the last delivery, compared with the test thread to prove the
		/// reply came through the main loop.
		/// </summary>
		public int thread;

		public override void procNetwork(OnNetWorkData netData)
		{
			seen.Add(netData.interfaceName + ":" + netData.succ);
			thread = Thread.CurrentThread.ManagedThreadId;
		}
	}

	RecordingPanel panel;

	public FrameworkTests()
	{
		EngineHost.Reset();
		NPanelManager.hideAllPanel();
		// The GameObject's name is the key getPanel later finds the panel by.
		panel = new GameObject("PanelTest").AddComponent<RecordingPanel>();
		NPanelManager.showTopPanel(panel);
	}

	public void Dispose()
	{
		HeartBeat.stop();
		NPanelManager.hideAllPanel();
		EngineHost.Reset();
	}

	[Fact]
	public void NetworkReplyFromAnotherThreadReachesTheTopPanelOnlyInTheMainThreadsFrame()
	{
		Thread t = new Thread(() => NPanelManager.topPanel.onNetwork("onTest", 3, null));
		t.Start();
		t.Join();
		// The worker has finished, yet nothing is delivered: onNetwork only queues the reply until
		// a frame runs.
		Assert.Empty(panel.seen);

		// One engine frame on this thread delivers the queued reply, so procNetwork runs here and
		// not on the worker.
		EngineHost.Step();
		Assert.Equal(new[] { "onTest:3" }, panel.seen);
		Assert.Equal(Thread.CurrentThread.ManagedThreadId, panel.thread);
		Assert.Same(panel, NPanelManager.getPanel("PanelTest"));
	}

	[Fact]
	public void LoginReplyDecodedThroughDispFillsThePlayersVillage()
	{
		SCfg.NetConfig.URL = "127.0.0.1";
		SCfg.NetConfig.port = 1;
		MemoryStream ms = new MemoryStream();
		B2Output o = new B2Output(ms);
		MethodInfo onLogin = typeof(CallCocServiceI).GetMethod("onLogin");
		// The reply is laid out as the status first and then each onLogin parameter in declaration
		// order, which is the order disp reads them back.
		new ReturnStatus { succ = 0, msg = "" }.writeObject(o);
		foreach (ParameterInfo p in onLogin.GetParameters()) {
			if (p.ParameterType == typeof(ReturnStatus)) {
				// The status is already written above, so it is skipped here to keep it from
				// appearing twice.
				continue;
			}
			B2Serial v = (B2Serial)System.Activator.CreateInstance(p.ParameterType);
			foreach (FieldInfo f in p.ParameterType.GetFields()) {
				// ArrayList fields get empty lists so every list field has something to serialise.
				if (f.FieldType == typeof(ArrayList)) {
					f.SetValue(v, new ArrayList());
				}
			}
			if (v is NSession) {
				((NSession)v).sessionKey = 77;
			} else if (v is NUser) {
				NUser u = (NUser)v;
				u.id = 5;
				u.name = "Chief";
				u.gold = 1200;
				u.diamond = 30;
			} else if (v is NBuildings) {
				((NBuildings)v).buildings.Add(new NBuilding { id = 1, bid = 2, lvl = 3, x = 18, y = 17 });
			}
			v.writeObject(o);
		}

		// disp takes the method's hash as its key and decodes the stream into the onLogin handler.
		new CocServiceImpl(null).disp(DataLayerTests.javaHash("login"), new B2Input(ms.ToArray()));
		HeartBeat.stop();

		// The session key written above, 77, comes out as the client's uid.
		Assert.Equal(77, CallCocServiceI.__uid);
		Assert.Equal("Chief", StorageStruct.my.name);
		Assert.Equal(1200, StorageStruct.my.gold);
		Assert.Equal(30, StorageStruct.my.diamond);
		// The building is found by its bid of 2, and the rest of its fields are then checked
		// against the written values.
		StBuilding hall = StorageStruct.my.getStb(2);
		Assert.Equal(new[] { 1, 3, 18, 17 }, new[] { hall.id, hall.lvl, hall.x, hall.y });
		EngineHost.Step();
		// The status written with succ 0 reaches the panel as "onLogin:0", but only after a frame.
		Assert.Equal(new[] { "onLogin:0" }, panel.seen);
	}

	[Fact]
	public void PoolHandsBackWhatWasReturnedAndClearTakesEverythingBack()
	{
		EdgePool pool = new EdgePool();
		EdgeObj a = pool.borrowObject();
		EdgeObj b = pool.borrowObject();
		Assert.NotSame(a, b);
		pool.returnObject(a);
		// returnObject deactivates the object, and borrowing it again reactivates it.
		Assert.False(a.gameObject.activeSelf);
		Assert.Same(a, pool.borrowObject());
		Assert.True(a.gameObject.activeSelf);

		// Clear takes back even b, which was never returned, so the next two borrows hand back
		// exactly a and b.
		pool.Clear();
		Assert.False(b.gameObject.activeSelf);
		HashSet<EdgeObj> again = new HashSet<EdgeObj> { pool.borrowObject(), pool.borrowObject() };
		Assert.Equal(new HashSet<EdgeObj> { a, b }, again);
	}

	/// <summary>Net.sigleExec's queue sends requests one at a time, in the order the game made them.</summary>
	[Fact]
	public void RequestQueueRunsEveryTaskOnceInTheOrderAdded()
	{
		// One worker drains the queue, so the tasks must come out in the order they were added.
		ThreadQ2 q = new ThreadQ2(1);
		List<int> ran = new List<int>();
		for (int i = 0; i < 3000; i++) {
			// Tasks run on the worker thread, so the list is locked for each append.
			q.AddTask(o => { lock (ran) ran.Add((int)o); }, i);
			// Varying spin delays, from 0 to 1800 iterations, add tasks both while the worker is
			// busy and while it has gone idle.
			Thread.SpinWait(i % 7 * 300);
		}
		// Polls for at most 100 × 50 ms, which is 5 s, before checking the order.
		for (int t = 0; t < 100 && ran.Count < 3000; t++) {
			Thread.Sleep(50);
		}
		Assert.Equal(Enumerable.Range(0, 3000), ran);
	}
}
