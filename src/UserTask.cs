using System;
using System.Collections;

/// <summary>Achievement.Action codes the client drives.</summary>
public static class TaskType
{
	public const int Build_Trap = 2;
	public const int Train_Army = 3;
	public const int Upgrade_Building = 6;
	public const int Build_Building = 7;
}

/// <summary>
/// Progress of the player's tasks (StorageStruct.my.tasks, goals in Database.Achievement).
/// Trap, build and upgrade tasks follow the village's state and are recounted; other actions count
/// up as they happen.
/// </summary>
public static class UserTask
{
	/// <summary>redrive: recount from the village; add: raise the rate by a count.</summary>
	public enum Type { redrive, add }

	/// <summary>Drops tasks without a table row, marks tasks the server reported done as full and
	/// recounts the state-following ones.</summary>
	public static void init()
	{
		StUser u = StorageStruct.my;
		if (u.tasks == null)
		{
			u.tasks = new ArrayList();
		}
		foreach (StUserTask t in u.tasks.ToArray())
		{
			Database.Achievement a = t.task();
			if (a == null)
			{
				u.tasks.Remove(t);
			}
			else if (t.isFinish)
			{
				t.rate = Math.Max(t.rate, a.ActionCount);
			}
			else
			{
				checkingTask(t, Type.redrive, 0);
			}
		}
	}

	/// <summary>True when some task has reached its goal (its reward waits to be taken).</summary>
	public static bool isFinishedTask()
	{
		if (StorageStruct.my.tasks == null)
		{
			return false;
		}
		foreach (StUserTask t in StorageStruct.my.tasks)
		{
			if (t.task() != null && (t.isFinish || t.isComplate()))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Something of kind action happened to actionData (a building GID, trap id or character GID):
	/// every open task with that Action and that ActionData (empty = any) goes on, by count when
	/// count > 0, else by recounting.
	/// </summary>
	public static void driveTask(int action, string actionData, int count = 0)
	{
		if (StorageStruct.my.tasks == null)
		{
			return;
		}
		foreach (StUserTask t in StorageStruct.my.tasks)
		{
			Database.Achievement a = t.task();
			if (a != null && !t.isFinish && a.Action == action && matches(a.ActionData, actionData))
			{
				checkingTask(t, count > 0 ? Type.add : Type.redrive, count);
			}
		}
	}

	/// <summary>Updates one task's rate (capped at its goal).</summary>
	public static void checkingTask(StUserTask sut, Type type, int count)
	{
		Database.Achievement a = sut.task();
		if (a == null || sut.isFinish)
		{
			return;
		}
		int rate = type == Type.add ? sut.rate + count : recount(a, sut.rate);
		sut.rate = Math.Min(Math.Max(rate, 0), a.ActionCount);
	}

	/// <summary>The state-following count for a task; others keep their rate.</summary>
	static int recount(Database.Achievement a, int rate)
	{
		StUser u = StorageStruct.my;
		int n = 0;
		switch (a.Action)
		{
		case TaskType.Build_Trap:
			foreach (StTrap t in u.traps)
			{
				if (t.trap() != null && matches(a.ActionData, t.trap().ID.ToString()))
				{
					n++;
				}
			}
			return n;
		case TaskType.Build_Building:
		case TaskType.Upgrade_Building:
			foreach (StBuilding b in u.buildings)
			{
				if (b.building() == null || b.lvl < 1 || !matches(a.ActionData, b.building().GID.ToString()))
				{
					continue;
				}
				n = a.Action == TaskType.Build_Building ? n + 1 : Math.Max(n, b.lvl);
			}
			return n;
		}
		return rate;
	}

	static bool matches(string want, string got)
	{
		return string.IsNullOrEmpty(want) || want.Equals(got, StringComparison.OrdinalIgnoreCase);
	}
}
