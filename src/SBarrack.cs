/*
 * Runs a barrack's troop-training loop and its on-map display. initLocalData must run first,
 * because it builds the data entities whose factory queue (_uade.StCF) every training method
 * reads. initTrainingCharateInvoke starts a once-per-second timer on trainingCharateInvoke. Each
 * tick shows progress for the head queue item; when the time is used up, the item is finished
 * through finishedTrainCharate into sendTroops2, which spawns the unit and records it in a troop
 * housing. The timer stops through cancelTrainingCharateInvoke when the queue is empty or housing
 * space runs out.
 */
using System.Collections;
using UnityEngine;
using Database;
using Toolkit;

/// <summary>
/// Sbarrack building有独自的逻辑,设计时，数量本来就不多只按一个类处理也可以。
/// </summary>
public class SBarrack : SBuilding {
	public IconPanel icon;
	public UISubstanceDataEntity _uide;
	public UIArmsDataEntity _uade;
	/// <summary>
	/// Gate for the UI callback: trainingCharateInvoke calls execUIFun only while this is true.
	/// </summary>
	private bool _isShowSBarUI;
	public GameObject luminousEfficiency;
	/// <summary>
	/// Set while the repeating timer runs. It stops a second InvokeRepeating from doubling the tick
	/// rate, and lets cancel do nothing when no timer is scheduled.
	/// </summary>
	private bool _isHasTimer = false;
	private CallbackWithParam _execUIFun;
	private object _parUi;
	/// <summary>
	/// A zero initXY puts the building at a height that drops 21 units per tiled._num, e.g. _num 3
	/// gives y = 777 - 63 = 714. Otherwise the building goes back to initXY with its panels reset,
	/// the construction fence child removed, and click and drag turned on again. Both paths show
	/// the object and clear mapXY.
	/// </summary>
	public void initLocalPosition() {
		if (initXY == Vector3.zero) {
			int peak = 777 - tiled._num * 21;
			transform.localPosition = new Vector3(0, peak, 0);
		}
		else {
			sfWorker = null;
			if (mainPanel != null) {
				NGUITools.SetActive(mainPanel.gameObject, true);
			}
			if (promptPanel != null) {
				NGUITools.SetActive(promptPanel.gameObject, false);
			}
			if (accelerationEffects != null) {
				NGUITools.SetActive(accelerationEffects.gameObject, false);
			}
			if (shadowSprite != null) {
				NGUITools.SetActive(shadowSprite.gameObject, true);
			}
			if (progressBar != null) {
				progressBar.hide();
			}
				var smb = transform.Find("Fence_const");
			if (smb != null) {
				Destroy(smb.gameObject);
			}
			if (Obstacle != null) {
				NGUITools.SetActive(Obstacle, true);
			}
			if (ruinsSprite != null) {
				NGUITools.SetActive(ruinsSprite.gameObject, false);
			}
			transform.localPosition = initXY;
			isClick = true;
			isDrag = true;
		}
		NGUITools.SetActive(gameObject, true);
		mapXY = Vector2.zero;
	}

	public bool isShowSBarUI {
		get { return _isShowSBarUI; }
		set { _isShowSBarUI = value; }
	}

	public bool isHasTimer
	{
		get { return _isHasTimer; }
		set { _isHasTimer = value; }
	}

	public CallbackWithParam execUIFun
	{
		get { return this._execUIFun; }
		set { this._execUIFun = value; }
	}

	public object parUi
	{
		get { return this._parUi; }
		set { this._parUi = value; }
	}

	public void initLocalData() {
		_uide = new UISubstanceDataEntity();
		_uide.sfObject = this;

		_uade = new UIArmsDataEntity();
		_uade.curDT = UIDataUtil.DataType.Army;
		// StCF may be null; the training methods check for that and then return without doing
		// anything.
		_uade.StCF = StorageStruct.my.getStCFByStbId(_uide.stbEnt.id);

	}

	/// <summary>
	/// countIDs maps a character ID to an ArrayList of indexes into STown.characters. When the
	/// housing is at GLVar.troopHousingMaxCount, one unit is picked at random from the longest
	/// list, returned to CharacterPool and hidden, so the new unit takes its place.
	/// </summary>
	public void sendTroops2(string name, int lvl) {
		Character character = data.DCharacters.getByNameAndLvl(name, lvl);
		STroop_Housing tHousing = null;
		if (character != null)
		{
			tHousing = STown.updateTroopHousings(character.HousingSpace);
		}
		if (tHousing != null) {
			System.Object countObj = tHousing.countIDs[character.ID];
			ArrayList countList = new ArrayList();
			// No entry yet for this character type: start a new list, which is stored back after
			// the new index is added.
			if(countObj != null) {
				countList = (ArrayList)countObj;
			}
			int characterIndex = 0;

			if (tHousing.count >= GLVar.troopHousingMaxCount) {
				ArrayList tempList = new ArrayList();
				System.Object tKey = null;
				// tKey keeps the key of the list chosen in tempList.
				foreach (DictionaryEntry de in tHousing.countIDs)
				{
					ArrayList tList = (ArrayList)de.Value;
					if (tList != null && tList.Count > tempList.Count) {
						tKey = de.Key;
						tempList = tList;
					}
				}
				characterIndex = NumEx.NextInt(tempList.Count);
				characterIndex = (int)tempList[characterIndex];
                SFCharacter tSfc = (SFCharacter)STown.characters[characterIndex];
				if (tSfc != null) {
					if (tKey != null) {
						// ArrayList.Remove matches by value, so this removes the chosen index
						// itself, not the item at that position. countList may be this same list
						// object when the evicted type matches the new one.
						tempList.Remove(characterIndex);
						tHousing.countIDs[tKey] = tempList;
					}
					CharacterPool.returnObj(tSfc);
					NGUITools.SetActive(tSfc.gameObject, false);
				}
			}

			characterIndex = STown.characters.Add(FPublic.deployCharacter(name, lvl, door.transform.position, null,null,-1,tHousing));
			countList.Add(characterIndex);
			tHousing.countIDs[character.ID] = countList;
			// count is capped at the maximum; after an eviction it stays there.
			if (tHousing.count < GLVar.troopHousingMaxCount) {
				tHousing.count++;
			}
		}

		// The training task advances by one even when no housing was found and no unit was
		// deployed.
		UserTask.driveTask(TaskType.Train_Army,character.GID.ToString(),1);
	}

	public void playFinishAudio() {
		Effect e = data.DEffects.getByName("TrainingFinished");
		if (e != null) {
			FPublic.playSound2(e.Sound);
		}
	}

	public void finishedTrainCharate(object o) {
		Character character = (Character)o;
		sendTroops2(character.Name, character.Lvl);
	}

	/// <summary>
	/// Makes the head of the factory queue current and stops if there is no room for it. Otherwise
	/// it keeps the UI callback and its argument, and starts the one-second tick at most once.
	/// </summary>
	public void initTrainingCharateInvoke(CallbackWithParam execFun = null, object param = null)
	{
		if (_uade.StCF == null || _uade.StCF.items.Count <= 0) {
			return;
		}
		_uade.curStCFItem = (StCharacterFactoryItem)_uade.StCF.items[0];
		if (!isCanTraining()) {
			cancelTrainingCharateInvoke();
			return;
		}

		execUIFun = execFun;
		parUi = param;
		
		if (!isHasTimer) {
			InvokeRepeating("trainingCharateInvoke", 0, 1);
			isHasTimer = true;
		}
	}

	/// <summary>
	/// True when total housing space covers current troops plus the current army type. For example,
	/// capacity 200 with 190 used allows a space of 5 (195) but not 20 (210).
	/// </summary>
	private bool isCanTraining() {
		int tlc = StorageStruct.my.getTroopHouseAllSpace();
		int opc = StorageStruct.my.getOwnCharacetersSpace();
		opc += _uade.Army.HousingSpace;
		return tlc >= opc;
	}

	private void trainingCharateInvoke() {
		// Checked again on each tick, because the queue or the housing can change between ticks.
		if (_uade.StCF == null || _uade.StCF.items.Count <= 0 || !isCanTraining()) {
			cancelTrainingCharateInvoke();
			return;
		}
		_uade.curStCFItem = (StCharacterFactoryItem)_uade.StCF.items[0];

		long currentTime = DateEx.newDateLong(false);
		long cd = _uade.StCF.cooldown;
		// sp is the time elapsed since the cooldown timestamp. total is TrainingTime scaled by
		// 1000, divided by the speed multiple and adjusted by productArmyEffectByGod. Example:
		// TrainingTime 20 with multiple 2 gives 10000; with sp 4000, the remaining 6000 is shown
		// and the bar is at 0.4.
		long sp = currentTime - cd;
		long tt = _uade.Army.TrainingTime;
		long total = tt * 1000 / _uide.getSpeedMultiple();
		total = _uade.productArmyEffectByGod(total);

		long temp = total - sp;
		string timeStr = string.Empty;
		string imgStr = string.Empty;
		if (temp >= 0) {
			timeStr = UIDataUtil.getTimeStrMS(temp, false);
			float f = (float)sp / (float)total;
			imgStr = UIDataUtil.getArmyImgStr(_uade.Army.Name);
			setBarrackState(imgStr, timeStr, f);
		}
		else {
			_uade.finishedBuildNewArmy(new CallbackWithParam(finishedTrainCharate));
			playFinishAudio();
		}

		if (isShowSBarUI && execUIFun != null) {
			execUIFun.Invoke(parUi);
		}
	}

	public void cancelTrainingCharateInvoke() {
		if (isHasTimer) {
			CancelInvoke("trainingCharateInvoke");
			hideBarrackState();
			isHasTimer = false;
		}
	}

	/// <summary>
	/// Puts the level and name labels back at lvlXY and nameXY, undoing the 30-unit drop made by
	/// hideBarrackState.
	/// </summary>
	public void setBarrackState(string name, string time, float f) {
		lvlLabel.transform.localPosition = lvlXY;
		nameLabel.transform.localPosition = nameXY;
		if (icon != null) {
			icon.show(name);

		}
		if (timeLabel != null) {
			timeLabel.text = time;
			NGUITools.SetActive(timeLabel.gameObject, true);
		}
		if (luminousEfficiency != null) {
			NGUITools.SetActive(luminousEfficiency, true);
		}
		if (progressBar != null) {
			_setSchedule(f);
		}
		if (promptPanel != null) {
		}
	}

	/// <summary>
	/// Hides the training display and lowers both labels by 30 units; setBarrackState moves them
	/// back up.
	/// </summary>
	public void hideBarrackState() {
		if (icon != null) {
			icon.hide();
			
		}
		if (timeLabel != null) {
			NGUITools.SetActive(timeLabel.gameObject, false);
		}
		if (luminousEfficiency != null) {
			NGUITools.SetActive(luminousEfficiency, false);
		}
		if (progressBar != null) {
			progressBar.hide();
		}
		if (promptPanel != null) {
		}
		lvlLabel.transform.localPosition = lvlXY - new Vector3(0, 30, 0);
		nameLabel.transform.localPosition = nameXY - new Vector3(0, 30, 0);
	}


	/// <summary>
	/// Shows the speed-up effect only while StCF.speedEnd lies in the future, and schedules
	/// endAccelerationEffects for the time left. That remainder is divided by 1000 with integer
	/// division, so 2500 gives a 2-second timer.
	/// </summary>
	public void isAccelerationEffects() {
		if (accelerationEffects != null && stBuilding != null) {
			StCharacterFactory StCF = STown.stUser.getStCFByStbId(stBuilding.id);
			if (StCF != null) {
				long cstStartTime = DateEx.newDateLong(false);
				long stSeepEnd = StCF.speedEnd;
				long temp = stSeepEnd - cstStartTime;
				if (temp > 0) {
					NGUITools.SetActive(accelerationEffects.gameObject, true);
					Invoke("endAccelerationEffects", (float)(temp / 1000));
				}
			}
		}
	}

	public void endAccelerationEffects() {
		if (accelerationEffects != null) {
			NGUITools.SetActive(accelerationEffects.gameObject, false);
		}
	}



	/// <summary>
	/// Picks the barrack sprite by level, or the level-10 art when SCfg.isReduceResource is set,
	/// then sizes and offsets it with per-level constants. A level outside 1-10 leaves both vectors
	/// at zero, so the sprite gets zero scale.
	/// </summary>
	public void setImg(GameObject mainPanel) {
		Transform transform_ = mainPanel.transform.Find("mainSprite");
		if (transform_ != null) {
			UISprite sprite_ = transform_.GetComponent<UISprite>();
			string tSpriteName = "Barrack_Barrack";
			int tmpLvl = lvl;
			if(SCfg.isReduceResource)
			{
				tSpriteName = "Barrack_Barrack10";
				tmpLvl = 10;
			}
			else
			{
				tSpriteName += tmpLvl;
			}
			sprite_.spriteName = tSpriteName;

			Vector3 scale_ = Vector3.zero;
			Vector3 localpos_ = Vector3.zero;
			switch (tmpLvl) {
			case 1:
				scale_ = new Vector3(100, 131, 0);
				localpos_ = new Vector3(-8, 36, 0);
				break;
			case 2:
				scale_ = new Vector3(100, 131, 0);
				localpos_ = new Vector3(-7, 33, 0);
				break;
			case 3:
				scale_ = new Vector3(116, 133, 0);
				localpos_ = new Vector3(-14.5f, 36, 0);
				break;
			case 4:
				scale_ = new Vector3(129, 144, 0);
				localpos_ = new Vector3(-14.1f, 31.8f, 0);
				break;
			case 5:
				scale_ = new Vector3(132, 142, 0);
				localpos_ = new Vector3(-14, 29, 0);
				break;
			case 6:
				scale_ = new Vector3(132, 142, 0);
				localpos_ = new Vector3(-11.43f, 31.36f, 0);
				break;
			case 7:
				scale_ = new Vector3(132, 143, 0);
				localpos_ = new Vector3(-11.43f, 31.36f, 0);
				break;
			case 8:
				scale_ = new Vector3(132, 143, 0);
				localpos_ = new Vector3(-11.43f, 31.36f, 0);
				break;
			case 9:
				scale_ = new Vector3(132, 143, 0);
				localpos_ = new Vector3(-11, 29, 0);
				break;
			case 10:
				scale_ = new Vector3(134, 145, 0);
				localpos_ = new Vector3(-11, 29, 0);
				break;
			}
			sprite_.transform.localScale = scale_;
			sprite_.transform.localPosition = localpos_;
		}
	}
}
