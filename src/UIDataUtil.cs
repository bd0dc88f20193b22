/*
 * Static helpers that sit between the game's UI panels and the player's stored state: they read
 * rows from the data tables (texts, globals, levels), format text and times, scale and tint
 * sprites, and change the balances and counters on StorageStruct.my. Build, upgrade and remove
 * flows start in addNewSFUnit, isCanUpgrade or isCanRemove. These build a need map with getNeedMap
 * and open UIPAlert when a resource or a builder is short; a confirmed alert returns through
 * clickCostDiaBtnBuyRes or clickCostDiaBtnBuyBuilder into the sendRequest methods. Those methods
 * mostly send the Net.Client call first, then update the local objects, charge diamonds and the
 * resource through getResAfterReCount, and refresh UIPMyAnchor. Shared static state is the movie
 * clip cache swfMap, the lazily built sensitive-word trie and the common-character map. Scene
 * switches set GLVar.currMode and UIPCloud fields before calling its initView.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using Toolkit;

/// <summary>
/// Only static members; the class keeps cross-call state in swfMap, __TrieMaskWord and
/// _oftenFontMap, and everything else is read from or written to StorageStruct, GLVar and the UI
/// singletons.
/// </summary>
public class UIDataUtil
{
	//数据类型常量
	//========================================
	//商店常量
	public const int SHOP_PRODUCT_DIA = 0;
	
	public const int SHOP_PRODUCT_RES = 1;
	
	public const int SHOP_PRODUCT_BUILD = 2;
	
	public const int SHOP_PRODUCT_TRAP = 3;
	
	public const int SHOP_PRODUCT_DECO = 4;

	public const int SHOP_PRODUCT_SHIELD = 5;
    //出售防御盾时的 产品id
    public const int SHOP_PRODUCT_MEDAL = 6;

	//氏族神性出产品常量
	public const int CLAN_GOD_RATE_PRODUCT_ARMY = 1;
	
	public const int CLAN_GOD_MEDAL = 2;
	
	/// <summary>
	/// Compared with a clan god's effect types in getClanGodEffectVal; a positive value for this
	/// type makes clanGodEffectDFBRemain and clanGodEffectForDFBReduce use the member's daily free
	/// time.
	/// </summary>
	public const int CLAN_GOD_DAY_FAST_BUILDING = 3;
	
	public const int CLAN_GOD_RATE_HP_BUILDING = 4;
	
	public const int CLAN_GOD_RATE_RES_PRODUCT = 5;
	
	public const int CLAN_GOD_RATE_RES_PROTECT = 6;

	//ui界面抬头
	//------------------------
	public static string NONE_IMG = "none_Img";
	public static bool isLoadAllBuidingSwf = false;
	/// <summary>
	/// Movie clip cache keyed by building name; addMovieClip only inserts when the key is absent,
	/// so the first clip loaded for a name is the one reused.
	/// </summary>
	public static Hashtable swfMap = new Hashtable();

	//枚举结构区域
	//=========================================
	//游戏中结构状态枚举
	public enum DataState
	{
		/// <summary>
		/// UpHeroLvl through UpHeroSkillLvl select both the alert text in costDiaBuyResView and the
		/// request sent in clickCostDiaBtnBuyRes for hero entities.
		/// </summary>
		Normal = 0, Construction = 1, Upgrade = 2, Remove = 3, UpHeroLvl=4,AddHeroBlood=5,RenewSkillNum=6,UpHeroSkillLvl=7
	}
	//游戏中数据类型枚举
	public enum DataType
	{
		/// <summary>
		/// Drives the switches in addNewSFUnit, sendRequestForAddNewSFUnit, getRateByCancel and the
		/// alert callbacks; None together with Normal state is how costDiaBuyResView treats an arms
		/// entity as absent.
		/// </summary>
		None = 0, Building = 1, Deco = 2, Obstacle = 3, Trap = 4, Army=5,Hero=6,HeroSkill=7,Magic=8,Clan=9
	}
	//游戏中加速类型枚举
	public enum SpeedUpType
	{
		/// <summary>
		/// Selects which global rows getSpeedUpTimeL and getSpeedUpMultiple read; None reads global
		/// id 0.
		/// </summary>
		None = 0, Resource = 1, Army = 2 ,Magic=3
	}
	//敏感字初始
	private static Trie __TrieMaskWord = null;
	/// <summary>
	/// Built once by initOftenFontMap from SCfg.self.hz6k and then reused; stays null until that
	/// text asset exists.
	/// </summary>
	private static Hashtable _oftenFontMap = null;


	//正常调用的方法区
	//=========================================
	
	//获取当前所要返回的 用户数据
	public static StUser currStUser
	{
		get
		{
			// In visit mode the visited player's record is returned instead of the player's own,
			// so callers show the other village's data without checking the mode themselves.
			StUser st_user = StorageStruct.my;
			//如果是游戏访问游戏状态的话，就返回访问用户的数据信息
			if (GLVar.currMode == GLVar.Mode.visit)
			{
				st_user = StorageStruct.targert;
			}
            return st_user;
        }
    }

    public static Database.NewbieGuide getNewGuid()
    {
        // A non-null guide row for the player's newbie value means a guide step is active;
        // isInNewGuid reduces this to a bool.
        Database.NewbieGuide _newGuid = data.DNewbieGuides.getById(StorageStruct.my.newbie);
        return _newGuid;
    }

    public static bool isInNewGuid()
    {
        Database.NewbieGuide _newGuid = getNewGuid();
        if (_newGuid != null)
            return true;

        return false;
    }

    public static bool isNeedNewGuidOpen()
    {
        // True only when the guide panel is open and a guide row exists for the current newbie
        // value.
        if (UIPGuide.self.open)
            return isInNewGuid();
        return false;
    }

	/// <summary>
	/// 增加用户的经验值
	/// </summary>
	/// <param name="addExp">需要添加的经验值</param>
	public static void addUserExp(int addExp)
	{
		//判断当前用户经验是否可以继续添加 
		Database.ExperienceLevel maxLvl = data.DExperienceLevels.getMaxLvl();
		// Experience is only added while the level is below the table's maximum level ID; at the
		// cap the call does nothing, including no anchor refresh.
		int curlvl = StorageStruct.my.lvl;
		
		//如果当前用户的等级低于最大等级的话，就继续添加和升级
		if (curlvl < maxLvl.ID)
		{
			//累积经验值
			StorageStruct.my.exp += addExp;
			//升级当前用户的等级 （这时需要判断）
			setExpLvl(curlvl);
			// Refreshes the top anchor so the level and experience bar show the new values.
			UIPMyAnchor.self.initVisitSelfView();
		}
		
	}
	//等级升级 需要不断的累积
	private static void setExpLvl(int curlvl)
	{
		//获取到目前等级的总数据
		Database.ExperienceLevel expLvlEntity = data.DExperienceLevels.getById(curlvl);
		// An unknown level falls back to level 1 data, and the recursion below then continues from
		// level 2.
		if(expLvlEntity==null)
		{
			expLvlEntity = data.DExperienceLevels.getById(1);
			curlvl = 1;
		}
		
		//如果当前用户的是可以升级的 
		if (StorageStruct.my.exp < expLvlEntity.ExpPoints)
		{
			//不处理  默认不是无限升级
			return;
		}
		//获取到下一级 的总数
		Database.ExperienceLevel expLvlEntity_tmp = data.DExperienceLevels.getNextLvl(curlvl);
		// With no next level the surplus experience stays in exp and the level does not change.
		if (expLvlEntity_tmp == null)
		{
			return;
		}
		//是下一级的等级
		StorageStruct.my.lvl = expLvlEntity_tmp.ID;
		//赋予升级时的所剩余的经验值
		StorageStruct.my.exp -= expLvlEntity.ExpPoints;

        // Notifies TaklingData of each level gained, once per step of the recursion.
        TaklingData.self.refreshUsrLev(expLvlEntity_tmp.ID);

		//在进行确认下一级 需要的升级经验值
		setExpLvl(curlvl + 1);
	}
    public static void playAudio(string efName)
    {
        // Looks the effect up by name and plays its Sound; an unknown name plays nothing.
        Database.Effect ef = data.DEffects.getByName(efName);
        if (ef != null)
        {
            Utl.playAudio(ef.Sound);
        }
    }
	//为ui类型的背景设置 boxcollider  
	public static void autoSize(GameObject gObj, UISlicedSprite sharder, bool isCanAddBC = true)
	{
		// Null objects are ignored; otherwise the collider takes the object's own scale, raised to
		// the shade sprite's size when one is given.
		if (gObj == null)
		{
			return;
		}

		Vector3 sv = gObj.transform.localScale;
		if (sharder != null)
		{
			Vector3 spl = sharder.transform.localScale;
			// The shade sprite is stretched to a fixed 3000 by 2000 so it covers the screen, and
			// the collider is never smaller than that.
			spl.x = 3000;
			spl.y = 2000;
			sharder.transform.localScale = spl;
			if (sv.x < spl.x)
			{
				sv.x = spl.x;
			}
			if (sv.y < spl.y)
			{
				sv.y = spl.y;
			}
		}
		// isCanAddBC false leaves any existing collider untouched.
		resetBoxCollider(gObj, sv.x, sv.y, isCanAddBC);
	}

	public static void setNotNAbsPBoxCollider(GameObject gObj, float sizeX, float sizeY)
	{
		// Passes isNAbsP false, so the given size is used without the 2000 by 1000 minimum.
		resetBoxCollider(gObj, sizeX, sizeY, true, false);
	}

	//重新设置boxCollider
	public static void resetBoxCollider(GameObject gObj, float sizeX, float sizeY, bool isAddBC = true,bool isNAbsP = true)
	{
		// Adds a BoxCollider when none exists, then overwrites its center and size; with isAddBC
		// false nothing is changed.
		if (isAddBC)
		{
			Vector3 mySize = new Vector3(sizeX, sizeY, 1);
			BoxCollider bc = gObj.GetComponent<BoxCollider>();
			if (bc == null)
			{
				bc = gObj.AddComponent<BoxCollider>();
			}
			//适用范围
			if(isNAbsP)
			{
				// With isNAbsP set, each side is raised to at least 2000 by 1000, for example 1500
				// by 1200 becomes 2000 by 1200.
				if(mySize.x<2000)
				{
					mySize.x=2000;
				}
				if(mySize.y<1000)
				{
					mySize.y=1000;
				}
			}

			Vector3 myCenter = Vector3.zero;
			// Only the main bottom anchor gets its collider pushed back 200 on z; every other
			// object is centered at zero.
			if (gObj == UIMainBotAnchor.self.gameObject)
			{
				myCenter.z = 200;
			}
			bc.center = myCenter;
			bc.size = mySize;
		}
	}
	//设置ui的图片信息
	public static void setArmyImgView(UISprite imgSpr, string name,float w,float h)
	{
		// Resolves the troop or spell name to an atlas sprite, then fits it into w by h.
		string myStr = getArmyImgStr(name);
		setUIImgAutoScale(imgSpr, myStr,w,h);
	}
	//获取到军队图片信息
	public static string getArmyImgStr(string name)
	{
		// Names missing from the map fall back to the Archer icon rather than returning null.
		Hashtable htable = getArmyImgMap();
		string outVal = (string)htable[name];
		if (outVal == null)
		{
			outVal = (string)htable["Archer"];
		}
		return outVal;
	}
	//通过对象进行获取对象的确认 hashtable的名称
	private static Hashtable getArmyImgMap()
	{
		// The table is rebuilt on every lookup; Hashtable.Add throws on a repeated key, so each
		// name below may appear once.
		Hashtable hablehtable = new Hashtable();
		hablehtable.Add("Archer", "armys_icon_archer");
		hablehtable.Add("Archer_M", "armys_icon_archer_x");
		hablehtable.Add("Barbarian", "armys_icon_barbarian");
		hablehtable.Add("Barbarian_M", "armys_icon_barbarian_x");
		hablehtable.Add("Goblin", "armys_icon_goblin");
		hablehtable.Add("Goblin_M", "armys_icon_goblin_x");
		hablehtable.Add("Giant", "armys_icon_giant");
		hablehtable.Add("Giant_M", "armys_icon_giant_x");
		hablehtable.Add("Healer", "armys_icon_healer");
		hablehtable.Add("Healer_M", "armys_icon_healer_x");
		hablehtable.Add("WallBreaker", "armys_icon_wallbreaker");
		hablehtable.Add("WallBreaker_M", "armys_icon_wallbreaker_x");
		hablehtable.Add("Balloon", "armys_icon_balloon");
		hablehtable.Add("Balloon_M", "armys_icon_balloon_x");
		hablehtable.Add("Wizard", "armys_icon_wizard");
		hablehtable.Add("Wizard_M", "armys_icon_wizard_x");
		hablehtable.Add("Dragon", "armys_icon_dragon");
		hablehtable.Add("Dragon_M", "armys_icon_dragon_x");
		hablehtable.Add("PEKKA", "armys_icon_pekka");
		hablehtable.Add("PEKKA_M", "armys_icon_pekka_x");
		
		hablehtable.Add("Haste", "icon_haste_100x100");
		hablehtable.Add("HealingWave", "icon_healingWave_100x100");
		hablehtable.Add("Jump", "icon_jump_100x100");
		hablehtable.Add("LighningStorm", "icon_lighningStorm_100x100");
		// The xmas entry reuses the archer icon.
		hablehtable.Add("xmas", "armys_icon_archer");
		
		//补充一些其它的图片设置
		hablehtable.Add(NONE_IMG, "hero_none");
		// Hero display names map to hero portraits, and NONE_IMG just above maps to the empty hero
		// slot.
		hablehtable.Add("Barbarian King", "hero_king");
		hablehtable.Add("Archer Queen", "hero_queen");

        hablehtable.Add("Gnome Engineer", "armys_icon_blasting");
        hablehtable.Add("Archmage", "armys_icon_gandov");
		return hablehtable;
	}

	//设置图片信息（根据不同的宽高属性）
	public static void setUIImgAutoScale(UISprite spr, string imgName, float w = 0, float h = 0)
	{
		// Sets the sprite and its natural size first; scaling only runs when both w and h are
		// positive.
		Utl.setSpriteFit(spr, imgName);
		if (w > 0 && h > 0)
		{
			setSpriteScaleAuto(spr, w, h);
		}
	}
	public static void setUIImgLessenBy(UISprite spr, string imgName, float w = 0, float h = 0)
	{
		// Same as setUIImgAutoScale but can only shrink, never enlarge.
		Utl.setSpriteFit(spr, imgName);
		if (w > 0 && h > 0)
		{
			lessenSpriteScale(spr, w, h);
		}
	}

	//对图片进行缩小处理
	public static void lessenSpriteScale(UISprite spr, float w, float h)
	{
	
		// The longer side is fitted: for a 200 by 100 sprite and w 100, bl is 0.5, giving 100 by
		// 50; the aspect ratio is kept.
		Vector3 lv3 = spr.transform.localScale;
		float div = lv3.x / lv3.y;
		if (div >= 1)
		{
			float bl = w / lv3.x;
			// Ratios above 0.99 leave the scale as is, so sprites already within 1% of the box are
			// not touched.
			if ((bl <= 0.99f))
			{
				lv3.y = bl * lv3.y;
				lv3.x = w;
			}
		}
		else
		{
			//h<w
			float bl = h / lv3.y;
			if ((bl <= 0.99f))
			{
				lv3.x = bl * lv3.x;
				lv3.y = h;
			}
		}
		spr.transform.localScale = lv3;
    }

	//对图片进行放大处理
	public static void zoomSpriteScale(UISprite spr, float w, float h)
	{
		// Mirror of lessenSpriteScale: the longer side grows to the box only when it must grow by
		// at least 1%.
		Vector3 lv3 = spr.transform.localScale;
		float div = lv3.x / lv3.y;
		if (div >= 1)
		{
			float bl = w / lv3.x;
			if ((bl >= 1.01f))
			{
				lv3.y = bl * lv3.y;
				lv3.x = w;
			}
		}
		else
		{
			//h<w
			float bl = h / lv3.y;
			if ((bl >= 1.01f))
			{
				lv3.x = bl * lv3.x;
				lv3.y = h;
			}
		}
		spr.transform.localScale = lv3;
    }
	//设置UISprite的相关信息
	public static void setSpriteScaleAuto(UISprite spr, float w, float h)
	{
		// Picks zoom or shrink by the same longer-side ratio; in the band between 0.99 and 1.01
		// neither method changes the scale.
		Vector3 lv3 = spr.transform.localScale;
		bool isZoom = false;
		float div = lv3.x / lv3.y;
		float bl = 1;
		if (div >= 1)
		{
			bl = w / lv3.x;
		}
		else
		{
			bl = h / lv3.y;
		}
		isZoom = (bl >= 1.01f);

		if (isZoom)
		{
			zoomSpriteScale(spr, w, h);
		}
		else
		{
			lessenSpriteScale(spr, w, h);
		}
    }
	//对MovieClipBehaviour进行设置
	public static void lessenMCBScale(MovieClipBehaviour mcb, float w, float h)
	{
		// Works from the movie clip's own width and height rather than the transform scale.
		float mvW = mcb.movieClip.width;
		float mvH = mcb.movieClip.height;
		Vector3 lv3 = mcb.gameObject.transform.localScale;
		float div = 0;
		// A clip that reports zero size is scaled through its first stage child, with both axes
		// set to w/h.
		if (mvH == 0 && mvW == 0)
		{
			pumpkin.display.MovieClip subMv = (pumpkin.display.MovieClip)(mcb.stage.getChildAt(0));
			subMv.scaleX = w / h;
			subMv.scaleY = w / h;
		}
		else
		{
			// For non-empty clips only shrinking happens, at a ratio of 0.99 or below, and only
			// the transform scale changes.
			div = mvW / mvH;
			if (div >= 1)
			{
				float bl = w / mvW;
				if (bl <= 0.99f)
				{
					lv3.y = bl * lv3.y;
					lv3.x = bl;
				}
			}
			else
			{
				float bl = h / mvH;
				if (bl <= 0.99f)
				{
					lv3.x = bl * lv3.x;
					lv3.y = bl;
				}
			}
			mcb.gameObject.transform.localScale = lv3;
		}
    }
	//设置变灰或者 正常 (对装饰等)
	public static void setGameObjectGrayOrNomor(GameObject obj, bool isSpr = true, bool isGray = false)
	{
		if (obj == null)
		{
			return;
		}

		// isSpr picks which component gets tinted; the other one is left as is even if present.
		MovieClipBehaviour mcb = obj.GetComponent<MovieClipBehaviour>();
		UISprite spr = obj.GetComponent<UISprite>();

		if (isSpr)
		{
			if (spr != null)
			{
				setImgGrayOrNomor(spr, isGray);
			}
		}
		else
		{
			if (mcb != null)
			{
				setMCBGrayOrNomor(mcb, isGray);
			}
		}
	}
	//设置MovieClipBehaviour变灰或者 正常 (对装饰等)
	public static void setMCBGrayOrNomor(MovieClipBehaviour mcb, bool isGray = false)
	{
		if (mcb == null)
		{
			return;
		}
		// Gray is RGB 104 with alpha 100 through Utl.newColor; normal is full 255 on all channels.
		if (isGray)
		{
			mcb.colorTransform = Utl.newColor(104, 104, 104, 100);
		}
		else
		{
			mcb.colorTransform = Utl.newColor(255, 255, 255, 255);
		}
    }
	//设置UISprite变灰或者 正常 (对装饰等)
	public static void setImgGrayOrNomor(UISprite imgSpr, bool isGray = false)
	{
		if (imgSpr == null)
		{
			return;
		}
		if (isGray)
		{
			// Same gray and normal values as the movie clip variant, applied to the sprite color.
			imgSpr.color = Utl.newColor(104, 104, 104, 100);
		}
		else
		{
			imgSpr.color = Utl.newColor(255, 255, 255, 255);
		}
	}

	//转变动画信息 obj动画对象 callFun 需要执行的方法
	public static void addScaleEffect(GameObject obj, string callFun = null)
	{
		// The object tweens itself and also receives the finish callback.
		addScaleEffect(obj, obj, callFun);
	}
	public static void addScaleEffect(GameObject obj, GameObject targetObj, string callFun = null)
	{
		
		//添加裱花动画的功能
		Vector3 scale = obj.transform.localScale;
		TweenScale ts;
		//获取UISprite的裱花动画
		ts = obj.GetComponent<TweenScale>();
		
		// The tween is configured only the first time; later calls just change the callback and
		// replay it.
		if (ts == null)
		{
			ts = obj.AddComponent<TweenScale>();
			ts.eventReceiver = targetObj;
			ts.duration = 0.8f;
			// The target is the scale at first call, and the start is a uniform 1.1, so the object
			// bounces from 1.1 back to its original size in 0.8 seconds.
			ts.to = scale;
			scale.x = 1.1f;
			scale.y = 1.1f;
			scale.z = 1.1f;
			ts.from = scale;
			ts.method = UITweener.Method.BounceIn;
			ts.callWhenFinished = callFun;
		}
		else
		{
			// On an object that already has a tween, from, to and duration keep their first
			// values.
			ts.callWhenFinished = callFun;
		}
		// Reset before Play(true) restarts the forward bounce from 1.1 even if a previous run
		// finished.
		ts.Reset();
		ts.Play(true);
	}
	//播放动画
	public static void playScaleEffect(GameObject obj, string callFun)
	{
		TweenScale ts;
		// Plays the existing tween in reverse, with callFun run when it ends.
		ts = obj.GetComponent<TweenScale>();
		if (ts != null)
		{
			ts.callWhenFinished = callFun;
			ts.Play(false);
		}
		else
		{
			// Without a tween the callback message is sent at once to the object and its parents;
			// a missing receiver is not an error.
			obj.SendMessageUpwards(callFun, SendMessageOptions.DontRequireReceiver);
		}
	}
	//关闭动画
	public static void closeScale(GameObject obj, string callFun)
	{
		// Skips any animation and sends the callback message immediately.
		obj.SendMessageUpwards(callFun, SendMessageOptions.DontRequireReceiver);
	}
	
	//通过data数据类进行获取相关信息 gold
	public static string getGoldStr()
	{
		// These getters return the localized names of the resources and stats for their fixed text
		// IDs.
		return data.DTexts.getStrByTid("TID_GOLD");
	}
	//elixir
	public static string getElixirStr()
	{
		return data.DTexts.getStrByTid("TID_ELIXIR");
	}
	//diamondes
	public static string getDiamondesStr()
	{
		return data.DTexts.getStrByTid("TID_DIAMONDS");
	}
	//DarkElixir
	public static string getDarkElixirStr()
	{
		return data.DTexts.getStrByTid("TID_DARK_ELIXIR");
	}
	//HP
	public static string getHPStr()
	{
		return data.DTexts.getStrByTid("TID_HP");
	}
	//EXP
	public static string getEXPStr()
	{
		return data.DTexts.getStrByTid("TID_EXP");
	}
    //skillnum
    public static string getSkillNumStr()
    {
        return data.DTexts.getStrByTid("TID_skillnumber");
    }
	//获取到资源的显示信息
	public static string getResName(string nt)
	{
		string outStr = string.Empty;
		// Maps the resource keys used in the data tables to display text; lookups are
		// case-sensitive apart from the two medal spellings.
		switch (nt)
		{
			case "Elixir":
				outStr = getElixirStr();
				break;
			case "Gold":
				outStr = getGoldStr();
				break;
			case "Diamonds":
				outStr = getDiamondesStr();
				break;
			case "DarkElixir":
				outStr = getElixirStr();
				break;
			case "exp":
				outStr = getEXPStr();
				break;
			case "hp":
				outStr = getHPStr();
				break;
			case "skillnum":
				outStr = getSkillNumStr();
				break;
			case "gxd":
			outStr=data.DTexts.getStrByTid("TID_gongxiandu");
				break;
			case "points":
			outStr=data.DTexts.getStrByTid("TID_jinbei");
				break;
			case "medal":
			case "Medal":
				outStr=data.DTexts.getStrByTid("TID_xunzhang");
				break;
			// Unknown keys give an empty name rather than a fallback.
			default:
				outStr=string.Empty;
				break;			
		}
		return outStr;
	}
    //获取到资源的image
    public static string getResUIImgString(string res)
    {
        // Unknown resources return an empty image name, not the elixir default set above.
        string rimg = "icon_elixir_bar";
        switch (res)
        {
            case "Elixir":
                rimg = "icon_elixir_bar";
                break;
            case "Gold":
                rimg = "icon_gold_bar";
                break;
            case "Diamonds":
                rimg = "icon_diamond_bar";
                break;
            case "DarkElixir":
                rimg = "icon_elixir_bar";
                break;
            case "Medal":
            case "medal":
                rimg = "icon_medal";
                break;
            case "points":
                rimg = "icon_jiangbei_01";
                break;
            default:
                rimg = string.Empty;
                break;
        }
        return rimg;
    }
    public static string getNeedTownHallStr(int lvl)
    {
        string rmsg = data.DTexts.getStrByTid("TID_REQUIRED_TOWN_HALL_LEVEL");
        // The level is inserted where the text has its placeholder, through getRepleaseStr.
        return getRepleaseStr(rmsg, string.Empty + lvl);
    }
    public static string getNeedUserLvlStr(int lvl)
    {
        string rmsg = data.DTexts.getStrByTid("TID_REQUIRED_EXP_LEVEL");
        return getRepleaseStr(rmsg, lvl);
    }
	/// <summary>
	/// 替换字符串
	/// </summary>
	/// <param name="origin">原始字符串可以为TID_ 或者字符串</param>
	/// <param name="rep">int替换字符</param>
	/// <returns></returns>
	public static string getRepleaseStr(string origin, int rep)
	{
		// Converts the int to a string and uses the single-replacement overload.
		return getRepleaseStr(origin,string.Empty+rep);
	}
	public static string getRepleaseStr(string origin, string rep, string rep2)
	{
		string outStr = string.Empty;
		
		// Fills two placeholders in order: the first call replaces the first <...> pair, the
		// second call the next one left in the result.
		outStr = getRepleaseStr(origin,rep);
		outStr=getRepleaseStr(outStr,rep2);
		
		return outStr;
	}
	public static string getRepleaseStr(string origin, string rep)
	{
		string outStr = string.Empty;
		string before = string.Empty;
		string after = string.Empty;
		
		// Null or empty input returns an empty string without a text lookup.
		if (origin == null || string.Empty.Equals(origin))
		{
			return outStr;
		}
		// Text starting with TID_ is first resolved to its localized string.
		if (origin.IndexOf("TID_") == 0)
		{
			origin = data.DTexts.getStrByTid(origin);
		}
		// Only the first < and the first > in the text mark the placeholder.
		int index = origin.IndexOf("<");
		if (index != -1)
		{
			before = origin.Substring(0, index);
		}
		else
		{
			before = origin;
		}
		
		int index2 = origin.IndexOf(">");
		if (index2 != -1)
		{
			after = origin.Substring(index2 + 1);
		}
		else
		{
			after = origin;
		}

		// "Need <n> gold" with rep "50" gives "Need 50 gold".
		if (index != -1 && index2 != -1)
		{
			outStr = before + rep + after;
		}
		else
		{
			// Without both markers the value is appended to the end of the whole text.
			outStr = origin + rep;
		}
		return outStr;
	}
	//none_value 替换字符串
	public static string getNoneStr()
	{
		// Returns the localized text for an instant build time, shown where a duration is zero.
		return data.DTexts.getStrByTid("TID_BUILD_TIME_INSTANT");
	}
	//getCancelStr 默认取消字样
	public static string getCancelStr()
	{
		// The built-in text is returned when the text table lookup throws.
		string outStr = "取消";
		try
		{
			outStr = data.DTexts.getStrByTid("TID_BUTTON_CANCEL");
		}
		catch (Exception e)
		{
			
		}
		return outStr;
	}
	//getOkayStr   默认是否字样
	public static string getOkayStr()
	{
		string outStr = "确定";
		try
		{
			outStr = data.DTexts.getStrByTid("TID_BUTTON_CONFIRM");
		}
		catch (Exception e)
		{

		}
		return outStr;
	}
	//获取到取消的text信息
	public static string getStopTitleStr(DataState ds)
	{
		// All three texts are looked up; states other than Construction, Upgrade and Remove return
		// an empty title.
		string textCancelConTiTleStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_CONSTRUCTION_TITLE");
		string textCancelUpTiTleStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_UPGRADE_TITLE");
		string textCancelClTiTleStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_CLEAR_TITLE");
		
		string titleStr = string.Empty;
		switch (ds)
		{
			case DataState.Construction:
				titleStr = textCancelConTiTleStr;
				break;
			case DataState.Upgrade:
				titleStr = textCancelUpTiTleStr;
				break;
			case DataState.Remove:
				titleStr = textCancelClTiTleStr;
				break;
			default:
				break;
		}
		return titleStr;
	}
	public static string getStopConStr(DataState ds)
	{
		string textCancelConStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_CONSTRUCTION");
		string textCancelUpStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_UPGRADE");
		string textCancelClStr = data.DTexts.getStrByTid("TID_POPUP_CANCEL_CLEAR");
		
		string conStr = string.Empty;
		switch (ds)
		{
			case DataState.Construction:
				conStr = textCancelConStr;
				break;
			case DataState.Upgrade:
				conStr = textCancelUpStr;
				break;
			case DataState.Remove:
				conStr = textCancelClStr;
                break;
            default:
                break;
		}
		return conStr;
	}
	//获取时间的毫秒转换之后的信息
	public static string getTimeStrMS(long ms,bool isShowAll=false)
	{
		// Splits ms into day, hour and minute parts with Global's unit sizes, each followed by its
		// localized unit text.
		string outStr = string.Empty;

		if (ms >= Global.DAY)
		{
			outStr += ms / Global.DAY + data.DTexts.getStrByTid("TID_TIME_DAYS")+string.Empty;
			ms = ms % Global.DAY;
		}
		if (ms >= Global.HOUR)
		{
			outStr += ms / Global.HOUR + data.DTexts.getStrByTid("TID_TIME_HOURS")+string.Empty;
			ms = ms % Global.HOUR;
		}
		if (ms >= Global.MINUTE)
		{
			outStr += ms / Global.MINUTE + data.DTexts.getStrByTid("TID_TIME_MINS")+string.Empty;
			ms = ms % Global.MINUTE;
		}
		// Sub-second remainders are dropped by the integer division.
		ms = ms / Global.SECOND;
		// Seconds are written when nothing larger was, even when zero, and otherwise only when
		// they are non-zero.
		if (string.Empty.Equals(outStr))
		{
			if (ms >= 0)
			{
				outStr += ms + data.DTexts.getStrByTid("TID_TIME_SECS")+string.Empty;
			}
		}
		else
		{
            if (ms > 0)
            {
                outStr += ms + data.DTexts.getStrByTid("TID_TIME_SECS")+string.Empty;
            }
		}
		//只显示前两个单位
        if (!isShowAll)
        {
            // Each number followed by one word character counts as a unit; with unit texts d, h, m
            // and s, "1d2h3m4s" is cut to "1d2h".
            string checkStrReg = @"\d+\w";
            MatchCollection outReg = getMatches(outStr, checkStrReg);
            if (outReg != null)
            {
                if (outReg.Count > 2)
                {
                    outStr = outReg[0].Value + string.Empty + outReg[1].Value;
                }
            }
        }
		return outStr;
	}
	public static MatchCollection getMatches(string restr, string pattern)
	{
		// Returns null for null or blank input, and also when the pattern fails to compile, so
		// callers must check for null.
		MatchCollection regMc = null;
		
		if (restr == null || pattern == null ||
			string.Empty == restr.Trim() ||
			string.Empty == pattern.Trim())
		{
			return regMc;
		}
		try
		{
			regMc = Regex.Matches(restr, pattern);
		}
		catch (System.Exception e)
		{

		}

		return regMc;
	}
	//是否与正则表达式匹配
	public static bool isRegexMatch(string val, string regStr)
	{
		// Blank values, blank patterns and patterns that throw all count as no match.
		bool isMatch = false;
		if (val != null && regStr != null)
		{
			if (string.Empty != val.Trim() && string.Empty != regStr.Trim())
			{
				try
				{
					Regex r = new Regex(regStr);
					isMatch = r.IsMatch(val);
				}
				catch (System.Exception e)
				{

				}
				
			}
		}
		return isMatch;
	}

	public static string getTimeStrDHM(long ms)
	{
		// Shows every unit, unlike the default two-unit form.
		return getTimeStrMS(ms, true);
	}

	public static string getTimeStrDHM(int d, int h, int m)
	{
		// Zero parts are skipped, so 0, 0, 0 gives an empty string.
		string outStr = string.Empty;
		if (d > 0)
		{
			outStr += d + data.DTexts.getStrByTid("TID_TIME_DAYS")+string.Empty;
		}
		if (h > 0)
		{
			outStr += h + data.DTexts.getStrByTid("TID_TIME_HOURS")+string.Empty;
		}
		if (m > 0)
		{
			outStr += m + data.DTexts.getStrByTid("TID_TIME_MINS")+string.Empty;
		}
		return outStr;
	}
	//获取到攻击的目标
	public static string getAttackFaTarget(string s)
	{
		string outStr=string.Empty;
		
		// Unknown target classes show the any-target text.
		switch(s)
		{
			case "Resource":
			outStr=data.DTexts.getStrByTid("TID_BUILDING_CLASS_RESOURCE");
				break;
			case "Wall":
			outStr=data.DTexts.getStrByTid("TID_BUILDING_CLASS_WALL");
				break;
			case "Defense":
			outStr=data.DTexts.getStrByTid("TID_BUILDING_CLASS_DEFENSE");
				break;
			case "PEKKA":
			outStr=data.DTexts.getStrByTid("TID_PEKKA");
				break;
			default:
			outStr=data.DTexts.getStrByTid("TID_PREFERRED_TARGET_ANY");
				break;
		}
		return outStr;
	}
	//获取到攻击类型
	public static string getAttackDamageHealType(int around)
	{
		string outStr=string.Empty;
		
		// A positive splash radius shows the area damage text; zero or below shows single target.
		if(around>0)
		{
			outStr=data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE_AOE");
		}
		else
		{
			outStr=data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE_SINGLE");
		}
		return outStr;
	}
	//获取到軍隊攻击类型(地上和天空)
	public static string getAttackTarget(bool isGround,bool isAir)
	{
		string outStr=string.Empty;
		// If neither flag is set the result is empty.
		if(isGround&&isAir)
		{
			outStr+=data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE_GROUND_AND_AIR");
		}
		else if(isGround)
		{
			outStr+=data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE_GROUND");
		}
		else if(isAir)
		{
			outStr+=data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE_AIR");
		}
		return outStr;
	}
    //提示需要金币
    public static void noteNotEnoughGold()
    {
        // Builds the missing-resource header with the gold name, appends the go-to-shop text and
        // shows it in red on the HUD.
        string notestr = data.DTexts.getStrByTid("TID_BUY_MISSING_RESOURCES_HEADER");
        notestr = getRepleaseStr(notestr, UIDataUtil.getGoldStr());
        notestr = notestr + "," + data.DTexts.getStrByTid("TID_qingqushangcheng");
        noticeInfo(notestr, Color.red);
    }

    public static string noticeNeedTwonHallLvlStr(int needLvl)
    {
        // The required level goes into the placeholder of the too-low text.
        string titles = data.DTexts.getStrByTid("TID_TOWN_HALL_LEVEL_TOO_LOW");
        titles = getRepleaseStr(titles, needLvl);
        return titles;
    }
    //提醒需要几级摇钱大楼的级别
    public static void noticeNeedTwonHallLvl(int needLvl)
    {
        string titles= noticeNeedTwonHallLvlStr(needLvl);
        // Shows the message on the HUD in red with the value 1 passed to hudtxt.Add.
        SCfg.self.hudtxt.Add(titles, Color.red, 1);
    }
	//给出提醒
	/// <summary>
	/// txtStr="TID_" 开头那么表示需要获取text信息
	/// </summary>
	public static void noticeInfo(string txtStr, Color col)
	{
		string myValStr = txtStr;
		
		// Text starting with TID_ is resolved; any other text is shown as given.
		if (txtStr.IndexOf("TID_") == 0)
		{
			myValStr = data.DTexts.getStrByTid(txtStr);

		}
		SCfg.self.hudtxt.Add(myValStr, col, 1);
	}
	//获取到一个0到数组的数据信息
	//allVal 代表数组的总数  haveCont代表数组少的个数
	public static ArrayList getNoneLstBy(int allVal, int haveCont)
	{
		// Returns the integers 0 to allVal-haveCont-1, for example 5 and 2 give 0, 1, 2; if
		// haveCont is at least allVal the list is empty.
		ArrayList myValLst = new ArrayList();
		int needReX = allVal - haveCont;
		for (int i = 0; i < needReX; i++)
		{
			myValLst.Add(i);
		}
		return myValLst;
	}

	//工人是否够用(在订购一个在做其它事情的时候是否可以响应其他的建筑物进行动作)
	public static bool isEnoughOrder()
	{
        // Free capacity counts builders plus reserved slots (pretreatmentCount) against the units
        // busy in GLVar.buildUnits; true means one more job can start.
        int ownNum = StorageStruct.my.builder() + StorageStruct.my.pretreatmentCount;
		int sfUnitNum = GLVar.buildUnits.Count;
		
		return ownNum > sfUnitNum;
	}

    public static bool isEnoughOrderNotReservartion()
    {
        // Same as isEnoughOrder but ignores reserved slots, so only real builders count.
        int ownNum = StorageStruct.my.builder();
        int sfUnitNum = GLVar.buildUnits.Count;

        return ownNum > sfUnitNum;
    }

    /// <summary>
    /// //查看工人是否加派完了
    /// 加派完后加速必须消耗 宝石来购买加速量 工人只是添加一个tip
    /// </summary>
    /// <returns></returns>
    public static bool isCanReservation()
    {
        // True only when a slot is free and at least one reserved slot is left.
        bool myOut = false;
        bool isf = isEnoughOrder();
        if (isf)
        {
            myOut = StorageStruct.my.pretreatmentCount > 0;
        }
        return myOut;
    }

    /// <summary>
    /// 研究所是否空闲
    /// </summary>
    /// <returns></returns>
	public static bool isEnoughOrderForLab()
	{
		// The lab counts as busy only when a factory record exists with both a non-zero object ID
		// and type.
		bool outBool = StorageStruct.my.laboratoryfactory != null 
			&& StorageStruct.my.laboratoryfactory.objectId != 0 
			&& StorageStruct.my.laboratoryfactory.objectType != 0;
		
		return !outBool;
	}
	//该资源是否够用
	public static bool isEnoughResourse(string nt, int val)
	{
		bool outBool = true;
		// The zero change still runs through getResAfterReCount, which can clamp gold or elixir to
		// the storage maximum before the comparison.
		int abs_curstr_resval = getResAfterReCount(nt, 0);
		int abs_resval = Math.Abs(val);
		outBool = abs_resval <= abs_curstr_resval;
		return outBool;
	}
	/// <summary>
	///改变当前所占用的资源信息 
	/// </summary>
	public static void changeResAndResetAllocation(int goldVal,int elixrVal,int diaVal)
	{
		// Sets balances directly, for example from a server reply; gold and elixir storage
		// allocation is rebuilt only when that value changed.
		if (goldVal!=StorageStruct.my.gold)
		{
			StorageStruct.my.gold=goldVal;
			resetAllocationResBox("Gold");
		}
		if (elixrVal!=StorageStruct.my.elixir)
		{
			StorageStruct.my.elixir=elixrVal;
			resetAllocationResBox("Elixir");
		}
		// Diamonds are overwritten every time and have no allocation to rebuild.
		StorageStruct.my.diamond = diaVal;

		// The anchor is only refreshed in normal mode, so visit and fight views keep their own
		// display.
		if(GLVar.currMode==GLVar.Mode.normal)
		{
			UIPMyAnchor.self.initVisitSelfView();
		}
	}
	//改变当前资源的分配情况 // int val //
	/// <summary>
	/// nt 资源名称
	///val 需要的增加的资源大小 只需要 负数 或者 0 0表示当前资源是否够 
	/// </summary>
	public static void changeResAndResetAllocation(string nt, int val)
	{
		// A zero change only reads and clamps the balance, and skips the costly allocation
		// rebuild.
		bool isReset = val!=0;
		int resCanUse = getResAfterReCount(nt, val);
		resetAllocationResBox(nt,isReset);
	}
	public static void resetAllocationResBox(string typeStr,bool isReset=true)
	{
		// Only gold and elixir have storage allocations; other types fall through with nothing to
		// do.
		switch (typeStr)
		{
			case "Gold":
				if(isReset)
				{
					STown.initAllocationGold();
				}
				break;
			case "Elixir":
				if(isReset)
				{
					STown.initAllocationElixir();
				}
				break;
		}
	}
	public static int getResAfterReCount(string nt, int val = 0)
	{
		int canUseRes = 0;
		// Storage caps apply on every channel other than Mobile_CM, including the editor where the
		// channel is "none".
		bool isNotChina= getChannelForPayMoney()!="Mobile_CM";
		switch (nt)
		{
			case "Gold":
				// A withdrawal larger than the balance is skipped, leaving gold unchanged: with
				// 300 gold, -500 does nothing while -300 leaves 0.
				if (val >= -StorageStruct.my.gold)
				{
					StorageStruct.my.gold += val;
				}
				// The cap is applied even for a zero change, so a read can also lower an over-full
				// balance.
				if (isNotChina && StorageStruct.my.gold > StorageStruct.my.getMaxGold())
				{
					StorageStruct.my.gold = StorageStruct.my.getMaxGold();
				}
				canUseRes = StorageStruct.my.gold;
				break;
			case "Diamonds":
			// Diamonds and dark elixir take the change without the balance check or a cap.
			StorageStruct.my.diamond += val;
			canUseRes=StorageStruct.my.diamond;
				break;
			case "DarkElixir":
			StorageStruct.my.darkElixir+=val;
			canUseRes=StorageStruct.my.darkElixir;
				break;
			// Any type not listed, including unknown names, is treated as elixir.
			default:
				if (val >= -StorageStruct.my.elixir)
				{
					StorageStruct.my.elixir += val;
				}
				if (isNotChina && StorageStruct.my.elixir > StorageStruct.my.getMaxElixir())
				{
					StorageStruct.my.elixir = StorageStruct.my.getMaxElixir();
				}
				canUseRes = StorageStruct.my.elixir;
				break;
			
		}
		return canUseRes;
	}

	//获取到need map 的存储信息
	public static Hashtable getNeedMap(string nedType, int nedVal)
	{
		// Returns a snapshot of the cost check; nothing is charged here.
		Hashtable outHtable = new Hashtable();
		
		int nwVal = nedVal;
		int remain = 0;
		//钻石的兑换类型信息
		int dtype = 0;
		// The image is chosen from the name as passed, before the default branch renames unknown
		// types to Elixir.
		string imgName = getResUIImgString(nedType);
		bool isEnough = false;
		switch (nedType)
		{
			case "Gold":
				
				remain = StorageStruct.my.gold - nwVal;
				isEnough = remain >= 0;
				break;
			case "Diamonds":
				remain = StorageStruct.my.diamond - nwVal;
				isEnough = remain >= 0;
				// needType 2 marks a diamond cost, which addNewSFUnit sends to the buy-diamond
				// alert instead of the buy-resource one.
				dtype = 2;
				break;
			case "DarkElixir":
				remain = StorageStruct.my.darkElixir - nwVal;
				isEnough = remain >= 0;
				dtype = 1;
				break;
		case "Medal":
		remain=StorageStruct.my.medal- nwVal;
				isEnough = remain >= 0;
		break;
			default:
				
				// Unknown types become Elixir in needResource as well as in the balance checked.
				nedType = "Elixir";
				remain = StorageStruct.my.elixir - nwVal;
				isEnough = remain >= 0;
				break;
		}


		// remain is negative when short, for example 300 gold against a cost of 500 gives -200;
		// callers take its absolute value as the shortfall.
		outHtable.Add("imgName", imgName);
		outHtable.Add("isEnough", isEnough);
		outHtable.Add("remain", remain);
		outHtable.Add("needType", dtype);
		outHtable.Add("needResource", nedType);
		outHtable.Add("cost", nwVal);
		return outHtable;
	}



	///<summary>
	///能否在城市中创建一个东西 (主要是建筑物 和 装饰树木 他们的数量受到城堡等级控制)
	///参见 townhall_levels.xls
	///</summary>
	public static bool isCanAddNewObject(Database.Building b)
	{
		// Allowed when the town hall level meets the building's requirement and the town hall
		// table allows more of this name than the player owns.
		bool outBool = false;
		if (b != null)
		{
			//现在就是一个游戏中的实例 已经存在的对象
			int thLvl = StorageStruct.my.getTownHallLvl();
			bool isThLvl = thLvl >= b.TownHallLevel;
			
			if (isThLvl)
			{
				//获取摇钱大楼那一级别的 池灰建筑
				int thRemainOwner = data.DTownhallLevels.getNumByLvlAndName(thLvl, b.Name);
				//当前可以盖的数量 GID
				int haveOwner = StorageStruct.my.buildingNum(b.GID);
				// Buildings are counted by GID, so every level of one kind counts against the same
				// limit.
				outBool = thRemainOwner > haveOwner;
			}
		}
		
		return outBool;
	}
	public static bool isCanAddNewObject(Database.Trap t)
	{
		bool outBool = false;
		if (t != null)
		{
			//现在就是一个游戏中的实例 已经存在的对象
			int thLvl = StorageStruct.my.getTownHallLvl();
			bool isThLvl = thLvl >= t.TownHallLevel;
			if (isThLvl)
			{
				//获取摇钱大楼那一级别的 池灰建筑
				int thRemainOwner = data.DTownhallLevels.getNumByLvlAndName(thLvl, t.Name);
				//当前可以盖的数量 GID
				int haveOwner = StorageStruct.my.trapNum(t.ID);

				// Traps are counted by their ID rather than a GID.
				outBool = thRemainOwner > haveOwner;
			}
		}
		
		return outBool;
	}

	//工人铺的价格信息
	public static int getWorkerHousePrice(int num)
	{
		//默认价格是200
		int price=200;
		//需要找到当前用户的大本营等级
		int nwLvl = StorageStruct.my.getTownHallLvl();
		// The town hall table gives how many worker buildings this level allows.
		int isThLvl = data.DTownhallLevels.getNumByLvlAndName(nwLvl, "Worker_Building");

        // A count outside 1 to that limit minus one keeps the default 200; otherwise the price is
        // the global row 15+num, so owning 2 reads row 17.
        if (num < 1 || num >= isThLvl)
		{
			return price;
		}
		//工人铺价格从 global 15 之后开始
        Database.Global gEnt = getGlobalById(15 + num);
        if (gEnt != null)
        {
            price = gEnt.NumberValue;
        }
		return price;
	}

	//获取到多余时间最低的军队（工人数持平的情况） 1找到最小的目标burning_cooldown
	///<summary>
	///remainTime 代表最低时间的对象
	///sfUnit 代表此时正在发生的对象
	///</summary>
	public static Hashtable getWokingMinMap()
	{
		// Returns the busy unit with the shortest remaining cooldown, used to price finishing a
		// job to free a builder.
		Hashtable myht = new Hashtable();
		//存储拖延的时间信息
		long remainTime = 0;
		SFUnit sfUnit = null;
		int sfUnitNum = GLVar.buildUnits.Count;
		// The search only runs when every builder is busy; otherwise remainTime stays 0 and sfUnit
		// null.
		if (sfUnitNum == StorageStruct.my.builder())
		{
			foreach (SFUnit sfEnt in GLVar.buildUnits)
			{
				//用于檫拭是否是最小的时长
				long wLong = 0;
				if (sfEnt is SObstacle)
				{
					wLong = ((SObstacle)sfEnt).stObstacle.cooldown;
					// A stored time of 0 means nothing has been picked yet, so the first unit is
					// taken and later ones replace it only when shorter.
					if (remainTime == 0)
					{
						remainTime = wLong;
						sfUnit = sfEnt;
					}
					else
					{
						if (remainTime > wLong)
						{
							remainTime = wLong;
							sfUnit = sfEnt;
						}
					}
				}
				if (sfEnt is SBuilding)
				{
					wLong = ((SBuilding)sfEnt).stBuilding.cooldown;
					if (remainTime == 0)
					{
						remainTime = wLong;
						sfUnit = sfEnt;
					}
					else
					{
						if (remainTime > wLong)
						{
							remainTime = wLong;

							sfUnit = sfEnt;
						}
					}
				}
			}
		}
		// Only obstacles and buildings are considered; other unit kinds in buildUnits are ignored.
		myht.Add("remainTime", remainTime);
		myht.Add("sfUnit", sfUnit);

		return myht;
	}
	
	//获取到取消的比例 这还是具有返回率的
	public static int getRateByCancel(DataType dtype)
	{
		int outRate = 0;
		//默認為 buildings  decoration（装饰品） 
		int gid = 81;
		// Buildings, obstacles and any type not listed use the default row 81.
		switch (dtype)
		{
			//军队
			case DataType.Army:
				gid = 82;
				break;
			//英雄
			case DataType.Hero:
				gid = 84;
				break;
			//药水
			case DataType.Magic:
				gid = 83;
				break;
			//陷阱
			case DataType.Trap:
				gid = 92;
				break;
			//装饰品
			case DataType.Deco:
				gid = 85;
				break;
			default:
				break;
		}
		// The row value is a whole-number percentage; a missing row gives 0.
		outRate = getGlobalNumValById(gid);
		return outRate;
	}
	//获取到取消的比例信息
	public static float getPercentageByCancel(DataType dtype)
	{
		// For example a rate of 50 gives 0.5.
		int rate = getRateByCancel(dtype);
		return rate / 100f;
	}

	//该资源需要兑换钻石的数量信息
	public static float getDiamondsCostByRes(float resVal)
	{
		// Diamond price for an amount of resource, interpolated linearly between global rows 20 to
		// 25 and 100 at the decade bounds 100, 1000 and so on up to 100000000.
		double diaCost = 0;
		int gidLvl1 = 20;
		int gidLvl2 = 21;
		int gidLvl3 = 22;
		int gidLvl4 = 23;
		int gidLvl5 = 24;
		int gidLvl6 = 25;
		int gidLvlMax = 100;
		int fa = 20;
		int fb = 20;

		int rangeA = 0;
		int rangeB = 0;
		double g_curVal = resVal;
		bool isDef = true;
		// Zero or negative amounts cost nothing.
		if (g_curVal > 0)
		{
			// Amounts up to 100 take row 20 as a flat price without interpolation.
			if (g_curVal <= 100)
			{
				fa = gidLvl1;
				isDef = false;
			}
			else if (g_curVal <= 1000)
			{
				// rangeB is the lower bound of the band and rangeA its width, for example 100 and
				// 900 for amounts up to 1000.
				fa = gidLvl2; fb = gidLvl1; rangeB = 100;
				rangeA = 1000 - rangeB;
			}
			else if (g_curVal <= 10000)
			{
				fa = gidLvl3; fb = gidLvl2; rangeB = 1000;
				rangeA = 10000 - rangeB;
			}
			else if (g_curVal <= 100000)
			{
				fa = gidLvl4; fb = gidLvl3; rangeB = 10000;
				rangeA = 100000 - rangeB;
			}
			else if (g_curVal <= 1000000)
			{
				fa = gidLvl5; fb = gidLvl4; rangeB = 100000;
				rangeA = 1000000 - rangeB;
			}
			else if (g_curVal <= 10000000)
			{
				fa = gidLvl6; fb = gidLvl5; rangeB = 1000000;
				rangeA = 10000000 - rangeB;
			}
			else if (g_curVal <= 100000000)
			{
				fa = gidLvlMax; fb = gidLvl6; rangeB = 10000000;
				rangeA = 100000000 - rangeB;
			}
			else
			{
				// Above the top band the price is the flat value of row 100.
				fa = gidLvlMax; isDef = false;
			}
			Database.Global glEnt = getGlobalById(fa);
			if (glEnt != null)
			{
				diaCost = glEnt.NumberValue;

				//匹配调整相应的函数是否使用 直线方程
				if (isDef)
				{
					int funbVal = getGlobalNumValById(fb);

					// If row 20 held 1 and row 21 held 5, 550 resources would cost
					// (5-1)/900*(550-100)+1 = 3.
					diaCost = (glEnt.NumberValue - funbVal) / (double)rangeA * (resVal - rangeB) + funbVal;
				}
			}


		}
		// Rounded up, so any fraction costs a whole diamond.
		diaCost = Math.Ceiling(diaCost);


		return (int)diaCost;
	}
	//该时间需要兑换的钻石价格
	public static float getDiamondsCostByTime(long MilliSecondT)
	{
		// Same interpolation as getDiamondsCostByRes, but over time bands with rows 1 to 4, 98 and
		// 99.
		double diaCost = 0;
		int gidMinute = 1;
		int gidHour = 2;
		int gidDay = 3;
		int gidWeek = 4;
		int gidTwoWeeks = 98;
		int gidMonth = 99;

		int rangeA = 1;
		int rangeB = 1;
		bool isDef = true;

		long nwVal = 0;
		long rangeVal = 0;
		// Up to one minute the price is the flat value of row 1.
		if (MilliSecondT <= Global.MINUTE)
		{
			rangeA = gidMinute;
			isDef = false;
		}
		else if (MilliSecondT <= Global.HOUR)
		{
			rangeA = gidHour; rangeB = gidMinute;
			rangeVal = Global.MINUTE;
			nwVal = Global.HOUR - rangeVal;
		}
		else if (MilliSecondT <= Global.DAY)
		{
			rangeA = gidDay; rangeB = gidHour;
			rangeVal = Global.HOUR;
			nwVal = Global.DAY - rangeVal;
		}
		else if (MilliSecondT <= Global.WEEK)
		{
			rangeA = gidWeek; rangeB = gidDay;
			rangeVal = Global.DAY;
			nwVal = Global.WEEK - rangeVal;
		}
		else if (MilliSecondT <= Global.TWOWEEKS)
		{
			// From one to two weeks the band width is Global.WEEK.
			rangeA = gidTwoWeeks; rangeB = gidWeek;
			rangeVal = Global.WEEK;
			nwVal = Global.WEEK;
		}
		else if (MilliSecondT <= 2419200000L)
		{
			// The last interpolated band runs from Global.TWOWEEKS to the fixed limit above;
			// beyond it row 99's flat value is used.
			rangeA = gidMonth; rangeB = gidTwoWeeks;
			rangeVal = Global.TWOWEEKS;
			nwVal = Global.TWOWEEKS;
		}
		else
		{
			rangeA = gidMonth; isDef = false;
		}
		Database.Global glEnt = getGlobalById(rangeA);
		if (glEnt != null)
		{
			diaCost = glEnt.NumberValue;
			if (isDef)
			{
				int rngBval = getGlobalNumValById(rangeB);
				// With a zero band width the price falls back to the upper row's flat value.
				if (nwVal > 0)
				{
					diaCost = (glEnt.NumberValue - rngBval) / (double)nwVal * (MilliSecondT - rangeVal) + rngBval;
				}

			}
		}
		// Rounded up, like the resource price.
		diaCost = Math.Ceiling(diaCost);
		return (int)diaCost;
	}
	//可以预订订单的数量
	public static int getCanReservationOrderNum()
	{
		// Reads global row 129.
		return getGlobalNumValById(129);
	}
	public static int getGlobalNumValById(int gid)
	{
		// A missing global row reads as 0, so callers using this helper never see null.
		int outNum = 0;
		Database.Global glEnt = getGlobalById(gid);
		if (glEnt != null)
		{
			outNum = glEnt.NumberValue;
		}
		return outNum;
	}
	/// <summary>
	/// global 数据类型
	/// </summary>
	public static Database.Global getGlobalById(int gid)
	{
		// May return null for an unknown ID; getGlobalNumValById wraps this with a 0 default.
		return data.DGlobals.getById(gid);
	}
    //该上级兑换钻石的数量信息
    public static int getDiamondsCostByExp(float resVal)
    {
        // Same banded interpolation as getDiamondsCostByRes, over rows 117 to 124 with bounds
        // starting at 10.
        double diaCost = 0;
        int gidLvl1 = 117;
        int gidLvl2 = 118;
        int gidLvl3 = 119;
        int gidLvl4 = 120;
        int gidLvl5 = 121;
        int gidLvl6 = 122;
        int gidLvl7 = 123;
        int gidLvl8 = 124;
        int upperGid = 117;
        int lowerGid = 117;

        int rangeA = 0;
        int rangeB = 0;
        double g_curVal = resVal;
        bool isDef = true;
        if (g_curVal > 0)
        {
            // Up to 10 the flat price comes from row 118, not 117.
            if (g_curVal <= 10)
            {
                upperGid = gidLvl2;
                isDef = false;
            }
            else if (g_curVal <= 100)
            {
                upperGid = gidLvl2; 
                lowerGid = gidLvl1; 
                rangeB = 10;
                rangeA = 100 - rangeB;
            }
            else if (g_curVal <= 1000)
            {
                upperGid = gidLvl3; lowerGid = gidLvl2; rangeB = 100;
                rangeA = 1000 - rangeB;
            }
            else if (g_curVal <= 10000)
            {
                upperGid = gidLvl4; lowerGid = gidLvl3; rangeB = 1000;
                rangeA = 10000 - rangeB;
            }
            else if (g_curVal <= 100000)
            {
                upperGid = gidLvl5; lowerGid = gidLvl4; rangeB = 10000;
                rangeA = 100000 - rangeB;
            }
            else if (g_curVal <= 1000000)
            {
                upperGid = gidLvl6; lowerGid = gidLvl5; rangeB = 100000;
                rangeA = 1000000 - rangeB;
            }
            else if (g_curVal <= 10000000)
            {
                upperGid = gidLvl7; lowerGid = gidLvl6; rangeB = 1000000;
                rangeA = 10000000 - rangeB;
            }
            else if (g_curVal <= 100000000)
            {
                upperGid = gidLvl8; lowerGid = gidLvl7; rangeB = 10000000;
                rangeA = 100000000 - rangeB;
            }
            else
            {
                upperGid = gidLvl8; isDef = false;
            }
            Database.Global glEnt = getGlobalById(upperGid);
            if (glEnt != null)
            {
                diaCost = glEnt.NumberValue;

                //匹配调整相应的函数是否使用 直线方程
                if (isDef)
                {
                    int funbVal = getGlobalNumValById(lowerGid);

                    diaCost = (glEnt.NumberValue - funbVal) / (double)rangeA * (resVal - rangeB) + funbVal;
                }
            }


        }
        diaCost = Math.Ceiling(diaCost);


        return (int)diaCost;
    }
	
	//immeFini Instant Finish Building with Gems即时完成建筑数型
	public static float getFinishNowNeedVal(StBuilding stb)
	{
		// Zero when the building has no cooldown left after the clan god free time is taken off.
		float outFloat = 0;
		
		if (stb != null)
		{
			long mCooldown = stb.cooldown;
            // The daily free build time is taken off before pricing, so the player pays only for
            // what is left.
            mCooldown = clanGodEffectDFBRemain(mCooldown);
			if (mCooldown > 0)
			{
				outFloat = getDiamondsCostByTime(mCooldown);
			}
		}
		return outFloat;
	}

	///<summary>
	///请求立刻完成
	///</summary>
	public static void requestFinishNow(int id, long times, int costD, int surplusD)
	{
		// The remaining time is sent as an int, so values above int range wrap in the cast.
		Net.Client().finishNow(id, (int)times, costD, surplusD);
	}
	//请求立刻完成清除一个障碍物 
	public static void requestFinshRemoveNow(int id, int costD, int surplusD)
	{
		Net.Client().removeObstacleFinishNow(id, costD, surplusD);
	}
	//获取可以加速的时间(毫秒)
	public static long getSpeedUpTimeL(SpeedUpType sut)
	{
		// Returns the boost duration in milliseconds; the global rows hold minutes.
		long outTime = 0;
		//提升速度的名称ID
		int curUpId = 0;
		switch (sut)
		{
			case SpeedUpType.Army:
				curUpId = 73;
				break;
			case SpeedUpType.Magic:
				curUpId = 74;
				break;
			case SpeedUpType.Resource:
				curUpId = 72;
				break;
			default:
				break;
		}

        // For example a row value of 30 gives 1800000 ms; None reads row 0.
        outTime = getGlobalNumValById(curUpId) * 60000L;
		return outTime;
	}
	//获取到对应的加速的加速数据
	public static int getSpeedUpMultiple(SpeedUpType sut)
	{
		int outVal = 1;
		//提升速度的名称ID
		int curUpId = 0;
		switch (sut)
		{
			case SpeedUpType.Army:
				curUpId = 70;
				break;
			case SpeedUpType.Magic:
				curUpId = 71;
				break;
			case SpeedUpType.Resource:
				curUpId = 69;
				break;
			default:
				break;
		}

		outVal = getGlobalNumValById(curUpId);

		// The multiplier is at least 1, so a missing row does not stop production.
		return outVal < 1 ? 1 : outVal;
	}


	//判断是否可以攻击
    public static void JudgeCanAttack(CallbackWithParam exceFunWhenCan, object o = null)
	{
        // The callback runs when the player has any troops or any hero healthy enough to fight.
        int charNum = StorageStruct.my.characters.Count;
		int heroNum = UIDataUtil.getHeroCanFightList().Count;
		
		// Otherwise heroes that exist but are too hurt get the minimum health message, and no
		// heroes at all gets the no-troops message.
		if (charNum > 0 || (heroNum > 0))
		{
			if (exceFunWhenCan != null)
			{
				exceFunWhenCan(o);
			}
		}
		else
		{
			// The required health rate is inserted into the hero text.
			ArrayList lstHero = StorageStruct.my.heroList();
			if (lstHero.Count > 0)
			{
				int isCanFightRate = UIDataUtil.getHeroCanFightRate();
				string strVal = UIDataUtil.getRepleaseStr("TID_yingxiongshengmingdi", isCanFightRate);
				UIDataUtil.noticeInfo(strVal, Color.red);
			}
			else
			{
				UIDataUtil.noticeInfo("TID_NO_TROOPS", Color.red);
			}
			
			// Both refusal cases also play the NoRoomForTroop sound.
			UIDataUtil.playAudio("NoRoomForTroop");
		}

	}
	//获取随机数
	public static ArrayList getRandomPosList()
	{
		// Four fixed rectangles around the map edges, as min and max x and y, where caravan troops
		// can appear.
		ArrayList posList = new ArrayList();
		Hashtable htb = new Hashtable();
		htb.Add("min_x", -1240);
		htb.Add("max_x", -1085);
		htb.Add("min_y", 70);
		htb.Add("max_y", 190);
		posList.Add(htb);

		Hashtable htb_2 = new Hashtable();
		htb_2.Add("min_x", -270);
		htb_2.Add("max_x", 270);
		htb_2.Add("min_y", 815);
		htb_2.Add("max_y", 890);
		posList.Add(htb_2);

		Hashtable htb_3 = new Hashtable();
		htb_3.Add("min_x", 1190);
		htb_3.Add("max_x", 1290);
		htb_3.Add("min_y", -200);
		htb_3.Add("max_y", 120);
		posList.Add(htb_3);

		Hashtable htb_4 = new Hashtable();
		htb_4.Add("min_x", -290);
		htb_4.Add("max_x", 290);
		htb_4.Add("min_y", -950);
		htb_4.Add("max_y", -940);
		posList.Add(htb_4);
		return posList;
	}

	//如果有个热带的丢失军队的话，就会随机进行添加丢失军队的信息
	public static void initFightArmysForCaravan(bool isPause)
	{
		// Nothing happens without lost troops or a target village.
		if (StorageStruct.lostArmyList == null || StorageStruct.lostArmyList.Count <= 0 || StorageStruct.targert == null)
		{
			return;
		}
		if(isPause)
		{
			SCfg.self.battle.pause();
		}
		// The battle is started against the target and stopAttacking is set before deploying.
		SCfg.self.battle.begain(0, StorageStruct.targert);
		FData.stopAttacking = true;
		try
		{
			ArrayList posList = getRandomPosList();
			int compval = posList.Count;

			// The random value is folded by modulo onto one of the four rectangles.
			int porsVal = NumEx.NextInt(0, 19);
			porsVal = porsVal % compval;

			Hashtable htb_posInfo = (Hashtable)posList[porsVal];

			int min_x = (int)htb_posInfo["min_x"];
			int max_x = (int)htb_posInfo["max_x"];
			int min_y = (int)htb_posInfo["min_y"];
			int max_y = (int)htb_posInfo["max_y"];


			int lostArmyListCount = StorageStruct.lostArmyList.Count;
			for (int i = 0; i < lostArmyListCount; i++)
			{
				Hashtable htb_lostArmyEnt = (Hashtable)StorageStruct.lostArmyList[i];
				string _gid = htb_lostArmyEnt["gid"].ToString();
				string _lvl = htb_lostArmyEnt["lvl"].ToString();
				string _count = htb_lostArmyEnt["count"].ToString();

				int gid = int.Parse(_gid);
				int lvl = int.Parse(_lvl);
				int count = int.Parse(_count);
				Database.Character chr = data.DCharacters.getByGidAndLvl(gid, lvl);
				if (chr != null)
				{
					for (int j = 0; j < count; j++)
					{
						// Each unit gets its own random point inside the chosen rectangle, and the
						// position is set again after deployment.
						int pitx = NumEx.NextInt(min_x, max_x);
						int pity = NumEx.NextInt(min_y, max_y);
						Vector3 lv3 = new Vector3(pitx, pity, 0);
						GameObject charObj = SCfg.self.battle.deployCharacter(chr.Name, lvl, lv3, SCfg.self.battle.offense, null, -1, false).gameObject;
						charObj.transform.localPosition = lv3;
					}
				}
			}
		}
		catch (Exception e)
		{
			// A bad entry is logged and ends the loop, but the battle is still resumed below.
			Debug.LogException(e);
		}
		// Called even after an exception so the battle does not stay paused.
		SCfg.self.battle.regain();
	}

	//初始化所有的战斗对象的信息
	//=======================================================
	public static void initAttackObj()
	{
		// Builds a fresh attack snapshot from the player's balances and storage caps; earlier
		// attack state is discarded.
		StorageStruct.attLoot = new StAttack();
		StorageStruct.attLoot.diam = StorageStruct.my.diamond;
		StorageStruct.attLoot.elixir = StorageStruct.my.elixir;
		StorageStruct.attLoot.gold = StorageStruct.my.gold;
        StorageStruct.attLoot.medal = StorageStruct.my.medal;
		StorageStruct.attLoot.maxElixir = StorageStruct.my.getMaxElixir();
		StorageStruct.attLoot.maxGold = StorageStruct.my.getMaxGold();

		//角色列表数据
		foreach (StCharacter charEnt in StorageStruct.my.characters)
		{
			if (charEnt.num > 0)
			{
				StAttackArmy staaEnt = new StAttackArmy();
				staaEnt.dataType = UIDataUtil.DataType.Army;
				staaEnt.gid = charEnt.characterId;
				staaEnt.lvl = charEnt.getLvl();
				staaEnt.num = charEnt.num;
                staaEnt.dc = charEnt.character();
                staaEnt.lazyTimeMs = 0;
				StorageStruct.attLoot.ownArmys.Add(staaEnt);
				// allArmyNum counts only the player's own troops here; spells and clan troops are
				// not added.
				StorageStruct.attLoot.allArmyNum += charEnt.num;
			}
		}
		//查看药水列表
		foreach (StSpell spell in StorageStruct.my.spells)
		{
			if (spell.num > 0)
			{
				StAttackArmy staaEnt = new StAttackArmy();
				staaEnt.dataType = UIDataUtil.DataType.Magic;
				staaEnt.gid = spell.spellGid;
				staaEnt.lvl = spell.getLvl();
				staaEnt.num = spell.num;
                staaEnt.ds = spell.spell();
                staaEnt.lazyTimeMs = 0;
				// Spells go into the same ownArmys list as troops, marked with the Magic type.
				StorageStruct.attLoot.ownArmys.Add(staaEnt);
			}
		}
		//查看氏族部队
        StorageStruct.attLoot.isHasClan = StorageStruct.my.alliance != null && StorageStruct.my.alliance.id > 0&&StorageStruct.my.allianceCharacters!=null&&StorageStruct.my.allianceCharacters.Count>0;

		// With clan troops, the clan counts as one extra kind, and its troops go into a separate
		// list.
		if (StorageStruct.attLoot.isHasClan)
		{
			StorageStruct.attLoot.clanIcon = StorageStruct.my.alliance.icon;
			//军队种类个数
			StorageStruct.attLoot.allArmySpellKind++;
			//角色列表数据
			foreach (StCharacter charEnt in StorageStruct.my.allianceCharacters)
			{
				if (charEnt.num > 0)
				{
					StAttackArmy staaEnt = new StAttackArmy();
					staaEnt.dataType = UIDataUtil.DataType.Army;
					staaEnt.gid = charEnt.characterId;
					staaEnt.lvl = charEnt.getLvl();
					staaEnt.num = charEnt.num;
                    staaEnt.dc = charEnt.character();
                    staaEnt.lazyTimeMs = 0;
					// Clan troops with a count of zero are skipped.
					StorageStruct.attLoot.clanArmys.Add(staaEnt);
				}
				
			}
		}
		ArrayList lstHeroList = StorageStruct.my.heroList();
		
		// Every hero gets an entry, but allArmyNum only gains the heroes healthy enough to fight.
		bool isHeroList = lstHeroList != null && lstHeroList.Count > 0;
		if (isHeroList)
		{
			//每个英雄称之为一个军队
			initAttackHeroData(lstHeroList);
			
			int heroNum = StorageStruct.attLoot.heroList.Count;
			// Each hero adds one kind.
			StorageStruct.attLoot.allArmySpellKind += heroNum;

			//对于可以进行攻击的 英雄的数量 这里有区分
			StorageStruct.attLoot.allArmyNum += UIDataUtil.getHeroCanFightList().Count;
		}
		
	}
	//初始化英雄对象的数据信息
	public static void initAttackHeroData(System.Collections.ArrayList herolist)
	{
		// Requires initAttackObj to have created attLoot first; otherwise nothing is added.
		if (StorageStruct.attLoot == null || herolist == null)
		{
			return;
		}
		foreach (StHero hero in herolist)
		{
			StAttackArmy staaEnt = new StAttackArmy();
			staaEnt.dataType = UIDataUtil.DataType.Hero;
			staaEnt.gid = hero.gid;
			staaEnt.lvl = hero.lvl;
			staaEnt.num = 1;
            staaEnt.lazyTimeMs = 0;
			staaEnt.sthero = hero;
            StorageStruct.attLoot.heroList.Add(staaEnt);
		}
	}
	//判断英雄是否可以进行攻击了
	public static bool isHeroCanFight(StHero sth)
	{
		// A hero can fight when its health percentage reaches the rate from global row 115, 10 by
		// default.
		bool outBool = false;
		if (sth != null)
		{
			//获取设定的后台数据节点
			
			int repateVal = UIDataUtil.getHeroCanFightRate();
			int curRepVal = UIDataUtil.getHeroCurHitpointsRate(sth);
			outBool = curRepVal >= repateVal;

		}
		return outBool;
	}
	//英雄技能额外添加的量
	public static int getHDValForHeroHPSkill(bool isHP = false)
	{
		// Returns the activity multiplier for hero healing (isHP) or skill, at least 1; any error
		// also leaves 1.
		int worldTrouse = 1;
		try
		{
			StActivity currAt = StorageStruct.my.getActivityBy(28);
			if (currAt != null)
			{
				// Only activity 28 whose definition type is 25 supplies a value, read from its
				// blood or skill key.
				if (currAt.getHD().Type == 25)
				{
					Hashtable currht = currAt.getLocalMapByHDCont();
					if (currht != null)
					{
						string hzval = string.Empty;
						if (isHP)
						{
							bool isload = currht.ContainsKey("blood");
							if (isload)
							{
								hzval = currht["blood"].ToString();
							}
						}
						else
						{
							bool isload = currht.ContainsKey("skill");
							if (isload)
							{
								hzval = currht["skill"].ToString();
							}
						}

						//通过对象获取信息
						if (!string.Empty.Equals(hzval))
						{
							// An empty value keeps 1, and zero or negative parsed values are
							// raised to 1.
							worldTrouse = int.Parse(hzval);
						}
						if (worldTrouse <= 0)
						{
							worldTrouse = 1;
						}
					}
				}

			}
		}
		catch (System.Exception e)
		{
		}

		return worldTrouse;
	}
	//刷新英雄的信息
	public static void refreshHeroCurHP(StHero sth, long nwTimes = -1L)
	{
	
		// Only heroes with healing time left are updated.
		if (sth != null)
		{
			if (sth.supHHTime > 0)
			{
				//满值 影响血量补充速度
				int hfullBlood = getHeroFullHitpoints(sth);
				// Regeneration minutes are divided by the activity multiplier, so a multiplier of
				// 2 halves the healing time.
				double healNeed = sth.hero.RegenerationTimeMinutes;
				//活动加成会加快回复速度
				healNeed /= getHDValForHeroHPSkill(true);
				// Health gained per unit of elapsed time: full 1000 over 10 minutes gives 100.
				double perSpeed = hfullBlood / healNeed;
				//核算差时
				long diffTimes = sth.diffTime();
				//剩余回复时间
				long diffVal = sth.supHHTime - sth.diffTime();
				//补充的英雄的血量
				int supplementHV = 0;
				// When the healing time has run out the hero is set to full health and the
				// remaining time to 0.
				if (diffVal > 0)
				{
					supplementHV = sth.life + (int)Math.Ceiling(perSpeed * diffTimes);
				}
				else
				{
					//满血种类
					diffVal = 0;
					supplementHV = hfullBlood;
				}
				sth.life = supplementHV;
				sth.supHHTime = diffVal;
				// A finished heal stores 0 as the begin time.
				if (diffVal == 0)
				{
					nwTimes = 0;
				}
				//还需要同时修改目前的开始时间
				if (nwTimes == -1)
				{
					// Otherwise the begin time becomes now in minutes unless the caller passed a
					// time.
					nwTimes = DateEx.newDateLong() / Global.MINUTE;
				}
				sth.begTime = nwTimes;
			}
		}
	}
	//获取到英雄当前的血量 与 总血量的对比  例如 50%
	public static int getHeroCurHitpointsRate(StHero sth)
	{
		// Null gives 1.
		int rate = 1;
		if (sth != null)
		{
			//满值 影响血量补充速度
			int hfullBlood = getHeroFullHitpoints(sth);
			// Integer percent, truncated: life 350 of 700 full gives 50.
			rate=sth.life * 100/hfullBlood;
		}
		return rate;
	}
	//通过英雄的技能进行获取到英雄的满血量
	public static int getHeroFullHitpoints(StHero sth)
	{
		// Full health is base hit points plus skill bonuses.
		int hfullBlood = 1;
		int aft = 0;
		double afts = 0;
		if (sth != null)
		{
			hfullBlood = sth.hero.Hitpoints;
			//满值 影响血量补充速度
			hfullBlood += getHeroSkillAddBlood(sth);
		}
		return hfullBlood;
	}
	/// <summary>
	/// 获取英雄技能加成的血量
	/// </summary>
	/// <param name="sth"></param>
	/// <returns></returns>
	public static int getHeroSkillAddBlood(StHero sth)
	{
		// Each skill adds its HPAddition percent of base hit points, rounded up separately.
		int result = 0;
		int aft = 0;
		double afts = 0;
		int hpnorm = 1;
		if (sth != null)
		{
			hpnorm = sth.hero.Hitpoints;
			if (sth.skill1 != null)
			{
				aft = sth.skill1.heroSkill.HPAddition;
				if (aft > 0)
				{
					// Base 700 with skills of 10% and 15% gives 70 + 105 = 175.
					afts = aft * hpnorm / 100.0;
					result += (int)Math.Ceiling(afts);
				}
			}
			if (sth.skill2 != null)
			{
				aft = sth.skill2.heroSkill.HPAddition;
				if (aft > 0)
				{
					afts = aft * hpnorm / 100.0;
					result += (int)Math.Ceiling(afts);
				}
			}
		}
		return result;
	}
	/// <summary>
	/// 获取英雄技能添加的攻击值
	/// </summary>
	/// <param name="sth"></param>
	/// <returns></returns>
	public static int getHeroSkillAddAttack(StHero sth)
	{
		// Same as getHeroSkillAddBlood but with DamageAddition over base damage.
		int result = 0;
		int aft = 0;
		double afts = 0;
		int hpnorm = 1;
		if (sth != null)
		{
			hpnorm = sth.hero.Damage;
			if (sth.skill1 != null)
			{
				aft = sth.skill1.heroSkill.DamageAddition;
				if (aft > 0)
				{
					afts = aft * hpnorm / 100.0;
					result += (int)Math.Ceiling(afts);
				}
			}
			if (sth.skill2 != null)
			{
				aft = sth.skill2.heroSkill.DamageAddition;
				if (aft > 0)
				{
					afts = aft * hpnorm / 100.0;
					result += (int)Math.Ceiling(afts);
				}
			}
		}
		return result;
	}
	//英雄被允许进行战斗 英雄可以随便打仗的一个生命值比例  默认是10%
	public static int getHeroCanFightRate()
	{
		// Missing row 115 gives the default 10.
		Database.Global GlobalEnt = getGlobalById(115);
		int rate = 10;
		if (GlobalEnt != null)
		{
			rate = GlobalEnt.NumberValue;
		}
		return rate;
	}
	//获取到符合条件的英雄
	public static ArrayList getHeroCanFightList()
	{
		// Delegates to the player record; the list decides which heroes can fight.
		ArrayList heroList = StorageStruct.my.getHeroCanFightList();
		return heroList;
	}

	//放下一个军队 --- 向服务器进行发出请求
    public static void sendRequstWhenPutDownOneArmyToAttack(StAttackArmy onePutDownArmy)
	{
        // Skipped when the player's newbie value is above 100.
        if (onePutDownArmy == null || StorageStruct.my.newbie > 100)
            return;
		//普通部队
        if (onePutDownArmy.dataType == DataType.Army||onePutDownArmy.dataType==DataType.Hero)
		{
            // Troops and heroes go through FData.addDropCharacter; spells are sent as a fire-spell
            // event with position and delay.
            FData.addDropCharacter(onePutDownArmy);
		}
        else if (onePutDownArmy.dataType == DataType.Magic)
        {
            FData.sendFireSpell(StorageStruct.my.lastAttackReportId, onePutDownArmy.gid, onePutDownArmy.lazyTimeMs, onePutDownArmy.x, onePutDownArmy.y);
        }
	}
	//补充放下军队的数据
    public static void addLostArmyForAttack(StAttackArmy staa, int lazeTimeMs)
	{
        // Stores the drop delay before the drop is reported.
        staa.lazyTimeMs = lazeTimeMs;
		sendRequstWhenPutDownOneArmyToAttack(staa);
		StAttackArmy maxStaa = null;
		// Drops are grouped by GID and data type, so the first drop of a kind adds an entry and
		// later drops increase its count.
		foreach (StAttackArmy ent in StorageStruct.attLoot.lostKindArmys)
		{
			if (ent.gid == staa.gid && ent.dataType == staa.dataType)
			{
				maxStaa = ent;
				break;
			}
		}
		if (maxStaa == null)
		{
            // A new entry copies the drop's data and starts at 1.
            maxStaa = new StAttackArmy();
            maxStaa.dataType = staa.dataType;
            maxStaa.lvl = staa.lvl;
            maxStaa.num = 1;
            maxStaa.gid = staa.gid;
            maxStaa.uid = staa.uid;
            maxStaa.dc = staa.dc;
            maxStaa.ds = staa.ds;
            maxStaa.sthero = staa.sthero;
            StorageStruct.attLoot.lostKindArmys.Add(maxStaa);
		}
		else
		{
			maxStaa.num++;
		}
	}
	//有一个敌军死亡了
	public static void oneAttackArmyDead(int gid, float deadX, float deadY)
	{
		//初始化状态是0 
		if (gid == 0)
		{
			return;
		}
        // A zero GID is ignored; otherwise the death position is recorded as whole numbers.
        FData.addDead((int)deadX,(int)deadY);
	}
	//发起匹配的花费
	public static int getMatchCost()
	{
		//获取到大本营的等级
		int thLvl = StorageStruct.my.getTownHallLvl();
		// The town hall table holds the match cost for each level.
		int isThLvl = data.DTownhallLevels.getNumByLvlAndName(thLvl, "AttackCost");
		return isThLvl;
	}
	//是否是可以点击的特训对象
	public static bool isCanSpecialMatch()
	{
		bool outBool = false;
		// Special matches unlock when the town hall level reaches the value in global row 113.
		Database.Global glEnt = getGlobalById(113);
		
		if (glEnt != null)
		{
			outBool = StorageStruct.my.getTownHallLvl() >= glEnt.NumberValue;
			
		}
		return outBool;
	}
	//特训匹配的花费
	public static int getSpecialMatchCost()
	{
		// Reads global row 112.
		return getGlobalNumValById(112);
	}

	//搜索的UI需要显示的方法 
	//搜索一个地方 isF false 是搜寻 true 直接搜索
	/// <summary>
	/// searchName 附加用户名称 Search for Village该字段就是附加信息
	/// oneId 这里表示的是一个和 searchName 一样的情况 默认是从数据上查询到的信息
	/// </summary>
	public static void goToFightView(bool isF, string searchName = "", int oneId = 0,bool isFightPVE=false, CallbackNoneParam backFun = null)
	{
		// A direct search (isF false) unlocks the network client first.
		if (!isF)
		{
			Net.Client().unlock();
		}
		UIPCloud.self.searchName = searchName;
		UIPCloud.self.isFirst = isF;
		UIPCloud.self.oneId = oneId;
		UIPCloud.self.closedCloundFun = backFun;
		UIPCloud.self.isFightPVE=isFightPVE;
		// The mode is set before initView, so the cloud transition loads the fight scene.
		GLVar.currMode = GLVar.Mode.fight;
		UIPCloud.self.initView();
	}
	//需要回到自己的游戏窗口 （这一种情况： 直接回到当前内存中所保存的玩家信息）
	public static void goToSelfView(CallbackNoneParam backFun=null, bool isSendRequst = true)
	{
		// isSendRequst is passed as isFirst, which controls whether the cloud view requests fresh
		// data.
		UIPCloud.self.isFirst = isSendRequst;
		
		GLVar.currMode = GLVar.Mode.normal;
		UIPCloud.self.closedCloundFun=backFun;
		UIPCloud.self.initView();
	}
	//访问其他玩家的城市 
	public static void goToVisitTargetView(int oneId, CallbackNoneParam backFun = null)
	{
		// Non-positive IDs are ignored; the cloud view then loads that player's village in visit
		// mode.
		if (oneId <= 0)
		{
			return;
		}

		UIPCloud.self.oneId = oneId;
		GLVar.currMode = GLVar.Mode.visit;
		UIPCloud.self.closedCloundFun = backFun;
		UIPCloud.self.initView();
	}
	//回放
	public static void goToReplayAttackView(int oneId, CallbackNoneParam backFun = null)
	{
		if (oneId <= 0)
		{
			return;
		}

		// Sets the replay ID and the playBack mode for the cloud transition.
		UIPCloud.self.oneId = oneId;
		GLVar.currMode = GLVar.Mode.playBack;
		UIPCloud.self.closedCloundFun = backFun;
		UIPCloud.self.initView();
	}

	//获取到 攻击倒数开始 实际等待时间（毫秒） 显示的部署部队时间
	public static long getBefAttackTime()
	{
		long outVal = 0;
		// Global row 38 holds seconds; the result is milliseconds.
		outVal = getGlobalNumValById(38) * 1000L;
		
		return outVal;
	}
	//开放部署部队界面的倒数计时  开始计算的时间
	public static long getBeginAttackTime()
	{
		long outVal = 0;
		// Global row 37, seconds converted to milliseconds.
		outVal = getGlobalNumValById(37) * 1000L;

		return outVal;
	}

	//添加一个新的对象
	public static void addNewSFUnit(SFUnit sf)
	{
		// Starts placing a new building, decoration or trap: checks builders and cost, then sends
		// the request or opens the right purchase alert.
		if (sf == null)
		{
			return;
		}
		
		// The entity derives curDT and the table rows from sfObject.
		UISubstanceDataEntity uySubEnt = new UISubstanceDataEntity();
		uySubEnt.sfObject = sf;
		//获取当前的要显示的信息
		switch (uySubEnt.curDT)
		{
			case DataType.Building:
				uySubEnt.needMap = getNeedMap(uySubEnt.bEntity.BuildResource, uySubEnt.bEntity.BuildCost);
				
				break;
			case DataType.Deco:
				uySubEnt.needMap = getNeedMap(uySubEnt.dEntity.BuildResource, uySubEnt.dEntity.BuildCost);
				break;
			case DataType.Trap:
				uySubEnt.needMap = getNeedMap(uySubEnt.tEntity.BuildResource, uySubEnt.tEntity.BuildCost);
				break;
		}

		// Building ID 16 is exempt from the builder check below.
		if (uySubEnt.curDT == DataType.Building && uySubEnt.stbEnt.buildingId != 16)
		{
			//序列
            if (!isEnoughOrderNotReservartion() && isEnoughOrder() && uySubEnt.stbEnt.buildingId == 11)
            {
                // Building 11 is refused with a message when only a reserved slot is free.
                noticeInfo("TID_chengqiangyuyue", Color.red);
                return;
            }
            // With no free slot, the player is offered to pay diamonds to finish the shortest job
            // instead.
            if (!isEnoughOrder())
            {
                costDiaBuyBuilderView(uySubEnt);
			    return;
            }
		}
		// Assumes needMap was set in the switch above.
		bool isEnough = (bool)uySubEnt.needMap["isEnough"];
		//先进行数据的提取 之后的数据验证后进行数据的修改
		if (isEnough)
		{
			sendRequestForAddNewSFUnit(uySubEnt);
		}
		else
		{
			//如果花费的资源是钻石的话需要验证有没钻石的方法 
			int needType=(int)uySubEnt.needMap["needType"];
			// A shortfall in a resource offers diamonds for it; a diamond shortfall offers to buy
			// diamonds.
			if(needType!=2)
			{
				UIDataUtil.costDiaBuyResView(uySubEnt);
			}
			else
			{
				UIDataUtil.costMoneyBuyDiaAlertView(uySubEnt);
			}
		}
	}
	//通过发送请求添加一个新的对象 两种方式支付 1 是 通过资源直接支付 2 是 通过钻石方式间接支付
	/// <summary>
	/// 添加一个新的对象 两种方式支付 isCostDia false 是 通过资源直接支付 true 是 通过钻石方式间接支付
	/// </summary>
	public static void sendRequestForAddNewSFUnit(UISubstanceDataEntity us, bool isCostDia = false)
	{
		// Chooses the send method by entity type; other types do nothing.
		if (us == null)
		{
			return;
		}

		switch (us.curDT)
		{
			case DataType.Building:
				sendRequestForAddNewBuild(us, isCostDia);
				break;
			case DataType.Deco:
				sendRequestForAddNewDeco(us, isCostDia);
				break;
			case DataType.Trap:
				sendRequestForAddNewTrap(us, isCostDia);
				break;
		}
	}
	///<summary>
	///创建新建筑物的操作 这包括提交数量的处理等等 对象库等等
	///</summary>
	private static void sendRequestForAddNewBuild(UISubstanceDataEntity us, bool isCostDia = false)
	{

		// Sends the build request, adds the building locally, then charges diamonds and the
		// resource.
		SBuilding sb = (SBuilding)us.sfObject;
		//通过NET层发送数据信息 对于 sbu.stb等信息
		StBuilding stbEnt = sb.stBuilding;
		Database.Building bEnt = us.bEntity;
		int nwNeedVal = 0;
		int cost = bEnt.BuildCost;
		//钻石的方式进行购买要重新计算 资源
		if (isCostDia)
		{
			// When paying with diamonds, the resource part is the player's whole current balance,
			// and the diamonds cover the rest.
			cost = getResAfterReCount(bEnt.BuildResource,0);
		}
		else
		{
			if (us.needMap != null)
			{
				// remain is passed to the server as the balance expected after paying.
				nwNeedVal = (int)us.needMap["remain"];
			}
		}

		// Building 16's price comes from the worker-house price for the current builder count,
		// replacing the table cost.
		if (bEnt.GID == 16)
		{
			cost = getWorkerHousePrice(StorageStruct.my.builder());
            TaklingData.self.OnPurchase("花费宝石购买序列建筑物",1,cost);
		}
        else
        {
            // Other buildings take a builder.
            STown.stUser.setLoadCurBuilder(1, false);
        }
		// Building 15 gets a new local ID before the request is sent.
		if (bEnt.GID == 15)
		{
			stbEnt.id = StorageStruct.my.newMaxId();
		}

		Net.Client().buildBuilding(isCostDia, stbEnt.id, stbEnt.buildingId, bEnt.BuildResource, cost, nwNeedVal, stbEnt.x, stbEnt.y,0);
        //减去预定的订单数量
        if (bEnt.GID != 16 && isEnoughOrder() && !isEnoughOrderNotReservartion())
        {
            // If the job only fits through a reserved slot, one reservation is used up; building
            // 11 is not marked as reserved.
            StorageStruct.my.reducePretreatmentNum();
            //城墙不算
            if (bEnt.GID != 11)
            {
                stbEnt.isReservation = true;
            }
        }
		// The local building is added after the request is sent.
		sb.addBuilding();
		//钻石兑换价格
		if (isCostDia)
		{
			// The diamond price is taken from the entity, then charged.
			int costDia = (int)us.getDiamondsByRes();
			getResAfterReCount("Diamonds", -costDia);
		}
		// Cost equal to the whole balance leaves the resource at zero.
		changeResAndResetAllocation(bEnt.BuildResource, -cost);
		//修改的钻石值
		UIPMyAnchor.self.initVisitSelfView();
		//冗余 重新赋值
		us.sfObject = sb;
	}
	//通过发送请求添加一个装饰
	private static void sendRequestForAddNewDeco(UISubstanceDataEntity us, bool isCostDia = false)
	{
		// Same order as sendRequestForAddNewBuild, without the builder and reservation handling.
		SDeco sd = (SDeco)us.sfObject;
		//通过NET层发送数据信息 对于 sbu.stb等信息
		StDeco stdEnt = sd.stDeco;
		Database.Deco dEnt = us.dEntity;
		int nwNeedVal = 0;
		int cost = dEnt.BuildCost;
		if (isCostDia)
		{
			cost = getResAfterReCount(dEnt.BuildResource,0);
		}
		else
		{
			if (us.needMap != null)
			{
				nwNeedVal = (int)us.needMap["remain"];
			}
		}
		// The resource and diamonds are charged after the local decoration is added.
		Net.Client().buildDeco(isCostDia, stdEnt.id, stdEnt.objid, dEnt.BuildResource, cost, nwNeedVal, stdEnt.x, stdEnt.y, 0);
		//资源信息
		sd.addDeco();
		//钻石兑换价格
		if (isCostDia)
		{
			int costDia = (int)us.getDiamondsByRes();
			getResAfterReCount("Diamonds", -costDia);
		}
		changeResAndResetAllocation(dEnt.BuildResource, -cost);
		//修改的钻石值
		UIPMyAnchor.self.initVisitSelfView();
		//冗余 重新赋值
		us.sfObject = sd;
	}
	//通过发送请求添加一个陷阱
	private static void sendRequestForAddNewTrap(UISubstanceDataEntity us, bool isCostDia = false)
	{
		// Same as the decoration flow; the trap request does not send remain.
		STrap st = (STrap)us.sfObject;
		//通过NET层发送数据信息 对于 sbu.stb等信息
		StTrap stdEnt = st.stTrap;
		Database.Trap dEnt = us.tEntity;
		int nwNeedVal = 0;
		int cost = dEnt.BuildCost;

		if (isCostDia)
		{
			cost = getResAfterReCount(dEnt.BuildResource,0);
		}
		else
		{
			if (us.needMap != null)
			{
				nwNeedVal = (int)us.needMap["remain"];
			}
		}
		// Trap build request without the remain value.
		Net.Client().buildTrap(isCostDia, stdEnt.id, stdEnt.objid, dEnt.BuildResource, cost, stdEnt.x, stdEnt.y, 0);
		//资源信息
		st.addTrap();
		//钻石兑换价格
		if (isCostDia)
		{
			int costDia = (int)us.getDiamondsByRes();
			getResAfterReCount("Diamonds", -costDia);
		}
		changeResAndResetAllocation(dEnt.BuildResource, -cost);
		//修改的钻石值
		UIPMyAnchor.self.initVisitSelfView();
		//冗余 重新赋值
		us.sfObject = st;
	}

	//-------------------基类 begin-------------
	//是否符合当前要求
	public static bool isCanUpgrade(UISubstanceDataEntity us)
	{
		// With no free slot nothing is checked or sent; otherwise the upgrade is sent only when
		// the need map shows enough resource.
		bool outBool = false;
        if (!isEnoughOrder())
        {
            return outBool;
        }
		if (us != null && us.needMap != null)
		{
			outBool = (bool)us.needMap["isEnough"];
			if (outBool)
			{
				sendRequestForUpgradeBuild(us);
			}
		}
		return outBool;
	}
	//发送请求对建筑物进行升级
	public static void sendRequestForUpgradeBuild(UISubstanceDataEntity us, bool isCostDia = false)
	{
		// Only buildings can be upgraded here; other types return.
		if (us == null || us.curDT != DataType.Building)
		{
			return;
		}
		SBuilding sb = (SBuilding)us.sfObject;

		//通过NET层发送数据信息 对于 sbu.stb等信息
		StBuilding stbEnt = sb.stBuilding;
		//nextLvlBuilding
		Database.Building bEnt = stbEnt.nextLvlBuilding();
		// The cost and resource come from the next level's row.
		int nwNeedVal = 0;
		int cost = bEnt.BuildCost;
		if (isCostDia)
		{
			cost = getResAfterReCount(bEnt.BuildResource,0);
		}
		else
		{
			if (us.needMap != null)
			{
				nwNeedVal = (int)us.needMap["remain"];
			}
		}

		// Gold mines and elixir pumps collect their stored output first, and the upgrade date is
		// stamped on their resource factory record.
		if (sb is SGold_Mine || sb is SElixir_Pump)
		{
			//对于资源产量 结算
			sb.chargeResources();
			StResourceFactory srf=StorageStruct.my.getresourceFactorys(sb.stBuilding.id);
			if(srf!=null)
			{
				srf.lastUpgradeDate=DateEx.newDateLong();
			}
		}

		//资源信息
		Net.Client().upgradeBuilding(isCostDia, stbEnt.id, bEnt.BuildResource, cost, nwNeedVal);
		//钻石兑换价格
		if (isCostDia)
		{
			// Diamonds are charged after the request is sent.
			int costDia = (int)us.getDiamondsByRes();
			getResAfterReCount("Diamonds", -costDia);
		}
        //完全没有工作了不应该还能是正常的动作变动
        bool isAccour = true;
        //减去预定的订单数量
        if (isEnoughOrder() && !isEnoughOrderNotReservartion())
        {
            // If only a reserved slot is free, the reservation is used up; a non-wall building is
            // then marked reserved and does not start its timer here.
            StorageStruct.my.reducePretreatmentNum();
            //城墙不算
            if (bEnt.GID != 11)
            {
                stbEnt.isReservation = true;
                isAccour = false;
            }
        }

		//建设时长
        stbEnt.cooldown = Utl.getMillisecond(bEnt.BuildTimeD, bEnt.BuildTimeH, bEnt.BuildTimeM);
		//修改状态冗余数据 burning_cooldown
		sb.updateBuildingState(false);
		//对SYSTEM冗余数据 进行一个订单的增加
		if (isAccour)
		{
			// Non-reserved upgrades take a builder and start their timer, or finish at once when
			// the build time is zero.
			STown.stUser.setLoadCurBuilder(1, false);

			if (stbEnt.cooldown > 0)
			{
				sb.isBuildState = true;
				sb.setSchedule();
			}
			else
			{
				sb.complete(false);
			}
		}
		us.sfObject = sb;
		// The next level's cost is charged last.
		changeResAndResetAllocation(bEnt.BuildResource, -cost);
		//修改的钻石值
		UIPMyAnchor.self.initVisitSelfView();
	}
	//是否可以移除一个物体
	public static bool isCanRemove(UISubstanceDataEntity us)
	{

		// Same gating as isCanUpgrade, sending a removal request.
		bool outBool = false;
        if (!isEnoughOrder())
        {
            return outBool;
        }
		if (us != null && us.needMap != null)
		{
			outBool = (bool)us.needMap["isEnough"];
			if (outBool)
			{
				sendRequestForRemove(us);
			}
		}
		return outBool;
	}
	//发送请求进行数据的清除工作
	public static void sendRequestForRemove(UISubstanceDataEntity us, bool isCostDia = false)
	{
		// Only obstacles can be removed.
		if (us == null || us.curDT != DataType.Obstacle)
		{
			return;
		}

		SObstacle sb = (SObstacle)us.sfObject;
		//通过NET层发送数据信息 对于 sbu.stb等信息
		StObstacle stbEnt = sb.stObstacle;
		Database.Obstacle oEnt = stbEnt.obstacle();
		int nwNeedVal = 0;
		int cost = oEnt.ClearCost;
		if (isCostDia)
		{
			cost = getResAfterReCount(oEnt.ClearResource,0);
		}
		else
		{
			if (us.needMap != null)
			{
				nwNeedVal = (int)us.needMap["remain"];
			}
		}
		//资源信息
		Net.Client().removeObstacle(isCostDia, stbEnt.id, oEnt.ClearResource, cost, nwNeedVal);
		// Clear time in seconds becomes the cooldown in milliseconds; with zero, no timer or
		// builder is used.
		stbEnt.cooldown = oEnt.ClearTimeSeconds * 1000L;
		if (stbEnt.cooldown > 0)
		{
			sb.isBuildState = true;
			sb.setSchedule();
			//对SYSTEM冗余数据 进行一个订单的增加
			STown.stUser.setLoadCurBuilder(1, false);
			//修改状态
			sb.updateObstacleState(false);
		}
		us.sfObject = sb;
		//钻石兑换价格
		if (isCostDia)
		{
			int costDia = (int)us.getDiamondsByRes();
			getResAfterReCount("Diamonds", -costDia);
		}
		changeResAndResetAllocation(oEnt.ClearResource, -cost);
		//修改的钻石值
		UIPMyAnchor.self.initVisitSelfView();
	}

	//对装饰或者陷阱进行出售处理
	public static void sellDecoAndTrap(UISubstanceDataEntity us)
	{
		//默认销毁物无法处理
		if (us == null || (us.curDT != DataType.Deco && us.curDT != DataType.Trap))
		{
			return;
		}
		// The refund uses the cancel rate for the type: decorations row 85, traps row 92.
		double rate = getRateByCancel(us.curDT) / 100.0;

		int addResNum = 0;
		//获取到资源类型

		string resType = string.Empty;
		if (us.curDT == DataType.Deco)
		{
			SDeco sd = (SDeco)us.sfObject;
			resType = us.dEntity.BuildResource;
			// The refund is truncated, for example cost 1000 at 50% gives 500.
			addResNum = (int)(us.dEntity.BuildCost * rate);

			Net.Client().sellDeco(us.stdEnt.id, resType, addResNum,0,0);
			sd.delDeco();
			changeResAndResetAllocation(resType, addResNum);

		}
		else if (us.curDT == DataType.Trap)
		{
			STrap st = (STrap)us.sfObject;
			resType = us.tEntity.BuildResource;
			addResNum = (int)(us.tEntity.BuildCost * rate);

			Net.Client().sellTrap(us.sttEnt.id, resType, addResNum,0);
			st.delDeco();
			changeResAndResetAllocation(resType, addResNum);

		}
		UIPMyAnchor.self.initVisitSelfView();
	}
	//是否可以升级军队
	public static bool isUpgrateUIArmy(UIArmsDataEntity ua)
	{
		// Stops when the lab is busy; otherwise sends the upgrade only when the need map shows
		// enough resource.
		bool outBool = false;
        if (!isEnoughOrderForLab())
        {
            return outBool;
        }
		if (ua.upNeedMap != null)
		{
			outBool = (bool)ua.upNeedMap["isEnough"];
			
		}
		if (outBool)
		{
			sendRequstToUpgrateArmy(ua);
		}
		return outBool;
	}

	//发送请求 对军队及药水 进行升级
	public static bool sendRequstToUpgrateArmy(UIArmsDataEntity ua, bool isCostDia = false)
	{
		// Creates the lab record if missing and stamps the upgrade start time.
		if (StorageStruct.my.laboratoryfactory == null)
		{
			StorageStruct.my.laboratoryfactory = new StLaboratoryfactory();
		}
		StorageStruct.my.laboratoryfactory.upgradeDate = DateEx.newDateLong();
		int cost=0;
		int costw=0;
		int resCost = 0;
		string useResType = string.Empty;
		bool isMiamoms = false;
		switch (ua.curDT)
		{
			case DataType.Army:
			useResType=ua.Army.UpgradeResource;
				cost = ua.Army.UpgradeCost;
				
				if (isCostDia)
				{
					// When paying with diamonds, the current balance is spent and the shortfall
					// (cost minus balance) is priced in diamonds and charged now.
					costw = getResAfterReCount(useResType, 0);
					resCost = (int)getDiamondsCostByRes(cost - costw);
					getResAfterReCount("Diamonds", -resCost);
					cost = costw;
				}
				Net.Client().upgradeCharacter(ua.Army.GID, isCostDia, useResType, cost);
				// The lab then records the busy item: type 2 for a troop, 1 for a spell.
				StorageStruct.my.laboratoryfactory.objectType = 2;
				StorageStruct.my.laboratoryfactory.objectId = ua.Army.GID;
				isMiamoms = true;
				break;
			case DataType.Magic:
				cost = ua.SpellOne.UpgradeCost;
				useResType = ua.SpellOne.UpgradeResource;
				
				if (isCostDia)
				{
					costw=getResAfterReCount(useResType, 0);
					resCost = (int)getDiamondsCostByRes(cost - costw);
					getResAfterReCount("Diamonds", -resCost);
					cost = costw;
				}
				Net.Client().upgradeSpell(ua.SpellOne.GID, isCostDia, useResType, cost);
				StorageStruct.my.laboratoryfactory.objectType = 1;
				StorageStruct.my.laboratoryfactory.objectId = ua.SpellOne.GID;
				isMiamoms = true;
				break;
			default:
				// Other types mark the lab free and charge nothing, since cost stays 0.
				StorageStruct.my.laboratoryfactory.objectType = 0;
				break;
		}


		// The resource charge happens for both payment methods.
		changeResAndResetAllocation(useResType, -cost);
		UIPMyAnchor.self.initVisitSelfView();
		return isMiamoms;
	}

	//--------------------------

	//弹出钻石不够界面
	public static void costMoneyBuyDiaAlertView(UISubstanceDataEntity us = null, CallbackWithParam exceUIFunAfterOk = null, object paramUIO = null)
	{
		// Shows the not-enough-diamonds alert, keeping the entity and callback for when it closes.
		UIPAlert.self.viewType = UIPAlert.AlertViewType.DiaNotEnough;
		UIPAlert.self.uide = us;
		UIPAlert.self.initView(string.Empty,string.Empty, exceUIFunAfterOk, paramUIO,null,null,0);
	}
	//弹出钱购买建造者需要的价格
	public static void costDiaBuyBuilderView(UISubstanceDataEntity us = null)
	{
		//返回的是对象时间最小的节点
		Hashtable htb = getWokingMinMap();
		// Prices finishing the shortest busy job; with no busy job found the alert is not shown.
		long remainTime = (long)htb["remainTime"];
		//没有可以购买工人的时间发生了 
		if (remainTime <= 0)
		{
			return;
		}
		int allCosMe = 0;
		string titles = data.DTexts.getStrByTid("TID_NOT_ENOUGH_WORKERS_HEADER");
		string contset = data.DTexts.getStrByTid("TID_NOT_ENOUGH_WORKERS_TEXT");
		SFUnit curSF = (SFUnit)htb["sfUnit"];
		bool isCostTime = true;
		// For buildings the clan god's daily free time is taken off first; if that covers all, the
		// price is 0.
		if (curSF.isBuilding)
		{
			remainTime = clanGodEffectDFBRemain(remainTime);
			isCostTime = remainTime > 0;
		}
		if (isCostTime)
		{
			allCosMe = (int)getDiamondsCostByTime(remainTime);
		}
		UIPAlert.self.viewType = UIPAlert.AlertViewType.CostDiaBuy;
		UIPAlert.self.uide = us;
		// On confirm, clickCostDiaBtnBuyBuilder finishes the job.
		UIPAlert.self.initView(titles, contset, new CallbackWithParam(clickCostDiaBtnBuyBuilder), UIPAlert.self,null,null, allCosMe);
	}
	//弹出钱购买资源需要的价格
	public static void costDiaBuyResView(UISubstanceDataEntity us)
	{
		// Needs a need map; the shortfall is the absolute value of remain.
		if (us == null || us.needMap == null)
		{
			return;
		}
		string resName = (string)us.needMap["needResource"];
		int needrmg = (int)us.needMap["remain"];
		needrmg = Math.Abs(needrmg);
		int costDia = (int)us.getDiamondsByRes();
		costDiaBuyResView(resName, needrmg, costDia, us);
	}
	/// <summary>
	/// us 和ua 只是可以存在一个，另外一个也可以是null，但是不能全部存在 只是系统识别ua 
	/// </summary>
	public static void costDiaBuyResView(UIArmsDataEntity ua, CallbackWithParam exceUIFunAfterOk = null, object paramUIO = null)
	{

		// Returns when no arms entity is given.
		if (ua == null)
		{
			return;
		}
		// The cell's need map was taken when the view was built; the shortfall is counted now.
		ua.refrehNeedMap();

		Hashtable needmap = null;
		// Training and upgrading have separate need maps.
		if(ua.isMakingNotUp)
		{
			needmap = ua.trainNeedMap;
		}
		else
		{
			needmap = ua.upNeedMap;
		}

		//通过需要购买的对象（ 来获取到购买资源所需的钻石数量 ）
		if (needmap == null)
		{
			return;
		}

		string resName = (string)needmap["needResource"];
		int needrmg = (int)needmap["remain"];
		needrmg = Math.Abs(needrmg);
		// Diamonds are priced from the shortfall alone.
		int costDia = (int)getDiamondsCostByRes(needrmg);
		costDiaBuyResView(resName, needrmg, costDia, null, ua, exceUIFunAfterOk, paramUIO);
	}
	//钻石兑换资源的视图 
	public static void costDiaBuyResView(string resName, int remain, int costDia, UISubstanceDataEntity us = null,
		UIArmsDataEntity ua = null, CallbackWithParam exceUIFunAfterOk = null, object paramUIO = null)
	{
		string titles = string.Empty;
		string contset = string.Empty;
		string resType = string.Empty;
		bool isSUs = false;

		// The alert is treated as being for a placed object when only us is given, or when ua
		// carries the None type in Normal state.
		isSUs = (us != null && ua == null) || (us != null && ua != null && ua.curDT == DataType.None && ua.curDS == DataState.Normal);
		//进行默认扣费的方式
		titles = data.DTexts.getStrByTid("TID_BUY_MISSING_RESOURCES_HEADER");

		resType = getResName(resName);
		titles = getRepleaseStr(titles, resType);
		contset = data.DTexts.getStrByTid("TID_BUY_MISSING_RESOURCES_TEXT");
		// The default text fills the shortfall amount and the resource name.
		contset = getRepleaseStr(contset, remain + string.Empty, resType);
		//对各个扣费进行添加处理
		if (isSUs == false)
		{
			//根据不同的情况 兑换调整信息的数据 UIArmsDataEntity
			switch (ua.curDS)
			{
				//升级兑换
				case DataState.UpHeroLvl:
				// For arms entities the hero states replace the text; other states keep the
				// default.
				contset = data.DTexts.getStrByTid("TID_qiangzhishengji");
				contset = getRepleaseStr(contset, remain);
				break;
				//恢复技能次数
				case DataState.RenewSkillNum:
				titles = data.DTexts.getStrByTid("TID_jinengcishu");
				contset = data.DTexts.getStrByTid("TID_jinengcishuhuifu");
				contset = getRepleaseStr(contset, remain);
				break;
				//恢复生命
				case DataState.AddHeroBlood:
				contset = data.DTexts.getStrByTid("TID_shengminghuifu");
				break;
				default:
				break;
			}
		}

		// Stores both entities and the callback on the alert so clickCostDiaBtnBuyRes can pick the
		// path.
		UIPAlert.self.viewType = UIPAlert.AlertViewType.CostDiaBuy;
		UIPAlert.self.exceUIFun = exceUIFunAfterOk;
		UIPAlert.self.paramUIO = paramUIO;
		UIPAlert.self.uide = us;
		UIPAlert.self.uade = ua;
		UIPAlert.self.initView(titles, contset, new CallbackWithParam(clickCostDiaBtnBuyRes), UIPAlert.self, null, null, costDia);
	}
	//通过钻石购买资源的UI 
	private static void clickCostDiaBtnBuyRes(object o)
	{
		// Confirm handler for the diamonds-for-resource alert.
		UIPAlert uipAlt = (UIPAlert)o;
		int curCostDia = uipAlt.costDia;
		int reaminDia = StorageStruct.my.diamond - curCostDia;
		// Too few diamonds switches to the buy-diamond alert and leaves this alert's action
		// undone.
		if (reaminDia < 0)
		{
			//钻石购买的界面
			UIDataUtil.costMoneyBuyDiaAlertView(uipAlt.uide, uipAlt.exceUIFun, uipAlt.paramUIO);
			return;
		}
		bool isSUs=false;
		// Same test as in costDiaBuyResView to tell a placed object from an arms entity.
		isSUs=(uipAlt.uide!=null&&uipAlt.uade==null)||(uipAlt.uide!=null&&uipAlt.uade!=null&&uipAlt.uade.curDT==DataType.None&&uipAlt.uade.curDS==DataState.Normal);
		if(isSUs)
		{
			// A new building is placed, an existing one upgraded; decorations and traps are
			// placed, obstacles removed, all paying with diamonds.
			switch (uipAlt.uide.curDT)
			{
				//对建筑物来说
				case DataType.Building:
					//检查看需要添加新建还是需要更新建筑物
					if (uipAlt.uide.stbEnt.isNew)
					{
						//兑换添加一个新建筑物 
						sendRequestForAddNewSFUnit(uipAlt.uide, true);
                        // Each diamond purchase is reported to TaklingData with its price.
                        TaklingData.self.OnPurchase("花费宝石购买新建筑", 1, curCostDia);
					}
					else
					{
						sendRequestForUpgradeBuild(uipAlt.uide, true);
                        TaklingData.self.OnPurchase("花费宝石升级建筑", 1, curCostDia);
					}

					break;
				case DataType.Deco:
				case DataType.Trap:
					sendRequestForAddNewSFUnit(uipAlt.uide, true);
                    TaklingData.self.OnPurchase("花费宝石购买装饰或者陷阱", 1, curCostDia);
					break;
				case DataType.Obstacle:
					sendRequestForRemove(uipAlt.uide, true);
                    TaklingData.self.OnPurchase("花费宝石移除障碍物", 1, curCostDia);
					break;

			}
		}
		else
		{
			//对ua 进行操作的方式
			if (uipAlt.uade == null)
			{
				// Without an arms entity only the callback runs.
				if (uipAlt.exceUIFun != null)
				{
					uipAlt.exceUIFun(uipAlt.paramUIO);
				}
				UIPAlert.self.closeUIPAlertView();
				return;
			}
			//军队的需要要获取的方式
			switch (uipAlt.uade.curDT)
			{
				case DataType.Army:
				case DataType.Magic:
					bool isRmg = false;
					// Troop training sends the request with diamonds; spell training only records
					// the purchase before the shared local change.
					if (uipAlt.uade.isMakingNotUp)
					{
						//如果使用钻石生产的方式 
						if (uipAlt.uade.curDT == DataType.Army)
						{
							uipAlt.uade.sendRequstWhenTrainingNewArmys(1, true);
                            TaklingData.self.OnPurchase("花费宝石生产兵", 1, curCostDia);
						}
						else
						{
                            TaklingData.self.OnPurchase("花费宝石生产药水", 1, curCostDia);
						}
						isRmg = uipAlt.uade.trainingNewArmyChangeLocal(1);
					}
					else
					{
						// Upgrades go through sendRequstToUpgrateArmy, which charges its own
						// diamonds.
						isRmg = sendRequstToUpgrateArmy(uipAlt.uade, true);
                        TaklingData.self.OnPurchase("花费宝石研究兵或者药水", 1, curCostDia);
					}

					if (isRmg && uipAlt.exceUIFun != null)
					{
						uipAlt.exceUIFun(uipAlt.paramUIO);
					}

					break;
				case DataType.Hero:
				case DataType.HeroSkill:
					bool isdo=true;
					// Hero actions send their own requests; the diamond price is charged here only
					// when a state matched.
					switch(uipAlt.uade.curDS)
					{
						//升级英雄
						case DataState.UpHeroLvl:
							uipAlt.uade.sendRequestToUpHero();
							break;
						//增添生命
						case DataState.AddHeroBlood:
							uipAlt.uade.sendRequestToAddHeroLife();
							break;
						//增加技能
						case DataState.RenewSkillNum:
							uipAlt.uade.sendRequestToRenewSkillNum(uipAlt.uade.stHSkill.addCount);
							break;
						//技能CD 升级
						case DataState.UpHeroSkillLvl:
							uipAlt.uade.sendRequestToUpHeroSkill();
							break;
						default:
							isdo=false;
							break;
					}
					if(isdo)
					{
						// Goes through the Diamonds branch of getResAfterReCount, which does not
						// check the balance.
						changeResAndResetAllocation("Diamonds", -curCostDia);
					}
				break;
			}
		}
		// The alert closes on every path that reaches here.
		UIPAlert.self.closeUIPAlertView();
	}
	private static void clickCostDiaBtnBuyBuilder(object o)
	{
		// Confirm handler for paying to free a builder.
		UIPAlert uipAlt = (UIPAlert)o;
		int curCostDia = uipAlt.costDia;
		int reaminDia = StorageStruct.my.diamond - curCostDia;
		
		if (reaminDia < 0)
		{
			//钻石购买的界面
			UIDataUtil.costMoneyBuyDiaAlertView(uipAlt.uide);
			return;
		}
		//返回的是对象时间最小的节点
		Hashtable htb = getWokingMinMap();
		// The shortest job is found again at click time rather than trusting the earlier one.
		long remainTime = (long)htb["remainTime"];
		if (remainTime > 0)
		{
			SFUnit curSF = (SFUnit)htb["sfUnit"];
			bool isSend = false;
			if (curSF is SObstacle)
			{
				//如果是障碍物进行清除的工作
				SObstacle os = (SObstacle)curSF;
				// Obstacles with an ID are cleared now on the server and locally.
				if (os != null && os.id != 0)
				{
					requestFinshRemoveNow(os.stObstacle.id, uipAlt.costDia, reaminDia);
					os.fastObstacle();
					isSend = true;
				}
			}
			if (curSF is SBuilding)
			{
				//加速造建筑物的工作
				SBuilding sb = (SBuilding)curSF;
				if (sb != null && sb.stBuilding.cooldown != 0)
				{ 
                    // For buildings, the remaining time used is first taken from the clan god's
                    // daily free time, then the finish request is sent.
                    clanGodEffectForDFBReduce(remainTime);
					requestFinishNow(sb.stBuilding.id, remainTime, uipAlt.costDia, reaminDia);
					sb.fastBuilding();
					isSend = true;
				}
			}

			// Diamonds are charged and the anchor refreshed only when a request was sent.
			if (isSend)
			{
				//更新钻石信息
				getResAfterReCount("Diamonds", -uipAlt.costDia);
				UIPMyAnchor.self.initVisitSelfView();
                TaklingData.self.OnPurchase("花费宝石购买序列", 1, uipAlt.costDia);
			}
		}
		// The alert closes whether or not anything was bought.
		uipAlt.closeUIPAlertView();
	}
    //初始所有的建筑物信息
    public static void initAllBuidingSwf()
    {
        // A failed table read leaves an empty list, so nothing is loaded.
        ArrayList alt = null;
        try
        {
            alt = data.DBuildings.getKindList();
        }
        catch (Exception e)
        {
            alt = new ArrayList();
        }
        foreach (Database.Building b in  alt)
        {
            // Buildings with a blank SWF path are skipped.
            string url = b.SWF.Trim();
            bool isHave = !string.Empty.Equals(url);
            if (isHave)
            {
                string dataUrl = b.ExportName;
                // Low-resource builds use the iOS export name.
                if (SCfg.isReduceResource)
                {
                    dataUrl = b.ExportName_ios;
                }
                initMovieClip(b.Name, b.SWF, dataUrl);
            }
        }
    }
	//通过pumpkin.display.MovieClip
	public static MovieClip getMovieByKey(string key)
	{
		// Null when the key was never cached.
		MovieClip mc = null;
		mc = (MovieClip)swfMap[key];
		return mc;
	}
	//添加movieClip
	public static void addMovieClip(string key, MovieClip mc)
	{
		// An existing key is kept; the new clip is dropped.
		MovieClip movieClip = (MovieClip)swfMap[key];
		if (movieClip == null)
		{
			swfMap.Add(key, mc);
		}
	}
	//初始化MovieClip
	public static void initMovieClip(string nameStr, string url, string sybName)
	{
		//这里只是代表有下载项目的资源
		bool isNeedLoad = SWFResManager.isNeedLoad(nameStr);
		// Only loads when not cached, so later calls reuse the first clip.
		MovieClip mc = getMovieByKey(nameStr);
		if (mc == null)
		{
			if (isNeedLoad)
			{
				// Downloaded resources load from the persistent data folder by building name,
				// replacing the given url.
				url = "file://" + Application.persistentDataPath + "/SWF/buildings/" + nameStr + ".swf";
				//加载已经下载的内存中
				WWWMovieClip mw = new WWWMovieClip(url, sybName);
				if (mw != null)
				{
					mc = mw;
				}
			}
			else
			{
				MovieClip mvw = new MovieClip(url, sybName);
				if (mvw != null)
				{
					mc = mvw;
				}
			}
			// Caches the clip under its name.
			if (mc != null)
			{
				addMovieClip(nameStr, mc);
			}
		}
	}
	//初始化MovieClipBehaviour添加监听函数
	public static void initMovieClipBehaviour(string nameStr, MovieClipBehaviour mcb, string url, 
		string sybName, EventDispatcher.EventCallback ecallBack = null, string eventListenerType = "")
	{
		//加载movieClip对象
		initMovieClip(nameStr, url, sybName);
		//获取到对应的movieClip
		MovieClip mc = getMovieByKey(nameStr);
		// The stage is cleared before the cached clip is attached.
		mcb.stage.removeAllChildren();
		if(mc!=null)
		{
			mc.setSymbolName(sybName);
			mc.stopAll();
			mcb.stage.addChild(mc);
			//加载监听行为
            eventListenerType = CEvent.ENTER_FRAME;
			// The listener type is always set to ENTER_FRAME, so the clip plays and gets the
			// callback whenever one is passed.
			if (eventListenerType == CEvent.ENTER_FRAME && ecallBack != null)
			{
				//设置为运行状态
				mc.setPlayState(1);
				mc.addEventListener(eventListenerType, ecallBack);
			}
		}


	}
    //获取支付的标识信息
    public static string getChannelForPayMoney()
    {
        //编辑器
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // In the editor the channel is "none", whatever SCfg.channel holds.
            return "none";
        }
        return SCfg.channel;
    }
    /// <summary>
    /// 返回RMB的标志话语信息
    /// </summary>
    public static string getRMBMarkString()
    {
        // The prefix comes from the text row, English for the app and iphone channels, Chinese
        // otherwise, with built-in fallbacks when the row is missing.
        string channel = string.Empty;

        Database.Text tEnt = data.DTexts.getByTID("TID_RMB");

        channel = getChannelForPayMoney();
        switch (channel)
        {
            //在IOS的运行情况下 $符号
            case "app":
            case "iphone":
                // Falls back to "$ " when the text row is missing.
                channel = tEnt != null ? tEnt.EN : "$ ";
                break;
            //是否是中国移动 
            case "Mobile_CM":
                channel = "点";
                break;
            default:
                channel = tEnt != null ? tEnt.CN : "RMB:";
                break;
        }
        return channel;
    }
    //获取到目前用户的支付渠道信息 
    public static bool isProducteForPay()
    {
        // True for the listed channels, including the editor's "none".
        bool isProduct = false;
        string channel = getChannelForPayMoney();
        switch (channel)
        {
            case "none":
            case "mi":
            case "app":
            case "iphone":
            case "downjoy":
            case "nduoa":
            case "25pp":
            case "inapppay":
            case "gfanAnd":
            case "360":
            case "chinaMobile":
            case "lenovo":
            case "Mobile_MM":
            case "Mobile_CM":
                isProduct = true;
                break;
        }
        return isProduct;
    }
	///点击返回的方式处理信息
	public static bool backToPreView()
	{
		// True when the back press should fall through to the caller: main anchor or one of the
		// listed root panels, or the cloud showing, with no alert or request-loading overlay.
		bool incrBool = false;
		bool isRemBack = true;
		if (NPanelManager.topPanel == UIPMyAnchor.self)
		{
			incrBool = true;
			//游戏中为游戏的总入口方法（退出游戏）
			if (UIPMyAnchor.self.isChatViewOpen)
			{
				// With chat open, back closes the chat and nothing else.
				UIPMyAnchor.self.clickChat();
				incrBool = false;
				isRemBack = false;
			}

		}
		// These panels and the cloud count as root screens where back is passed on.
		if (NPanelManager.topPanel == UIPLoading.self()
			|| NPanelManager.topPanel == UIMainBotAnchor.self
			|| NPanelManager.topPanel == UIPAttackTarget.self
			|| NPanelManager.topPanel == UIPAttackEnd.self
			|| UIPCloud.self.gameObject.activeSelf
			|| NPanelManager.topPanel == UIPVisitTarget.self
			|| NPanelManager.topPanel == UIPReplayAttack.self
			|| NPanelManager.topPanel == UIPGuide.self)
		{
			incrBool = true;
		}

		//提醒对话框目前优先级最高
		if (UIPAlert.self.gameObject.activeSelf
			|| UIPRequestLoading.self.gameObject.activeSelf)
		{
			// An open alert or request-loading overlay blocks back.
			incrBool = false;
		}
		else
		{
			if (UIPVisit.self.gameObject.activeSelf)
			{
				//回到访问的主页view
				UIPVisit.self.clickCloseUIPVisitView();
			}
			// Otherwise the top panel closes itself.
			if(isRemBack&&incrBool==false)
			{
				UIPBase curT=(UIPBase)NPanelManager.topPanel;
				curT.clickCloseView();
			}
		}

		return incrBool;
	}
	//获取英雄技能颜色
	public static Color getHeroSkillColor(int type)
	{
		// Types 2, 3 and 4 give green, blue and purple; any other type gives gray.
		Color outCol = Color.white;
		switch (type)
		{
			//绿颜色
			case 2:
				outCol = new Color(60f / 255f, 200f / 255f, 70f / 255f, 1);
				break;
			case 3:
				outCol = new Color(60f / 255, 85f / 255f, 200f / 255, 1);
				break;
			case 4:
				outCol = new Color(200f / 255, 60f / 255, 200f / 255, 1);
				break;
			default:
				outCol = new Color(180f / 255, 180f / 255, 180f / 255, 1);
				break;
		}
		return outCol;
	}
	//初始化屏蔽字对象
	public static Trie initTrieMaskWord()
	{
		// Built once; an empty word list returns the current trie, which is null if it was never
		// built.
		if (string.Empty.Equals(GLVar.SensitiveWolds) || __TrieMaskWord != null)
		{
			return __TrieMaskWord;
		}
		__TrieMaskWord = new Trie();

		// Splitting on both CR and LF gives empty entries between lines, which are added as well.
		string[] valLst = GLVar.SensitiveWolds.Split("\r\n".ToCharArray());
		foreach (string sval in valLst)
		{
			__TrieMaskWord.Add(sval);
		}
		return __TrieMaskWord;
	}
	//过滤单词
	public static string filterWord(string wordStr)
	{
		// Without a trie or with empty input the text is returned unchanged.
		string outStr = wordStr;
		Trie tri = initTrieMaskWord();
		if (tri != null && !string.Empty.Equals(wordStr))
		{
			outStr = tri.filter(wordStr);
		}

		return outStr;
	}
	/// <summary>
	/// 初始化常用字库 
	/// </summary>
	/// <returns>The often font map.</returns>
	public static Hashtable initOftenFontMap()
	{
		// Built once, only after the hz6k asset exists; before that the map is null.
		if (SCfg.self.hz6k != null && _oftenFontMap == null)
		{
			_oftenFontMap = new Hashtable();
			string mystr = SCfg.self.hz6k.text;
			// A duplicate line, including repeated empty entries from CRLF splitting, overwrites
			// the same key.
			string[] valLst = mystr.Split("\r\n".ToCharArray());
			foreach (string sval in valLst)
			{
				_oftenFontMap[sval] = sval;
			}
		}
		return _oftenFontMap;
	}
	//是否是常用字的合法性（检查全部的常用字）
	public static bool isLicitOftenFont(string name_str)
	{
		// Null or blank names fail; otherwise every character must be in the map, and the first
		// missing one fails the check.
		bool outBool = true;
		if (name_str != null && name_str.Trim().Length > 0)
		{
			Hashtable htOften = initOftenFontMap();
			foreach (char mychar in name_str.ToCharArray())
			{
				string mystr = mychar.ToString();
				// ContainsValue scans the whole map for each character.
				bool incluVal = htOften.ContainsValue(mystr);
				if (!incluVal)
				{
					outBool = false;
					break;
				}
			}
		}
		else
		{
			outBool = false;
		}
		return outBool;
	}


    //去客户端的最新版本 来更新
    public static void goToGetNewVersionGame()
    {
        // Shows the wrong-version text; its callback opens the update page.
        UIPAlert.self.initView(string.Empty, "TID_ERROR_POP_UP_WRONG_CLIENT_VERSION", new CallbackWithParam(exceFunToGetNewVersionGame), null, -1);
    }
    public static void exceFunToGetNewVersionGame(object o)
    {
        // iOS channels open the store page; other channels use the URL from the channel table.
        bool isDo=true;
        string channel = UIDataUtil.getChannelForPayMoney();
        string urlVal = string.Empty;
        switch (channel)
        {
            //ios
            case "app":
            case "iphone":
                AppStore.updateAppStore();

                isDo=false;
                break;
            default:
            // An unknown channel or a blank URL opens nothing.
            Database.Qudao qu= data.DQuDaos.getByUUID(channel); 
                
            if (qu != null)
            {
                urlVal = qu.url;
                isDo = urlVal != null && !string.Empty.Equals(urlVal.Trim());
            }
            break;
        }
        //进行原生态url跳转的调整
        if (isDo)
        {
            // The URL is trimmed before opening.
            urlVal = urlVal.Trim();
            Application.OpenURL(urlVal);
        }
    }
	//获取到中间的限制信息（一共5个级别）
	public static Hashtable getClanMap(int lvl)
	{
		// Returns the up and stay values for a clan level, with the level clamped to 0 to 5.
		Hashtable outVal_h = new Hashtable();

		// Level 0 has no stay row and level 5 no up row; those IDs stay -1 and are looked up as
		// given.
		if (lvl <= 0)
		{
			lvl = 0;
		}
		//避免越界访问
		if (lvl >= 5)
		{
			lvl = 5;
		}

		int upVal = -1;
		int stayVal = -1;
		
		switch(lvl)
		{
			//常规值 0->1
			case 0:
				upVal = 132;
				break;
			//中间值 1->2
			case 1:
				upVal = 134;
				stayVal = 133;
				break;
			//中值-2->3
			case 2:
				upVal = 136;
				stayVal = 135;
				break;
			//中值-3->4
			case 3:
				upVal = 138;
				stayVal = 137;
				break;
			//中值-4->5
			case 4:
				upVal = 140;
				stayVal = 139;
				break;
			//最大值的升级后的剩余值
			case 5:
				stayVal = 141;
				break;
		}
		// A missing row gives 0.
		int up = getGlobalNumValById(upVal);

		int stay = getGlobalNumValById(stayVal);
		
		outVal_h.Add("up",up);
		outVal_h.Add("stay",stay);
		return outVal_h;
	}
	
	//通过氏族id获取到神性信息对象
	public static Database.God getClanGod(StUser st_user)
	{
		// Null without a user or a clan with a positive ID.
		Database.God outGod = null;

		if (st_user != null)
		{
			if (st_user.alliance != null&&st_user.alliance.id>0 )
			{
				outGod=st_user.alliance.getClanGod();
			}
		}
		return outGod;
	}
	//获取到神性效果值
	public static int getClanGodEffectVal(int type)
	{
		return getClanGodEffectVal(StorageStruct.my, type);
	}
	public static int getClanGodEffectVal(StUser st_user, int type)
	{
		

		// Returns -1 when there is no god or the type matches neither effect.
		Database.God sgd = getClanGod(st_user);
		int outVal = -1;
		if (sgd != null)
		{
			if (type == sgd.XIAOGUO1)
			{
				outVal = sgd.XIAOGUO1_num;
			}
			// If both effects have the same type, the second one's value wins.
			if (type == sgd.XIAOGUO2)
			{
				outVal = sgd.XIAOGUO2_num;
			}
		}
		return outVal;
	}
	//氏族神效果原来的建造时间
	public static long clanGodEffectDFBRemain(long orignL)
	{
		// Zero or negative remaining time gives 0.
		if (orignL <= 0)
		{
			return 0;
		}
		
		int val = getClanGodEffectVal(CLAN_GOD_DAY_FAST_BUILDING);
		if (val > 0)
		{
			// The member's daily free time is taken off: 3600000 left with 600000 free gives
			// 3000000; the result can drop to zero or below, which callers treat as free.
			StAllianceMember stAM = StorageStruct.my.alliance.getMemberForSelf();
			if (stAM.dayFreeTime > 0)
			{
				orignL -= stAM.dayFreeTime;
			}
		}
		return orignL;
	}
	//减去一个值
	public static void clanGodEffectForDFBReduce(long reduceL)
	{
		if (reduceL <= 0)
		{
			return;
		}

		int val = getClanGodEffectVal(CLAN_GOD_DAY_FAST_BUILDING);
		if (val > 0)
		{
			// Takes the used time off the daily free time, not going below zero.
			StAllianceMember stAM = StorageStruct.my.alliance.getMemberForSelf();
			stAM.dayFreeTime -= reduceL;
			if (stAM.dayFreeTime < 0)
			{
				stAM.dayFreeTime = 0;
			}
		}
	}
    //是否可以放音乐
    public static bool isCanPlayerMusic()
    {
        // On Mobile_CM the stored musicSwitch value 0 turns music on; elsewhere a logged-in
        // player's music flag decides, and otherwise music is on.
        bool outBool = true;
        string channel = getChannelForPayMoney();
        
        //如果是中国移动的处理方式的话
        if (channel == "Mobile_CM")
        {
            int pVal = PlayerPrefs.GetInt("musicSwitch", 1);
            outBool = pVal == 0;
        }
        else if (StorageStruct.my != null && StorageStruct.my.id > 0)
        {
            outBool = StorageStruct.my.music;
        }
        return outBool;
    }
    //是否可以播放音效
    public static bool isCanPlayerSoundEffect()
    {
        // Only Mobile_CM reads a stored value, where 0 turns effects on; every other channel
        // allows them.
        bool outBool = true;
        string channel = getChannelForPayMoney();
        
        if (channel == "Mobile_CM")
        {
            int pVal =PlayerPrefs.GetInt("soundEffect", 1);
            outBool = pVal == 0;
        }
        return outBool;
    }
}
