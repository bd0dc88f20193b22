/*
 * Shows the trap panel on its first attack and otherwise replays the idle animation; either way
 * doAttack runs one second later.
 */
using UnityEngine;

public class Superbomb : STrap
{
	public void palyDial()
	{
		this.sRole.trapldle();
	}

	public void palyAttack()
	{
		if (!this.isShow)
		{
			this.show();
		}
		else
		{
			this.palyDial();
		}
		// Invoke finds doAttack by name on this object.
		base.Invoke("doAttack", 1f);
	}

	public void show()
	{
		if (!this.isShow)
		{
			NGUITools.SetActive(this.mainPanel.gameObject, true);
			this.isShow = true;
			this.palyDial();
		}
	}

	public void hide()
	{
		this.isShow = false;
		NGUITools.SetActive(this.mainPanel.gameObject, false);
	}

	private bool isShow;
}
