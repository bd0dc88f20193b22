using System.Collections.Generic;

/// <summary>
/// Keeps the stack of shown panels. showTopPanel(p) replaces the top panel with p;
/// showTopPanel(p, true, true) opens p over the top one, which stays visible and is on top again
/// when p is hidden (a view under it drawn anew). showPanel/hidePanel show and hide an overlay
/// without touching the stack.
/// </summary>
public class NPanelManager
{
	private static List<NAbsPanel> panels = new List<NAbsPanel>();
	private static List<NAbsPanel> stack = new List<NAbsPanel>();
	// Panels opened over the one under them, which stayed shown.
	private static HashSet<NAbsPanel> overlays = new HashSet<NAbsPanel>();

	public static NAbsPanel topPanel
	{
		get {
			lock (stack) {
				return stack.Count == 0 ? null : stack[stack.Count - 1];
			}
		}
	}

	/// <summary>
	/// Every panel adds itself when it is created, so getPanel finds it while it is inactive.
	/// </summary>
	public static void register(NAbsPanel panel)
	{
		lock (panels) {
			panels.Add(panel);
		}
	}

	public static NAbsPanel getPanel(string name)
	{
		lock (panels) {
			panels.RemoveAll(p => p == null);
			return panels.Find(p => p.gameObject.name == name);
		}
	}

	public static void showTopPanel(NAbsPanel panel)
	{
		showTopPanel(panel, false, false);
	}

	/// <summary>
	/// keepPrevious leaves the current top panel shown under the new one; remember keeps it on the
	/// stack to return to.
	/// </summary>
	public static void showTopPanel(NAbsPanel panel, bool keepPrevious, bool remember)
	{
		NAbsPanel prev = topPanel;
		if (prev != null && prev != panel) {
			if (!keepPrevious) {
				prev.hidePanel();
			}
			if (!remember) {
				pop(prev);
			}
		}
		lock (stack) {
			stack.Remove(panel);
			stack.Add(panel);
			if (keepPrevious) {
				overlays.Add(panel);
			} else {
				overlays.Remove(panel);
			}
		}
		panel.showPanel();
	}

	public static void showPanel(NAbsPanel panel)
	{
		panel.showPanel();
	}

	public static void hidePanel(NAbsPanel panel)
	{
		panel.hidePanel();
	}

	/// <summary>
	/// Hides the top panel; the one under it is top again, shown if it was hidden. A view (not an
	/// overlay, which holds what was chosen in it) that stayed shown under it is drawn anew from its
	/// data, so it shows what the closed one did; in a battle, visit or replay the screen under is
	/// the mode's own and goes on as it is.
	/// </summary>
	public static void hideTopPanel()
	{
		NAbsPanel top = topPanel;
		if (top == null) {
			return;
		}
		pop(top);
		top.hidePanel();
		NAbsPanel prev = topPanel;
		if (prev != null && !prev.isActive) {
			prev.showPanel();
		} else if (prev != null && !overlays.Contains(prev) && GLVar.currMode == GLVar.Mode.normal) {
			prev.Invoke("showAgain", 0f);
		}
	}

	public static void hideTopPanelImmed()
	{
		hideTopPanel();
	}

	public static void hideAllPanel()
	{
		List<NAbsPanel> all;
		lock (stack) {
			all = new List<NAbsPanel>(stack);
			stack.Clear();
		}
		foreach (NAbsPanel p in all) {
			if (p != null) {
				p.hidePanel();
			}
		}
	}

	private static void pop(NAbsPanel panel)
	{
		lock (stack) {
			stack.Remove(panel);
		}
	}
}
