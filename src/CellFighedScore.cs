/*
 * Shows one battle-record score row with the name and the elapsed time placed in the localized age
 * template; the level label is always cleared.
 */
using UnityEngine;
using Toolkit;

/**
 * 战斗记录 得分项
 */ 

public class CellFighedScore : UIEventListener {
	public UILabel lvlLab;
	public UILabel namLab;
	public UILabel timeLab;

	public void initView(int lvl,string namStr,long timeAgo){
		lvlLab.text = string.Empty;
		namLab.text = namStr;
		string t = data.DTexts.getStrByTid("TID_STREAM_ENTRY_AGE");
		string t1 = UIDataUtil.getTimeStrMS(timeAgo);
		t = UIDataUtil.getRepleaseStr(t,t1);
		timeLab.text = t;
	}
}
