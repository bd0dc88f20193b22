/*
 * Runs parameterized tasks with a cap on how many are active at once, each on its own
 * BackgroundWorker. AddTask starts a task immediately when a slot is free and otherwise queues it.
 * When a worker finishes, its task leaves the running set and CheckQueue starts queued tasks in
 * arrival order until the cap is reached again. Completed is raised only when the queue and the
 * running set are both empty and the raise flag is set.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Collections;
using System.Collections.Generic;

public class TaskQ2
{
	public System.Threading.ParameterizedThreadStart t;
	public System.Object obj;

	public TaskQ2 (ParameterizedThreadStart pt, System.Object obj)
	{
		this.t = pt;
		this.obj = obj;
	}

	public void Invoke ()
	{
		t.Invoke (obj);
	}
}

public class ThreadQ2
{
	public event EventHandler Completed;

	/// <summary>
	/// Holds the tasks now running, so its count is the number of used slots; TaskQ2 keeps
	/// reference equality, so each instance counts once.
	/// </summary>
	private readonly HashSet<TaskQ2> WorkingThreads = new HashSet<TaskQ2> ();
	private readonly Queue<TaskQ2> Queue = new Queue<TaskQ2> ();
	private readonly object addlock = new object ();
	private readonly object checklock = new object ();
	private bool RaiseCompleteEventIfQueueEmpty;
	private int ThreadsMaxCount;

	public ThreadQ2 (int threadsMaxCount)
	{
		ThreadsMaxCount = threadsMaxCount;
	}

	public void Start ()
	{
		CheckQueue ();
	}

	public void AddTask (ParameterizedThreadStart pt, System.Object obj)
	{
		AddTask (new TaskQ2 (pt, obj));
	}

	public void AddTask (TaskQ2 task)
	{
		lock (addlock) {
			if (WorkingThreads.Count >= ThreadsMaxCount) {
				// Example with a cap of 2: two tasks run, a third waits here and starts when
				// either of them completes.
				Queue.Enqueue (task);
			} else {
				StartThread (task);
			}
		}
	}

	public void Clear ()
	{
		// Only waiting tasks are dropped; tasks already running finish and still free their slots.
		lock (addlock) {
			Queue.Clear ();
		}
	}

	private void StartThread (TaskQ2 task)
	{
		WorkingThreads.Add (task);

		BackgroundWorker worker = new BackgroundWorker ();
		worker.DoWork += new DoWorkEventHandler ((a, b) => {
			task.Invoke ();
		});
		worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler ((a, b) => {
			ThreadCompleted (task);
		});

		worker.RunWorkerAsync ();
	}

	/// <summary>
	/// The slot is freed before draining so the next queued task can take it; both under the lock
	/// AddTask holds, so a task queued meanwhile is not left waiting nor overtaken.
	/// </summary>
	private void ThreadCompleted (TaskQ2 task)
	{
		lock (addlock) {
			WorkingThreads.Remove (task);
			CheckQueue ();
		}
		if (Queue.Count == 0 && WorkingThreads.Count == 0 && RaiseCompleteEventIfQueueEmpty) {
			OnCompleted ();
		}
	}

	private void CheckQueue ()
	{
		lock (checklock) {
			while (Queue.Count > 0 && WorkingThreads.Count < ThreadsMaxCount) {
				StartThread (Queue.Dequeue ());
			}
			if (Queue.Count == 0 && WorkingThreads.Count == 0 && RaiseCompleteEventIfQueueEmpty) {
				OnCompleted ();
			}
		}
	}

	protected void OnCompleted ()
	{
		if (Completed != null) {
			Completed (this, null);
		}
	}
}
