/*
 * Runs one map building through its life: loading, construction or upgrade, attack, plunder and
 * resource collection. initBuilding turns the stored record into a live building and adds it to
 * the shared GLVar lists by subtype. It also resumes any construction that was under way.
 * addBuilding, updateBuildingState, setSchedule, fastBuilding, complete and cancel move the
 * building through building and upgrading, counting the cooldown down in 1000 ms steps through
 * Invoke. When the building is hit, onHurt feeds the hurt fraction to bePlunder and calls onDead
 * for stars and experience. For gold mines and elixir pumps, getResourcesYield, resourcesTask and
 * chargeResources compute, signal and collect accrued output from timestamps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using pumpkin.swf;
using pumpkin.display;

public class SBuilding : SMapUnit
{
    /// <summary>
    /// Every constructor call overwrites this, so it refers to the building of any subtype that was
    /// constructed most recently.
    /// </summary>
    public static SBuilding self;
    /// <summary>
    /// Stored record holding position, level, cooldown and reservation flags. Most methods use it
    /// without a null check, so initBuilding must run before them; only onHurt tests it for null.
    /// </summary>
    public StBuilding stBuilding;
    /// <summary>
    /// Set only when a hit drops hit points to zero, so onDead can give hero experience to the unit
    /// that destroyed a town hall.
    /// </summary>
    private SFUnit attacker;


    /// <summary>
    /// Blocks overlapping collect effects during plunder. Each flag turns false when an effect
    /// spawns and back to true when sfx_showGold runs after 1.3 s or sfx_showElixir after 1.2 s.
    /// Rapid hits therefore spawn at most one effect of each kind per window.
    /// </summary>
    protected bool showGold = true;
    protected bool showElixir = true;
    /// <summary>
    /// Fraction left over after bePlunder truncates loot to whole units; the next hit adds it back.
    /// E.g. two hits worth 2.7 each give 2, then 2.7 + 0.7 = 3.4 which gives 3, with 0.4 still
    /// carried.
    /// </summary>
    protected float gold2;
    protected float elixir2;

    /// <summary>
    /// Which resource the latest bePlunder call took from: 0 none, 1 gold, 2 elixir, 3 both (town
    /// hall). It picks which collect effect is shown.
    /// </summary>
    protected int plunderType = 1;

    private static Dictionary<string, int> cq;


    public SBuilding()
    {
        self = this;
    }
    /// <summary>
    /// Builds the live state from the stored record; state tells whether the town is loading. Hit
    /// points, the lowered level for pending work and fight-mode loot are settled before init(...)
    /// is called, so init receives the adjusted level. The deferred restart through
    /// STown.buildBuilding2 comes last, after the visuals exist.
    /// </summary>
    public void initBuilding(STown.State state, StBuilding stBuilding)
    {
        Database.Building building = stBuilding.building();
        // The regeneration countdown starts full.
        regenTime = building.RegenTime;
        nowRegenTime = regenTime;
        this.stBuilding = stBuilding;

        // The clan effect is a percent bonus on hit points; a negative value means none. E.g. 1000
        // hit points with 25 gives (int)(1000 * 1.25) = 1250. onHurt repeats this calculation to
        // scale damage and the life bar, so the two must stay in step.
        int godHP = UIDataUtil.getClanGodEffectVal(STown.stUser, 4);
        int bhp = building.Hitpoints;
        if (godHP >= 0)
        {
            bhp = (int)(bhp * (1 + godHP / 100f));
        }
        currHitpoints = bhp;
        id = building.ID;

        // True only when a cooldown is already running; it makes the end of this method restart
        // the work through STown.buildBuilding2.
        bool isInvoke = false;
        // Copies the broken flag. A broken building gets no construction fence in
        // addBuildingState, and resourcesTask schedules nothing for it.
        regen = stBuilding.broken;
        isSpell = false;
        // During the guide these subtypes are published in GLVar slots. A later building of the
        // same subtype overwrites the slot.
        if (UIPGuide.self.isGuide())
        {
            if (this is SElixir_Pump)
            {
                GLVar.elixirPump = this;
            }
            if (this is SElixir_Storage)
            {
                GLVar.elixirStorage = this;
            }
            if (this is SBarrack)
            {
                GLVar.barrack = this;
            }
            if (this is SGold_Storage)
            {
                GLVar.goldStorage = this;
            }
        }
        // A reserved or cooling record stores the target level, so it is lowered by one to show
        // the current level while work is pending; complete() adds the level back. A target of 1
        // means a brand-new building: isNew is set and IsUp cleared, so complete() takes the
        // first-build path. E.g. an upgrade to level 4 runs at stored level 3.
        if (this.stBuilding.isReservation)
        {
            if (this.stBuilding.lvl > 1)
            {
                this.stBuilding.lvl -= 1;
                stBuilding.isNew = false;
            }
            else
            {
                stBuilding.isNew = true;
                IsUp = false;
            }
            isInvoke = false;
        }
        else if (this.stBuilding.cooldown > 0)
        {
            if (this.stBuilding.lvl > 1)
            {
                this.stBuilding.lvl -= 1;
                stBuilding.isNew = false;
            }
            else
            {
                stBuilding.isNew = true;
                IsUp = false;
            }
            // Only work already counting down is resumed at the end of the method. Reservations
            // stay queued until a builder is free.
            isInvoke = true;
        }
        else
        {
            isInvoke = false;
        }

        // Attack on another player (not PVE). A mine or pump gets a lootable stock equal to its
        // accrued yield, scaled by global entry 32 as a percent (1 if the entry is missing), then
        // reduced by a clan effect percent. The result is added to the attack's total available
        // loot. E.g. yield 1000, entry 50 and effect 20 give (int)(1000 * 0.5) = 500, then
        // (int)(500 * 0.8) = 400.
        if (GLVar.currMode == GLVar.Mode.fight && !STown.stUser.isPVE)
        {
            Database.Global global = data.DGlobals.getById(32);
            float rr = 1;
            if (global != null)
            {
                rr = (global.NumberValue / 100f);
            }
            if (this is SGold_Mine)
            {
                SGold_Mine gm = (SGold_Mine)this;

                gm.resources = (int)(getResourcesYield() * rr);
                int godRR = UIDataUtil.getClanGodEffectVal(STown.stUser, 6);
                if (godRR >= 0)
                {
                    gm.resources = (int)(gm.resources * (1 - godRR / 100f));
                }
                gm.nowResources = gm.resources;
                StorageStruct.attLoot.lootGold += gm.resources;
            }
            if (this is SElixir_Pump)
            {
                SElixir_Pump ep = (SElixir_Pump)this;
                ep.resources = (int)(getResourcesYield() * rr);
                int godRR = UIDataUtil.getClanGodEffectVal(STown.stUser, 6);
                if (godRR >= 0)
                {
                    ep.resources = (int)(ep.resources * (1 - godRR / 100f));
                }
                // Only pumps get a scaled capacity here; bePlunder divides the remaining stock by
                // it to choose the pump's art.
                ep.maxResources = (int)(building.ResourceMax * rr);
                ep.nowResources = ep.resources;
                StorageStruct.attLoot.lootElixir += ep.resources;
            }
        }
        // 只有加载时 才能判断
        if (IsUp && state == STown.State.load)
        {
            // Registration happens only at load and only when IsUp is already set. A building
            // still under first construction is added to these lists by complete() once it
            // finishes.
            if (this is SGold_Storage)
            {
                GLVar.goldStorages.Add(this);
            }
            if (this is SElixir_Storage)
            {
                GLVar.elixirStorages.Add(this);
            }
            // Dark elixir storage is recognised from level data, not from a subclass.
            if (building.MaxStoredDarkElixir > 0)
            {
                GLVar.darkElixirStorages.Add(this);
            }
            if (this is STroop_Housing)
            {
                // Housing capacity comes from the current level's HousingSpace.
                STroop_Housing trh = (STroop_Housing)this;
                trh.maxNum = stBuilding.building().HousingSpace;
                GLVar.troopHousings.Add(this);
            }
            if (this is STown_Hall)
            {
                GLVar.town_Hall = (STown_Hall)this;
            }
            if (this is SMortar)
            {
                GLVar.mortars.Add(this);
            }
            if (this is SCannon)
            {
                GLVar.cannons.Add(this);
            }
            if (this is SArcher_Tower)
            {
                GLVar.archer_Towers.Add(this);
            }
            if (this is SWizard_Tower)
            {
                GLVar.wizard_Towers.Add(this);
            }
            if (this is SBow)
            {
                GLVar.bows.Add(this);
            }
            if (this is SWorker_Building)
            {
                GLVar.workers.Add(this);
            }
            if (this is SBarrack)
            {
                GLVar.barracks.Add(this);
                SBarrack b = (SBarrack)this;
                b.isAccelerationEffects();
            }
            if (this is SLaboratory)
            {
                GLVar.laboratory = (SLaboratory)this;
            }
            if (this is SSpell_Forge)
            {
                GLVar.spell_Forge = (SSpell_Forge)this;
                GLVar.spell_Forge.isAccelerationEffects();
            }
            if (this is SAlliance_Castle)
            {
                GLVar.allianceCastle = (SAlliance_Castle)this;
                GLVar.allianceCastle.init();
            }
        }

        // Attack range is turned into a panel radius by dividing by GLVar.ratioOfDis and then by
        // 156. The outer range is drawn white; a red panel is added only when the level has a
        // minimum range.
        if (building.AttackRange > 0)
        {
            GameObject obj = Utl.cloneRes("ui/Prefab/RangePanel");
            if (obj != null)
            {
                rangePanel = STown.cloneRes(obj, base.gameObject.transform).GetComponent<RangePanel>();
                float r = (float)building.AttackRange / GLVar.ratioOfDis / 156;
                Color col = Utl.newColor(255, 255, 255);
                rangePanel.init(r, col);
            }
        }
        if (building.MinAttackRange > 0)
        {
            GameObject obj = Utl.cloneRes("ui/Prefab/RangePanel");
            if (obj != null)
            {
                minRangePanel = STown.cloneRes(obj, base.gameObject.transform).GetComponent<RangePanel>();
                float r = (float)building.MinAttackRange / GLVar.ratioOfDis / 156;
                Color col = Utl.newColor(255, 0, 0);
                minRangePanel.init(r, col);
            }
        }
        // init receives the possibly lowered level and a flag that says whether a cooldown is
        // running.
        lvl = stBuilding.lvl;
        init(stBuilding.x, stBuilding.y, stBuilding.name(), stBuilding.lvl, state,stBuilding.cooldown>0);

        if (this is SGold_Mine)
        {
            SGold_Mine gm = (SGold_Mine)this;
            // Only finished, unbroken collectors in normal mode join GLVar.goldMines or
            // elixirPumps and start their collection timers. In fight mode their stock was already
            // fixed above.
            if (stBuilding.cooldown == 0 && GLVar.currMode == GLVar.Mode.normal && !regen)
            {
                GLVar.goldMines.Add(this);

                resourcesTask();

            }
            gm.isAccelerationEffects();

        }
        if (this is SElixir_Pump)
        {
            SElixir_Pump ep = (SElixir_Pump)this;
            if (stBuilding.cooldown == 0 && GLVar.currMode == GLVar.Mode.normal && !regen)
            {
                GLVar.elixirPumps.Add(this);

                resourcesTask();
            }
            ep.isAccelerationEffects();
        }

        if (isInvoke)
        {
            STown.buildBuilding2(this, stBuilding, IsUp);
        }

    }


    /// <summary>
    /// Starts construction of a newly placed building. Cooldown becomes the full build time in
    /// milliseconds from BuildTimeD/H/M, and the record joins the player's buildings. With a
    /// positive cooldown the per-second countdown starts; with zero, complete(false) finishes at
    /// once without telling the server. A reserved building only queues and shows its fence until a
    /// builder is free.
    /// </summary>
    public void addBuilding()
    {
        if (stBuilding != null)
        {
            Database.Building building = stBuilding.building();
            if (building != null)
            {
                IsUp = false;
                stBuilding.cooldown = Utl.getMillisecond(building.BuildTimeD, building.BuildTimeH, building.BuildTimeM);
                isBuildState = true;

                StorageStruct.my.buildings.Add(stBuilding);

                if (!(this is SAlliance_Castle))
                {
                    putDown();
                }

                // Adds the building to the reservation or build queue, attaches the fence and,
                // unless reserved, dispatches a builder.
                addBuildingState();
                if (!stBuilding.isReservation)
                {
                    if (stBuilding.cooldown > 0)
                    {
                        setSchedule();
                    }
                    else
                    {
                        complete(false);
                    }

                }

                // New defences get their dial call with false here; complete() and
                // restoreBuildingState call it with true once the building is done.
                if (this is SMortar)
                {
                    SMortar mortar = (SMortar)this;
                    mortar.palyDial(false, GLVar.town_Hall.transform.localPosition, false);

                }
                if (this is SCannon)
                {
                    SCannon cannon = (SCannon)this;
                    cannon.palyDial(false, GLVar.town_Hall.transform.localPosition,false);

                }
                if (this is SArcher_Tower)
                {
                    SArcher_Tower at = (SArcher_Tower)this;
                    at.palyDial(GLVar.town_Hall.transform.localPosition);

                }
                if (this is SWizard_Tower)
                {
                    SWizard_Tower wt = (SWizard_Tower)this;
                    wt.palyDial(GLVar.town_Hall.transform.localPosition);
                }


            }
        }
    }
    /// <summary>
    /// Construction tick while in normal mode. It draws progress as the elapsed fraction of total
    /// build time, shows the remaining time, subtracts 1000 ms and reschedules itself one second
    /// later. At zero or below it calls complete(true), which reports to the server. Outside normal
    /// mode it returns without rescheduling, so the countdown stops. E.g. 15 000 ms left of 60 000
    /// gives progress 1 - 15000/60000 = 0.75.
    /// </summary>
    public void setSchedule()
    {
        if (GLVar.currMode != GLVar.Mode.normal)
        {
            return;
        }
        // An upgrade takes its total time from the next level, matching the stored level that was
        // lowered while the work runs.
        Database.Building building = IsUp ? stBuilding.nextLvlBuilding() : stBuilding.building();
        
        float all = Utl.getMillisecond(building.BuildTimeD, building.BuildTimeH, building.BuildTimeM);
        float progress = 1 - stBuilding.cooldown / all;
        _setSchedule(progress);

        if (stBuilding.cooldown > 0)
        {
            // Labels move to their construction positions; complete() and cancel() move them 30
            // units lower again.
            lvlLabel.transform.localPosition = lvlXY;
            nameLabel.transform.localPosition = nameXY;
            progressBar.show();
            NGUITools.SetActive(timeLabel.gameObject, true);
            timeLabel.text = UIDataUtil.getTimeStrMS(stBuilding.cooldown, false);
            // Decremented after display, so the label shows the time before this second passes. A
            // cooldown that is not a multiple of 1000 goes negative on its last tick; complete()
            // resets it to 0.
            stBuilding.cooldown -= 1000;
            Invoke("setSchedule", 1);
        }
        else
        {
            complete(true);
        }
    }
    //快速建造
    public void fastBuilding()
    {
        // The pending tick is cancelled first. Otherwise it would find cooldown 0 and call
        // complete(true) a second time. complete(false) skips the server buildFinish call.
        CancelInvoke("setSchedule");
        stBuilding.cooldown = 0;
        complete(false);
    }

    /// <summary>
    /// 建造或升级完成时调用
    /// </summary>
    /// <param name="isSubmit">是否提交至服务器</param>
    public void complete(bool isSubmit)
    {
        // IsUp still holds its value from before completion until near the end of this method, so
        // every !IsUp branch here means a first build. Removing the building from GLVar.buildUnits
        // first means it no longer counts as under construction while the rest runs.
        if (GLVar.buildUnits.Contains(this))
        {
            GLVar.buildUnits.Remove(this);
        }

        stBuilding.cooldown = 0;
        stBuilding.isNew = false;
        if (isSubmit)
        {
            Net.Client().buildFinish(stBuilding.id);
        }

        // Upgrades, and records below level 1, gain a level. A new building's record already holds
        // level 1. E.g. an upgrade to 4 ran at stored level 3 and returns to 4 here.
        if (IsUp || stBuilding.lvl<1)
        {
            stBuilding.lvl++;
            lvl = stBuilding.lvl;
            UserTask.driveTask(6, System.Convert.ToString(stBuilding.building().GID));
        }
        else
        {
            // In the guide, a finished new building also moves the guide on a step and clears its
            // own selection.
            if (UIPGuide.self.isGuide())
            {
                UIPGuide.self.returnArrow();
                UIPGuide.self.nextClick();

                loseFocus();

                if (GLVar.selectedUnit == this)
                {
                    UIMainBotAnchor.self.hideBottomObj();
                    GLVar.selectedUnit = null;
                }
            }
            UserTask.driveTask(7, System.Convert.ToString(stBuilding.building().GID));
        }
        Database.Building building = stBuilding.building();

        // Experience comes from the build time of the level just reached; see addExp.
        addExp();
        if (lvlLabel != null)
        {
            lvlLabel.text = "level " + stBuilding.lvl;
        }
        //当前的状态有动画的节点
        if (sRole != null && sRole._movieClip != null)
        {
            // The alliance castle's role uses one level above the record. If it was not yet
            // draggable, it becomes draggable and its arrow and level label appear.
            if (this is SAlliance_Castle)
            {
                sRole.lev = this.stBuilding.lvl + 1;

                if (!isDrag)
                {
                    isDrag = true;
                    if (arrow != null)
                    {
                        NGUITools.SetActive(arrow.gameObject, true);
                        arrow.init();
                    }
					
		            if (lvlLabel != null)
		            {
		                NGUITools.SetActive(lvlLabel.gameObject, true);
		            }
                    UIMainBotAnchor.self.preShowBotView(this);
                }
            }
            else if(SCfg.isReduceResource)
            {
                // Under SCfg.isReduceResource the art is drawn at a fixed level per subtype
                // instead of the real level; subtypes not listed use 1.
                int lev = 1;
                if (this is SMortar)
                {
                    lev = 7;
                }
                if (this is SBow)
                {
                    lev = 2;
                }
                if (this is SCannon)
                {
                    lev = 7;
                }
                if (this is SElixir_Pump)
                {
                    lev = 9;
                }
                if (this is SElixir_Storage)
                {
                    lev = 11;
                }
                if (this is SGold_Mine)
                {
                    lev = 10;
                }
                if (this is SGold_Storage)
                {
                    lev = 11;
                }
                if (this is STesla_Tower)
                {
                    lev = 5;
                }
                if (this is SSpell_Forge)
                {
                    lev = 5;
                }
                sRole.lev = lev;
            }
            else
            {
                sRole.lev = stBuilding.lvl;
            }
            
            
            
            // Collectors switch to the animation symbol for their new level, e.g. level 3 plays
            // Work_3.
            if(this is SGold_Mine)
            {
                sRole._movieClip.movieClip.setSymbolName("Work_"+stBuilding.lvl);
            }
            if (this is SElixir_Pump)
            {
                sRole._movieClip.movieClip.setSymbolName("Work_" + stBuilding.lvl);
            }

            if (this is SCannon)
            {
                SCannon cannon = (SCannon)this;
                cannon.palyDial(true, GLVar.town_Hall.transform.localPosition,false);

            }
            if (this is SMortar)
            {
                SMortar mortar = (SMortar)this;
                mortar.palyDial(true, GLVar.town_Hall.transform.localPosition, false);

            }

            //还要初始化一下容量等对象数据
            if (this is SGold_Storage)
            {
                STown.initAllocationGold();
            }
            if (this is SElixir_Storage)
            {
                STown.initAllocationElixir();
            }
            if (this is STroop_Housing)
            {
                STroop_Housing trh = (STroop_Housing)this;
                trh.maxNum = stBuilding.building().HousingSpace;
                // Each barracks re-runs initTrainingCharateInvoke after the housing capacity is
                // updated from the new level.
                foreach (SBarrack bar in GLVar.barracks)
                {
                    bar.initTrainingCharateInvoke();
                }
            }

            if (this is SSpell_Forge || this is SBarrack || this is SAir_Defense || this is SAlliance_Castle || this is SLaboratory
                || this is STown_Hall || this is STroop_Housing || this is SWizard_Tower || this is STesla_Tower || this is SArcher_Tower)
            {
                sRole.ldle();
            }
        }
        else
        {
            // Without an animated role, these subtypes refresh their static image in mainPanel
            // instead.
            if (this is SAlliance_Castle)
            {
                if (!isDrag)
                {
                    isDrag = true;
                    if (arrow != null)
                    {
                        NGUITools.SetActive(arrow.gameObject, true);
                        arrow.init();
                    }
                    if (lvlLabel != null)
                    {
                        NGUITools.SetActive(lvlLabel.gameObject, true);
                    }
                }
                
                UIMainBotAnchor.self.preShowBotView(this);

                SAlliance_Castle stb = (SAlliance_Castle)this;
                stb.setImg(mainPanel);
            }

            if (this is SAir_Defense)
            {
                SAir_Defense ad = (SAir_Defense)this;
                ad.setImg(mainPanel);
            }
            if (this is SArcher_Tower)
            {
                SArcher_Tower at = (SArcher_Tower)this;
                at.setImg(mainPanel);
            }
            if (this is STown_Hall)
            {
                STown_Hall stb = (STown_Hall)this;
                stb.setImg(mainPanel);
            }
            if (this is SBarrack)
            {
                SBarrack bar = (SBarrack)this;
                bar.setImg(mainPanel);
            }
            if (this is STroop_Housing)
            {
                STroop_Housing trh = (STroop_Housing)this;
                trh.setImg(mainPanel);
                trh.maxNum = stBuilding.building().HousingSpace;
                foreach (SBarrack bar in GLVar.barracks)
                {
                    bar.initTrainingCharateInvoke();
                }
            }
            if (this is SLaboratory)
            {
                SLaboratory lb = (SLaboratory)this;
                lb.setImg(mainPanel);
            }
            if (this is SWizard_Tower)
            {
                SWizard_Tower wt = (SWizard_Tower)this;
                wt.setImg(mainPanel);
            }
        }

        //炮塔会隐身，有兵守卫
        if (sRoles.Count > 0)
        {
            // Buildings with defender roles give each existing role the level's
            // DefenderCharacterLvl, or 1 under SCfg.isLowResource. Archer towers then spawn more
            // defenders from the prefab named DefenderCharacter until DefenderCount is reached.
            // The new defenders sit at coordinates from SArcher_Tower.getSoldierCoordinates for
            // the current level.
            string url = building.DefenderCharacter;
            int lv = 1;
            if (!SCfg.isLowResource)
            {
                lv = building.DefenderCharacterLvl;
            }
            int count = building.DefenderCount;
            ArrayList al = SArcher_Tower.getSoldierCoordinates(this.lvl);
            if (this is SArcher_Tower)
            {
                SArcher_Tower at = (SArcher_Tower)this;
                // i continues from the number of existing roles, so only missing defenders are
                // created. E.g. 2 roles with DefenderCount 3 spawns one at coordinate index 2.
                int i = 0;
                foreach (SRole role in sRoles)
                {
                    role.lev = lv;
                    at.palyDial2();
                    i++;
                }
                for (; i < count; i++)
                {
                    GameObject obj = Utl.cloneRes("ui/prefab/"+url);
                    if (obj != null)
                    {
                        MovieClipBehaviour movieClip = STown.cloneRes(obj, mainPanel.transform).GetComponent<MovieClipBehaviour>();
                        SRole role = obj.AddComponent<SRole>();
                        obj.transform.localPosition = (Vector3)al[i];
                        role.init(lv, null, null, this, false);
                        sRoles.Add(role);
                        at.palyDial(GLVar.town_Hall.transform.localPosition);
                    }
                }
                
            }
            if(this is SWizard_Tower)
            {
                SWizard_Tower wt = (SWizard_Tower)this;
                foreach (SRole role in sRoles)
                {
                    role.lev = lv;
                    wt.palyDial2();
                }
            }
        }

        // Progress bar and timer are hidden, and the labels drop 30 units below their construction
        // positions, the same offset cancel() uses.
        progressBar.hide();
        NGUITools.SetActive(timeLabel.gameObject, false);
        // Only a first build adds the building to defense.buildings.
        if (!IsUp)
        {
            defense.buildings.Add(this);
        }
        isBuildState = false;

        lvlLabel.transform.localPosition = lvlXY - new Vector3(0, 30, 0);
        nameLabel.transform.localPosition = nameXY - new Vector3(0, 30, 0);

        //==================================墙修复

        if (this is Wall)
        {
            // A finished new wall at once places another wall on the next tile, if
            // UIDataUtil.isCanAddNewObject allows it, and stores this tile in
            // GLVar.historicalCoordinates. An upgraded wall switches to the sprite set stored for
            // its new level in Wall.wallResources and resets its scale tween.
            if (!IsUp)
            {
                bool b = UIDataUtil.isCanAddNewObject(building);
                if (b)
                {
                    Vector2 next = STown.getNextXY(mapXY, tiled._num);
                    GLVar.historicalCoordinates = mapXY;
                    STown.self.addBuild(building, next);
                }
            }
            else
            {
                WallResources wr = (WallResources)Wall.wallResources[stBuilding.lvl];
                if (wr != null)
                {
                    UISprite us = mainPanel.transform.Find("mainSprite").GetComponent<UISprite>();
                    us.spriteName = wr.mainSpriteNone;
                    us.gameObject.transform.localPosition = wr.mainSpriteNoneP;
                    us.gameObject.transform.localScale = wr.mainSpriteNoneX;
                    wallScript.init(this, WallScript.Type.init);

                    twScale.from = mainPanel.transform.localScale * 1.2f;
                    twScale.to = mainPanel.transform.localScale;
                }
            }
        }
        

        // Worker huts are skipped because addBuildingState assigns them no builder. If
        // reservations wait and UIDataUtil.isEnoughOrderNotReservartion agrees, the builder moves
        // on through executiveAppointment. Otherwise it walks home and the current-builder count
        // is updated.
        if (!(this is SWorker_Building))
        {
            if (GLVar.reservationUnits.Count > 0)
            {
                if (UIDataUtil.isEnoughOrderNotReservartion())
                {
                    executiveAppointment();

                }
            }
            else
            {
                goHome();
                STown.stUser.setLoadCurBuilder(-1,false);
            }
        }

        //采集器要开启采集任务
        if (building.ProducesResource != string.Empty)
        {
            if (!IsUp)//新建生产建筑
            {
                //添加新的采集工厂
                StResourceFactory rf = new StResourceFactory();
                rf.clientId = stBuilding.id;
                rf.lastHarvestDate = Toolkit.DateEx.newDateLong();
                rf.lastUpgradeDate = Toolkit.DateEx.newDateLong();
                rf.upgradeCompleteDate = Toolkit.DateEx.newDateLong();
                StorageStruct.my.resourceFactorys.Add(rf);
            }
            else
            {
                //升级建筑
                StResourceFactory stRF = StorageStruct.my.getresourceFactorys(stBuilding.id);
                if (stRF != null)
                {
                    stRF.upgradeCompleteDate = Toolkit.DateEx.newDateLong();
                }
            }

            // When the player's store is full (GLVar.maxGold or maxElixir), the collector shows
            // the storage-full state instead of starting its timers.
            if (this is SGold_Mine)
            {
                if (!GLVar.goldMines.Contains(this))
                {
                    GLVar.goldMines.Add(this);
                }
                if (!GLVar.maxGold)
                {
                    resourcesTask();
                }
                else
                {
                    showStorageFill();
                }
            }
            if (this is SElixir_Pump)
            {
                if (!GLVar.elixirPumps.Contains(this))
                {
                    GLVar.elixirPumps.Add(this);
                }
                if (!GLVar.maxElixir)
                {
                    resourcesTask();
                }
                else
                {
                    showStorageFill();
                }
            }
        }

        // First build: register in the same shared lists that initBuilding fills at load, and
        // switch defence dials on. A new worker hut can send its builder straight to a waiting
        // reservation.
        if (!IsUp)
        {
            if (this is SGold_Storage)
            {
                GLVar.goldStorages.Add(this);
                STown.initAllocationGold();
            }
            if (this is SElixir_Storage)
            {
                GLVar.elixirStorages.Add(this);
                STown.initAllocationElixir();
            }
            if (building.MaxStoredDarkElixir > 0)
            {
                GLVar.darkElixirStorages.Add(this);
            }
            if (this is STroop_Housing)
            {
                STroop_Housing trh = (STroop_Housing)this;
                GLVar.troopHousings.Add(this);
            }
            if (this is SMortar)
            {
                GLVar.mortars.Add(this);
                SMortar mortar = (SMortar)this;
                mortar.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
            if (this is SCannon)
            {
                GLVar.cannons.Add(this);
                SCannon cannon = (SCannon)this;
                cannon.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
            if (this is SBow)
            {
                GLVar.bows.Add(this);
                SBow cannon = (SBow)this;
                cannon.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
            if (this is SArcher_Tower)
            {
                GLVar.archer_Towers.Add(this);
                SArcher_Tower at = (SArcher_Tower)this;
                at.palyDial(GLVar.town_Hall.transform.localPosition);
            }
            if (this is SWizard_Tower)
            {
                GLVar.wizard_Towers.Add(this);
                SWizard_Tower wt = (SWizard_Tower)this;
                wt.palyDial(GLVar.town_Hall.transform.localPosition);
            }
            if (this is SWorker_Building)
            {
                GLVar.workers.Add(this);
                SWorker_Building wb = (SWorker_Building)this;
                NGUITools.SetActive(wb.movie.gameObject, true);
                //派遣工人
                if (GLVar.reservationUnits.Count > 0 && UIDataUtil.isEnoughOrderNotReservartion())
                {
                    executiveAppointment(true);
                }
            }
        }

        // Barracks, laboratory and spell forge restart their timers from the current time. Only a
        // new one creates its local data first; e.g. a new barracks gets a StCharacterFactory with
        // cooldown 0 and an empty item list.
        if (this is SBarrack)
        {
            SBarrack barrack = (SBarrack)this;
            if (!IsUp)
            {
                GLVar.barracks.Add(this);
                StCharacterFactory scf = new StCharacterFactory();
                scf.cooldown = 0;
                scf.userBuildingId = stBuilding.id;
                scf.items = new ArrayList();
                StorageStruct.my.characterFactorys.Add(scf);

                barrack.initLocalData();
            }
            barrack._uade.StCF.cooldown = Toolkit.DateEx.newDateLong();
            barrack.initTrainingCharateInvoke();
        }

        if (this is SLaboratory)
        {
            GLVar.laboratory = (SLaboratory)this;
            SLaboratory lb = (SLaboratory)this;
            if (!IsUp)
            {
                lb.initData();
            }
            lb._uade.StLF.upgradeDate = Toolkit.DateEx.newDateLong();
            lb.initLaboratoryInvoke();
        }

        if (this is SSpell_Forge)
        {
            SSpell_Forge sf = (SSpell_Forge)this;
            GLVar.spell_Forge = (SSpell_Forge)this;
            if (!IsUp)
            {
                sf.initSpellForgeData();
            }
            sf._uade.StSF.cooldown = Toolkit.DateEx.newDateLong();
            sf.initMakingSpellInvoke();
        }

        // Plays the fence's finishing animation instead of destroying it. After that IsUp becomes
        // true, so later calls treat the building as built.
        restoreBuildingState(true);

        IsUp = true;
        // Town hall smoke and spell forge water are re-evaluated after IsUp has changed.
        if (this is STown_Hall)
        {
            STown_Hall sth = (STown_Hall)this;
            sth.controlSmoke();
        }
        if(this is SSpell_Forge)
        {
            SSpell_Forge sf = (SSpell_Forge)this;
            sf.controlWater();
        }
        
        //建造完成音阿
        Database.Effect de = data.DEffects.getByName("Building Ready");
        if (de != null)
        {
            Utl.playAudio(de.Sound,0.2f);

        }
		 UIPMyAnchor.self.initVisitSelfView();
    }
    /// <summary>
    /// Hands this building's builder to a hut chosen by getSleepWorKer(false). The worker walks to
    /// the hut's door and workerHome runs on arrival. sfWorker is cleared at once, so a second call
    /// does nothing.
    /// </summary>
    void goHome()
    {
        if (sfWorker != null)
        {
            SWorker_Building w = SWorker_Building.getSleepWorKer(false);
            w._Idle = true;
            w.sfWorker = sfWorker;
            sfWorker.goHome(w.door.transform.position, workerHome);
            sfWorker.worker_Building = w;
            sfWorker = null;
        }
    }
    /// <summary>
    /// Arrival callback. It drops the worker from GLVar.characters, marks its hut asleep, ends the
    /// work and destroys the worker object. If this building was deactivated in the meantime, the
    /// building goes back to the STown pool now that its builder has left.
    /// </summary>
    void workerHome(object obj)
    {
        SFWorker sfw = ((MonoBehaviour)obj).GetComponent<SFWorker>();
        if (GLVar.characters.Contains(sfw))
        {
            GLVar.characters.Remove(sfw);
        }
        if (sfw != null)
        {
            sfw.worker_Building.sfWorker = null;
            sfw.worker_Building.sleep = true;
            sfw.finishWork();
            GameObject.Destroy(sfw.gameObject);
            sfw = null;
        }
        if(!gameObject.activeSelf)
            STown.self.returnObject(this);
    }

    /// <summary>
    /// Aborts construction or an upgrade. It stops the tick, clears cooldown and reservation, and
    /// removes the building from both work queues. A first build is removed completely; an upgrade
    /// gets its pre-upgrade art back and restarts the timers that updateBuildingState stopped.
    /// Either way the freed builder goes to the next reservation or home, and the fence is
    /// destroyed through restoreBuildingState(false).
    /// </summary>
    public void cancel()
    {
        Database.Building building = stBuilding.building();
        CancelInvoke("setSchedule");
        isBuildState = false;
        stBuilding.cooldown = 0;
        stBuilding.isReservation = false;
        if (GLVar.reservationUnits.Contains(this))
        {
            GLVar.reservationUnits.Remove(this);
        }
        if (GLVar.buildUnits.Contains(this))
        {
            GLVar.buildUnits.Remove(this);
        }
        progressBar.hide();
        NGUITools.SetActive(timeLabel.gameObject, false);
        lvlLabel.transform.localPosition = lvlXY - new Vector3(0, 30, 0);
        nameLabel.transform.localPosition = nameXY - new Vector3(0, 30, 0);

        if (!IsUp)
        {
            GLVar.selectedUnit = null;

            // The occupied tiles are freed before the object is pooled and its record and defence
            // entry are removed.
            STown.emptyLattice(poor(nowXY, initXY), tiled._num, this);

            STown.self.returnObject(this);
            StorageStruct.my.buildings.Remove(stBuilding);
            defense.buildings.Remove(this);
        }
        else
        {
            //取消升级时，则还原原有的状态
            if (sRole != null && sRole._movieClip != null)
            {

                // Same fixed-level art choice as in complete(). Otherwise the unchanged stored
                // level is used, because a cancelled upgrade never incremented it.
                if (SCfg.isReduceResource)
                {
                    int lev = 1;
                    if (this is SMortar)
                    {
                        lev = 7;
                    }
                    if (this is SBow)
                    {
                        lev = 2;
                    }
                    if (this is SCannon)
                    {
                        lev = 7;
                    }
                    if (this is SElixir_Pump)
                    {
                        lev = 9;
                    }
                    if (this is SElixir_Storage)
                    {
                        lev = 11;
                    }
                    if (this is SGold_Mine)
                    {
                        lev = 10;
                    }
                    if (this is SGold_Storage)
                    {
                        lev = 11;
                    }
                    if (this is STesla_Tower)
                    {
                        lev = 5;
                    }
                    if (this is SSpell_Forge)
                    {
                        lev = 5;
                    }
                    sRole.lev = lev;
                }
                else
                {
                    sRole.lev = stBuilding.lvl;
                }

                if (this is SGold_Mine)
                {
                    sRole._movieClip.movieClip.setSymbolName("Work_" + stBuilding.lvl);
                }


                if (this is SElixir_Pump)
                {
                    sRole._movieClip.movieClip.setSymbolName("Work_" + stBuilding.lvl);
                }

                if (this is SCannon)
                {
                    SCannon cannon = (SCannon)this;
                    cannon.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
                }
                if (this is SMortar)
                {
                    SMortar mortar = (SMortar)this;
                    mortar.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
                }

                
                //还要初始化一下容量等对象数据
                if (this is SGold_Storage)
                {
                    STown.initAllocationGold();
                }
                if (this is SElixir_Storage)
                {
                    STown.initAllocationElixir();
                }

                if (this is SSpell_Forge || this is SBarrack || this is SAir_Defense || this is SAlliance_Castle || this is SLaboratory
                    || this is STown_Hall || this is STroop_Housing || this is SWizard_Tower || this is STesla_Tower || this is SArcher_Tower)
                {
                    sRole.ldle();
                }
            }
            //采集工厂升级时，则重新开启采集任务
            if (building.ProducesResource != string.Empty)
            {
                resourcesTask();
            }

            if (this is SSpell_Forge)
            {
                SSpell_Forge sf = (SSpell_Forge)this;
                GLVar.spell_Forge = (SSpell_Forge)this;
                sf._uade.StSF.cooldown = Toolkit.DateEx.newDateLong();
                sf.initMakingSpellInvoke();
            }
            if (this is SLaboratory)
            {
                GLVar.laboratory = (SLaboratory)this;
                SLaboratory sl = (SLaboratory)this;
                sl._uade.StLF.upgradeDate = Toolkit.DateEx.newDateLong();
                sl.initLaboratoryInvoke();
            }
            if (this is SBarrack)
            {
                SBarrack barrack = (SBarrack)this;
                barrack._uade.StCF.cooldown = Toolkit.DateEx.newDateLong();
                barrack.initTrainingCharateInvoke();
            }
        }

        // The freed builder goes to the next reservation if
        // UIDataUtil.isEnoughOrderNotReservartion allows it; otherwise it walks home.
        if (GLVar.reservationUnits.Count > 0)
        {
            if (UIDataUtil.isEnoughOrderNotReservartion())
            {
                executiveAppointment();
            }
        }
        else
        {
            goHome();
        }

        if (this is STown_Hall)
        {
            STown_Hall sth = (STown_Hall)this;
            sth.controlSmoke();
        }
        if (this is SSpell_Forge)
        {
            SSpell_Forge sf = (SSpell_Forge)this;
            sf.controlWater();
        }

        restoreBuildingState(false);
    }



    public override void doAttack() { _doAttack(); }
    public override void doSearchTargert() { _doSearchTargert(); }
    public override void onBeTarget(SFUnit unit) { _onBeTarget(unit); }
    public override void onRelieve() { _onRelieve(); }
    /// <summary>
    /// Records the destruction. For anything but a wall, it recomputes the destruction rate from
    /// the remaining building count and derives stars. 100% gives 3. At 50% or more it gives 2 with
    /// the town hall down, else 1. Below 50% it gives 1 only with the town hall down. Stars only
    /// ever rise, and each newly earned star pays its share of the attack's loot points.
    /// </summary>
    public override void onDead()
    {
        //被攻击死亡，则记录被摧毁的建筑物
        FData.addDestroyBuilding(this);

        if (this is STown_Hall)
        {
            // Town hall loss is kept in a static, so every later kill counts it for stars.
            STown.stownDead = true;
        }
        if (!(this is Wall))
        {
            STown.nowBuildingCount--;
            int rate = (int)((1 - STown.nowBuildingCount / STown.buildingCount) * 100);
            // Clamped so every kill reports at least 1 and never above 100.
            rate = rate < 1 ? 1 : rate;
            rate = rate > 100 ? 100 : rate;
            if (GLVar.currMode == GLVar.Mode.fight)
            {
                StorageStruct.attLoot.attRate = rate;
                FData.attackSchedule(rate / 100.0);
            }

            int star = 0;
            if (rate >= 100)
            {
                star = 3;
            }
            else if (rate >= 50)
            {
                if (STown.stownDead)
                {
                    if (!STown.stUser.isPVE)
                    {
                        // Reaching 2 stars with the town hall down also drives a user task, except
                        // in PVE.
                        UserTask.driveTask(10, System.Convert.ToString(stBuilding.building().GID), 1);
                    }
                    star = 2;
                }
                else
                {
                    star = 1;
                }
            }
            else
            {
                if (STown.stownDead)
                {
                    star = 1;
                }
            }

            if (star > FData.star && GLVar.currMode == GLVar.Mode.fight)
            {
                // Points are paid in thirds of lootPoint for each new star. o uses the star count
                // from before FData.star is overwritten. When the third star comes after earlier
                // ones, the payout is the remainder, so the total reaches lootPoint exactly. E.g.
                // lootPoint 100 and a jump from 1 to 3 stars: o = 33, rtn = 100 - 33 = 67 instead
                // of (int)(100 * 2/3.0) = 66.
                int sc = star - FData.star;
                int rtn = (int)(StorageStruct.attLoot.lootPoint * (sc / 3.0));
                int o = (int)(StorageStruct.attLoot.lootPoint * (FData.star / 3.0));
                FData.star = star;
                if (star >= 3 && sc != 3)
                {
                    rtn = StorageStruct.attLoot.lootPoint - o;
                }
                FData.attackGetPoint(sc, rtn);
            }

            Database.Building building = stBuilding.building();
            // The level's DestructionXP floats above the building and is added to the attack's
            // experience.
            int exp = building.DestructionXP;
            if (exp > 0)
            {
                GameObject obj = Utl.cloneRes("ui/prefab/Drift");
                Drift drift = STown.cloneRes(obj, base.transform).GetComponent<Drift>();
                drift.showDrift(Drift.Type.Exp, exp.ToString());
                FData.attackGetPoint(0, 0, exp);
                FData.exp += exp;
            }

            // In PVE, a level that already holds at least one star gives no hero bonus. Otherwise
            // a hero that destroys the town hall gains 5 times the destruction experience; e.g. 10
            // gives 50.
            bool isPVE = STown.stUser.isPVE;
            bool isAdd = true;
            if (isPVE)
            {
                int ns = StorageStruct.my.getMyNPCStarNumById(STown.stUser.id);
                if (ns >= 1)
                {
                    isAdd = false;
                }
            }

            if (this is STown_Hall && attacker is SFHero && exp > 0 && isAdd)
            {
                int heroExp = 5 * exp;
                SFHero hero = (SFHero)attacker;
                hero.addHeroExp(heroExp);
            }

            // Replays refresh the rate and star display after each kill.
            if (GLVar.currMode == GLVar.Mode.playBack)
            {
                UIPReplayAttack.self.refreshTopLeftView(rate, FData.star);
            }
        }

        _onDead();
    }
    /// <summary>
    /// Scales damage against max hit points raised by the same clan effect as in initBuilding. It
    /// updates the life bar and calls onDead at zero. The damage fraction then goes to bePlunder.
    /// E.g. 200 damage on a 1250-point building gives proportion 0.16.
    /// </summary>
    public override void onHurt(SFUnit attacker, float hurt, bool isSpell = false)
    {
        if (stBuilding == null)
        {
            return;
        }

        Database.Building building = stBuilding.building();
        if (isDead || building == null)
        {
            return;
        }

        float bhp = building.Hitpoints;
        int godHP = UIDataUtil.getClanGodEffectVal(STown.stUser, 4);
        if (godHP >= 0)
        {
            bhp = bhp * (1 + godHP / 100f);
        }


        float proportion = hurt / bhp;
        currHitpoints -= hurt;
        if (building != null)
        {
            setLifeBar(currHitpoints / bhp);
        }
        if (currHitpoints <= 0)
        {

            // The spell flag and attacker are stored before onDead so it can read them.
            this.isSpell = isSpell;
            this.attacker = attacker;
            onDead();
        }

        // Plunder runs after onDead. If isDead is set by then, bePlunder hands over all remaining
        // stock.
        bePlunder(proportion);
    }
    /// <summary>
    /// Moves the hurt fraction of this building's stock into the attack's loot: resources *
    /// proportion plus the carried fraction, truncated and capped at what remains. It then updates
    /// storage or pump art by fill level and spawns one collect effect sized by fill. Buildings
    /// that hold nothing leave both amounts at 0 and only reset plunderType to 0.
    /// </summary>
    public void bePlunder(float proportion)
    {


        plunderType = 0;
        float gold = 0;
        float elixir = 0;
        int rgold = 0;
        int relixir = 0;

        float allCount = 0;
        float nowCount = 0;

        Database.Building building = stBuilding.building();

        if (this is SGold_Mine)
        {
            SGold_Mine mine = (SGold_Mine)this;
            // E.g. resources 1000, proportion 0.16 and carry 0.3 give 160.3; rgold is 160 and 0.3
            // is carried again.
            gold = mine.resources * proportion + gold2;
            gold2 = 0;
            rgold = (int)gold;
            if (rgold < gold)
            {
                gold2 = gold - rgold;
            }

            //丢失剩余资源
            if (mine.nowResources >= rgold && !isDead)
            {
                mine.nowResources -= rgold;
            }
            else
            {
                // When less remains than the computed share, or the building is dead, the loot
                // becomes whatever is left and the stock drops to 0. E.g. 50 left and a share of
                // 160 gives 50.
                rgold = (int)mine.nowResources;
                mine.nowResources = 0;
            }


            nowCount = mine.nowResources;
            allCount = building.ResourceMax;

            plunderType = 1;
        }
        if (this is SGold_Storage)
        {
            SGold_Storage mine = (SGold_Storage)this;
            gold = mine.resources * proportion + gold2;
            gold2 = 0;
            rgold = (int)gold;
            if (rgold < gold)
            {
                gold2 = gold - rgold;
            }

            //丢失剩余资源
            if (mine.nowResources >= rgold && !isDead)
            {
                mine.nowResources -= rgold;
            }
            else
            {
                rgold = (int)mine.nowResources;
                mine.nowResources = 0;
            }


            nowCount = mine.nowResources;
            allCount = mine.maxResources;

            plunderType = 1;
        }
        if (this is SElixir_Pump)
        {
            SElixir_Pump mine = (SElixir_Pump)this;
            elixir = mine.resources * proportion + elixir2;
            elixir2 = 0;
            relixir = (int)elixir;
            if (relixir < elixir)
            {
                elixir2 = elixir - relixir;
            }

            //丢失剩余资源
            if (mine.nowResources >= relixir && !isDead)
            {
                mine.nowResources -= relixir;
            }
            else
            {
                relixir = (int)mine.nowResources;
                mine.nowResources = 0;
            }


            nowCount = mine.nowResources;
            allCount = mine.maxResources;


            plunderType = 2;
        }

        if (this is SElixir_Storage)
        {
            SElixir_Storage mine = (SElixir_Storage)this;
            elixir = mine.resources * proportion + elixir2;
            elixir2 = 0;
            relixir = (int)elixir;
            if (relixir < elixir)
            {
                elixir2 = elixir - relixir;
            }

            //丢失剩余资源
            if (mine.nowResources >= relixir && !isDead)
            {
                mine.nowResources -= relixir;
            }
            else
            {
                relixir = (int)mine.nowResources;
                mine.nowResources = 0;
            }


            nowCount = mine.nowResources;
            allCount = mine.maxResources;

            plunderType = 2;
        }

        // The town hall holds both resources and is plundered for each in turn. Its fill fraction
        // is the sum of both stocks over the sum of both capacities.
        if (this is STown_Hall)
        {
            STown_Hall mine = (STown_Hall)this;

            gold = mine.gold_resources * proportion + gold2;
            gold2 = 0;
            rgold = (int)gold;
            if (rgold < gold)
            {
                gold2 = gold - rgold;
            }
            //丢失剩余资源
            if (mine.now_gold_Resources >= rgold && !isDead)
            {
                mine.now_gold_Resources -= rgold;
            }
            else
            {
                rgold = (int)mine.now_gold_Resources;
                mine.now_gold_Resources = 0;
            }


            elixir = mine.elixir_resources * proportion + elixir2;
            elixir2 = 0;
            relixir = (int)elixir;
            if (relixir < elixir)
            {
                elixir2 = elixir - relixir;
            }
            //丢失剩余资源
            if (mine.now_elixir_Resources >= relixir && !isDead)
            {
                mine.now_elixir_Resources -= relixir;
            }
            else
            {
                relixir = (int)mine.now_elixir_Resources;
                mine.now_elixir_Resources = 0;
            }

            nowCount = (float)(mine.now_elixir_Resources + mine.now_gold_Resources);
            allCount = building.MaxStoredElixir + building.MaxStoredGold;

            plunderType = 3;
        }


        // Stays -1 unless a gold storage, elixir storage or pump lost something. It then holds the
        // remaining fill fraction used to pick the art.
        float num = -1;
        if (rgold > 0)
        {
            if (this is SGold_Storage)
            {
                SGold_Storage sgs = (SGold_Storage)this;
                num = sgs.nowResources / sgs.maxResources;
            }
            FData.addRobResourceitem(this, rgold, "Gold");
            if (GLVar.currMode == GLVar.Mode.fight)
            {
                StorageStruct.attLoot.attGetGold += rgold;
            }
        }
        if (relixir > 0)
        {
            if (this is SElixir_Storage)
            {
                SElixir_Storage ses = (SElixir_Storage)this;
                num = ses.nowResources / ses.maxResources;
            }
            if (this is SElixir_Pump)
            {
                SElixir_Pump ep = (SElixir_Pump)this;
                num = ep.nowResources / ep.maxResources;
            }
            FData.addRobResourceitem(this, relixir, "Elixir");
            if (GLVar.currMode == GLVar.Mode.fight)
            {
                StorageStruct.attLoot.attGetElixir += relixir;
            }
        }

        if (num > -1)
        {
            string str = string.Empty;
            // Storages: at least 0.9 is full, at least 0.6 is percent60, at least 0.3 is
            // percent30, else percent10. Pumps: up to 0.3 is Work, up to 0.6 is Half, else Full.
            // E.g. a storage at 0.45 shows percent30.
            if(this is SGold_Storage || this is SElixir_Storage)
            {
                str = "percent10";
                if (num >= 0.9f)
                {
                    str = "full";
                }
                else if (num >= 0.6f)
                {
                    str = "percent60";
                }
                else if (num >= 0.3f)
                {
                    str = "percent30";
                }
            }

            

            if (this is SElixir_Pump)
            {
                str = "Full";
                if (num <= 0.3f)
                {
                    str = "Work";
                }
                else if (num <= 0.6f)
                {
                    str = "Half";
                }
                else
                {
                    str = "Full";
                }
            }

            if (str != null)
            {
                sRole.storage(str);
            }
        }

        // The effect prefab number comes from getEffectNum on remaining stock over capacity; e.g.
        // a mine left with 700 of 1000 spawns coin3. The effect is tilted by -90 degrees about X
        // after it is parented to the building.
        if (plunderType == 1 || plunderType == 3)
        {
            if(showGold && rgold >0)
            {
                GameObject obj = null;
                FPublic.playSound2("sfx/coins_collect_01");
                obj = Utl.cloneRes("buildings/Collect Gold/coin" + getEffectNum(nowCount, allCount));
                showGold = false;
                STown.cloneRes(obj, gameObject.transform);
                obj.transform.localEulerAngles -= new Vector3(90, 0, 0);

                Invoke("sfx_showGold", 1.3f);
            }
        }
        if (plunderType == 2 || plunderType == 3)
        {
            if(showElixir && relixir > 0)
			{
                GameObject obj = null;
                FPublic.playSound2("sfx/elixir_collect_02");
                obj = Utl.cloneRes("buildings/Collect Elixir/eli" + getEffectNum(nowCount, allCount));
                showElixir = false;
                STown.cloneRes(obj, gameObject.transform);
                obj.transform.localEulerAngles -= new Vector3(90, 0, 0);

                Invoke("sfx_showElixir", 1.2f);
            }
        }

    }
	
	/// <summary>
	/// Both resets are called by name through Invoke in bePlunder, so renaming them breaks the
	/// reset.
	/// </summary>
	public void sfx_showGold(){
		showGold = true;
	}
	
	public void sfx_showElixir(){
		showElixir = true;
	}

    public override void onNear() { _onNear(); }
    public override void onSight() { _onSight(); }
    public override void onTick() { _onTick(); }


    //获取小时产量
    public int getResourcesYield()
    {
        Database.Building building = stBuilding.building();
        double num = 0;
        if (building != null)
        {
            double temp = 0;
            double hour = 0;
            int RPH = building.ResourcePerHour;
            int godRG = UIDataUtil.getClanGodEffectVal(STown.stUser, 5);
            if (godRG >=0)
            {
                RPH = (int)(RPH * (1+godRG/100f));
            }

            int RM = building.ResourceMax;

            long now = Toolkit.DateEx.newDateLong();
            StResourceFactory stRF = STown.stUser.getresourceFactorys(stBuilding.id);
            if (stRF != null)
            {
                long lastHarvestDate = stRF.lastHarvestDate;
                long lastUpgradeDate = stRF.lastUpgradeDate;
                long upgradeCompleteDate = stRF.upgradeCompleteDate;
                long speedBegin = stRF.speedBegin;
                long speedEnd = stRF.speedEnd;
                // Accrual never starts before the last upgrade completed.
                if (lastHarvestDate < upgradeCompleteDate)
                {
                    lastHarvestDate = upgradeCompleteDate;
                }

                if (stBuilding.cooldown == 0 && stBuilding.lvl>0)
                {
        
                    // Worked example at 100 per hour: last harvest at 0 h, boost from 1 h to 3 h,
                    // now 4 h. That gives 1 h * 100 + 2 h * 200 + 1 h * 100 = 600, then the
                    // ResourceMax cap.
                    if (lastHarvestDate < speedEnd)
                    {
                        if (speedBegin > lastHarvestDate)
                        {
                            temp = speedBegin - lastHarvestDate;
                            hour = temp / 3600000d;
                            num += hour * RPH;
                        }

                        if (now > speedEnd)
                        {
                            if (speedBegin > lastHarvestDate)
                            {
                                temp = speedEnd - speedBegin;
                                hour = temp / 3600000d;
                                num += hour * RPH * 2;
                            }
                            else
                            {
                                temp = speedEnd - lastHarvestDate;
                                hour = temp / 3600000d;
                                num += hour * RPH * 2;
                            }
                            temp = now - speedEnd;
                            hour = temp / 3600000d;
                            num += hour * RPH;
                        }
                        else
                        {
                            if (speedBegin > lastHarvestDate)
                            {
                                temp = now - speedBegin;
                                hour = temp / 3600000d;
                                num += hour * RPH * 2;
                            }
                            else
                            {
                                temp = now - lastHarvestDate;
                                hour = temp / 3600000d;
                                num += hour * RPH * 2;
                            }
                        }
                    }
                    else
                    {
                        // The boost ended before the last harvest, so the whole interval counts at
                        // the plain rate.
                        temp = now - lastHarvestDate;
                        hour = temp / 3600000d;
                        num += hour * RPH;
                    }
                    
                }

                num = num > RM ? RM : num;
                num = num < 0 ? 0 : num;
            }
        }
        return (int)num;

    }

    /// <summary>
    /// Collects the accrued yield in normal mode. For mines and pumps the amount is capped so the
    /// player's total stays within the maximum. lastHarvestDate is reset to now, so accrual
    /// restarts from this moment. The totals change by resource type, an effect and a floating
    /// number appear, the server gets the amount and the new totals, and resourcesTask reschedules
    /// the icons.
    /// </summary>
    public void chargeResources()
    {

        if (GLVar.currMode != GLVar.Mode.normal)
        {
            return;
        }
        StResourceFactory stRF = StorageStruct.my.getresourceFactorys(stBuilding.id);
        if (stRF != null)
        {
            
            int num = getResourcesYield();
            if (this is SGold_Mine)
            {
                double cnum = num + StorageStruct.my.gold;
                if (cnum > StorageStruct.my.getMaxGold())
                {
                    // E.g. 800 gold of free space and 1000 accrued collects 800.
                    num = StorageStruct.my.getMaxGold() - StorageStruct.my.gold;
                }
            } 
            if (this is SElixir_Pump)
            {
                double cnum = num + StorageStruct.my.elixir;
                if (cnum > StorageStruct.my.getMaxElixir())
                {
                    num = StorageStruct.my.getMaxElixir() - StorageStruct.my.elixir;
                }
            }

            stRF.lastHarvestDate = Toolkit.DateEx.newDateLong();
            Database.Building building = stBuilding.building();
            int max = 0;
            GameObject obj = null;
            // For gold and elixir, the effect size compares the amount with ResourceMax. Dark
            // elixir always uses the smallest elixir effect.
            switch (building.ProducesResource)
            {
                case "Gold":
                    max = building.ResourceMax;
                    FPublic.playSound2("sfx/coins_collect_01");
                    obj = Utl.cloneRes("buildings/Collect Gold/coin" + getEffectNum(num, max));
                    STown.stUser.changeGoldWithMaxMin(num, STown.stUser.getMaxGold());
                    STown.initAllocationGold();
                    break;
                case "Elixir":
                    max = building.ResourceMax;
                    FPublic.playSound2("sfx/elixir_collect_02");
                    obj = Utl.cloneRes("buildings/Collect Elixir/eli" + getEffectNum(num, max));
                    STown.stUser.changeElixirWithMaxMin(num, STown.stUser.getMaxElixir());
                    STown.initAllocationElixir();
                    break;
                case "DarkElixir":
                    obj = Utl.cloneRes("buildings/Collect Elixir/eli1");
                    StorageStruct.my.changeDarkElixirWithMax(num, 0);
                    break;
            }
            STown.cloneRes(obj, gameObject.transform);
            obj.transform.localEulerAngles -= new Vector3(90, 0, 0);

            GameObject onj = Utl.cloneRes("ui/prefab/Drift");
            Drift dft = STown.cloneRes(onj, base.transform).GetComponent<Drift>();
            // The floating number is shown only for gold mines and elixir pumps.
            if (this is SGold_Mine)
            {
                dft.showDrift(Drift.Type.Gold, num.ToString());
            }
            if (this is SElixir_Pump)
            {
                dft.showDrift(Drift.Type.Elixir, num.ToString());
            }
			 UIPMyAnchor.self.initVisitSelfView();
            Net.Client().harvestResource(stBuilding.id, num, StorageStruct.my.gold, StorageStruct.my.elixir,StorageStruct.my.darkElixir);
            
            resourcesTask();
        }
    }

    /// <summary>
    /// Tween callback that hides the label the tween ran on, if there is one.
    /// </summary>
    void callChargeResources(UITweener tween)
    {
        UILabel lb = tween.GetComponent<UILabel>();
        if (lb != null)
        {
            NGUITools.SetActive(lb.gameObject, false);
        }
    }

    /// <summary>
    /// 资源采集
    /// </summary>
    public void resourcesTask()
    {
        // Nothing is scheduled while storage-full is shown, the building is broken or under
        // construction, or outside normal mode. From the current yield and the hourly rate it
        // times when the collect icon appears (ResourceIconLimit) and when the building is full
        // (ResourceMax). Each time is whole seconds plus one, through Invoke.
        if (panelCharge.stateType == Panel_Charge.Type.StorageFill || regen 
            || stBuilding.cooldown  > 0 ||  GLVar.currMode != GLVar.Mode.normal)
        {

            return;
        }
        if (!(this is SGold_Mine || this is SElixir_Pump))
        {
            return;
        }
		StResourceFactory stRF = STown.stUser.getresourceFactorys(stBuilding.id);
		if(stRF==null){
			return;
		}
        Database.Building building = stBuilding.building();
        double count = getResourcesYield();
        double speed = building.ResourcePerHour;
        long lastHarvestDate = stRF.speedBegin;
        long upgradeCompleteDate = stRF.speedEnd;
        long now = Toolkit.DateEx.newDateLong();
        // The locals hold speedBegin and speedEnd. Inside the window the rate doubles, and the
        // method reruns itself when the window ends so both timers are recomputed at the normal
        // rate.
        if (lastHarvestDate <= now && now <= upgradeCompleteDate)
        {
            speed = speed * 2;
            CancelInvoke("resourcesTask");
            // E.g. 4500 ms left in the window gives a delay of ceil(4.5) = 5 s.
            int delay = Mathf.CeilToInt((upgradeCompleteDate - now) / 1000f);
            Invoke("resourcesTask", delay);
        }

        int iResources = building.ResourceIconLimit;
        int iMax = building.ResourceMax;


        if (count < iMax)
        {
            // Units per second: hourly rate / 3 600 000 ms * 1000. E.g. 360 per hour gives 0.1 per
            // second; 20 units short of the icon limit is 200 s, so showCharge runs after 201 s.
            double ses = speed / 3600000d * 1000;
            double num = 0;
            float time = 0;
            float time1 = 0;

            if (count < iResources)
            {
                CancelInvoke("showCharge");

                num = iResources - count;

                time = (float)(num / ses);
                time1 = Mathf.CeilToInt(time) + 1;
                // Below the icon limit the role animates as working and the icon stays hidden
                // until showCharge fires.
                sRole.work();
                panelCharge.hideCharge();
                Invoke("showCharge", time1);
            }
            else
            {
                showCharge();
            }

            num = iMax - count;

            time = (float)(num / ses);
            time1 = Mathf.CeilToInt(time) + 1;

            CancelInvoke("showChargeFill");
            Invoke("showChargeFill", time1);
        }
        else
        {
            showChargeFill();
        }
    }
    /// <summary>
    /// Stops both pending icon timers; updateBuildingState calls this before an upgrade starts.
    /// </summary>
    public void CancelCharge()
    {
        CancelInvoke("showCharge");
        CancelInvoke("showChargeFill");
    }
    /// <summary>
    /// Shows the collect icon; a pump's role shows its half state and a mine's role keeps working.
    /// </summary>
    public void showCharge()
    {
        panelCharge.showCharge();

        if (this is SElixir_Pump)
        {
            sRole.half();

        }
        if (this is SGold_Mine)
        {
            sRole.work();

        }
    }
    /// <summary>
    /// Full: the icon switches to its full state, a pump's role shows full and a mine's role stops.
    /// </summary>
    public void showChargeFill()
    {
        panelCharge.showChargeFill();
        if (this is SElixir_Pump)
        {
            sRole.full();

        }
        if (this is SGold_Mine)
        {
            sRole.stop();
        }
    }
    /// <summary>
    /// Shown only for a finished, unreserved building. While this state is shown, resourcesTask
    /// schedules nothing.
    /// </summary>
    public void showStorageFill()
    {
        if (stBuilding.cooldown == 0 && !stBuilding.isReservation)
        {
            panelCharge.showStorageFill();
            if (this is SGold_Mine)
            {
                sRole.stop();
            }
            if (this is SElixir_Pump)
            {
                sRole.stop();
            }
        }
    }
    /// <summary>
    /// Maps a fill fraction to effect sizes 1 to 4 with strict thresholds: above 0.9 gives 4, above
    /// 0.6 gives 3, above 0.3 gives 2, else 1. E.g. exactly 0.6 gives 2. With max 0, float division
    /// gives infinity for a positive num (4) and NaN for zero (1).
    /// </summary>
    public int getEffectNum(float num , float max)
    {
        float pos = num / max;
        if (pos > 0.9f)
        {
            return 4;
        }
        else if (pos > 0.6f)
        {
            return 3;
        }
        else if (pos > 0.3f)
        {
            return 2;
        }
        return 1;
    }


    /// <summary>
    /// Puts the building in the reservation or build queue without duplicates. Unless it is broken
    /// or a worker hut, it attaches a construction fence and hides mainPanel. An unreserved
    /// non-wall also gets a builder: at load one is created at the fence point, otherwise a
    /// sleeping hut's worker is sent from its door. An alliance castle below level 1 gets none. The
    /// start sound plays only outside load.
    /// </summary>
    public void addBuildingState(bool load = false)
    {
        if (stBuilding.isReservation)
        {
            if (!GLVar.reservationUnits.Contains(this))
            {
                GLVar.reservationUnits.Add(this);
            }
        }
        else
        {
            if (!GLVar.buildUnits.Contains(this))
            {
                GLVar.buildUnits.Add(this);
            }
        }
        if (regen)
        {
            return;
        }

        if (this is SWorker_Building)
        {
            return;
        }
        GameObject obj = Utl.cloneRes("ui/prefab/Fence_const");
        FenceConst fenceConst = obj.GetComponent<FenceConst>();
        if (fenceConst != null)
        {
            fenceConst.init(this);
            STown.cloneRes(fenceConst.gameObject, transform);
        }
        fc = fenceConst;

        Transform anc = mainPanel.transform.Find("mainSprite");
        if (anc != null)
        {
            // The fence sits 10 units above the centre, or 10 below for the town hall; tesla
            // towers scale it to 0.7.
            Vector3 pos = new Vector3(0, 10, -1);
            if (this is STown_Hall)
            {
                pos = new Vector3(0, -10, -1);
            }
            fenceConst.transform.localPosition = pos;
            if (this is STesla_Tower)
            {
                fenceConst.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            }
            fenceConst.name = "Fence_const";
            // A first build hides the fence's upgrade sprite. updateBuildingState hides the
            // new-build sprite instead, and restoreBuildingState reads that sprite to tell the two
            // apart.
            NGUITools.SetActive(fenceConst.upSprite.gameObject, false);

            NGUITools.SetActive(mainPanel.gameObject, false);
        }
        if (!(this is Wall) && !stBuilding.isReservation)
        {
            if (this is SAlliance_Castle&&lvl<1)
            {
                return;
            }

            if (load)
            {
                STown.getSFWorker(fenceConst.fenceConstPoint, this);
            }
            else
            {
                SWorker_Building w = SWorker_Building.getSleepWorKer(true);
                if (w != null)
                {
                    STown.getSFWorker(w.door.transform, this, w.sfWorker);
                    w.sleep = false;
                    w._Idle = false;
                }
            }
            Database.Effect e = data.DEffects.getByName("Start Building");
            if (e != null && !load)
            {
                FPublic.playSound2(e.Sound);
            }
        }
    }
    /// <summary>
    /// Starts the on-map state of an upgrade. Queueing is the same as in addBuildingState. It then
    /// stops training, research, spell making and collection timers, hides charge icons and turns
    /// defence dials off. The fence shows only its upgrade sprite (walls hide both), and a builder
    /// is sent as for a new build.
    /// </summary>
    public void updateBuildingState(bool load = false)
    {
        if (stBuilding.isReservation)
        {
            if (!GLVar.reservationUnits.Contains(this))
            {
                GLVar.reservationUnits.Add(this);
            }
        }
        else
        {
            if (!GLVar.buildUnits.Contains(this))
            {
                GLVar.buildUnits.Add(this);
            }
        }
        if (regen)
        {
            return;
        }

        if (this is SWorker_Building)
        {
            return;
        }

        if (this is SBarrack)
        {
            SBarrack bar = (SBarrack)this;
            bar.cancelTrainingCharateInvoke();
        }
        if (this is SLaboratory)
        {
            SLaboratory lab = (SLaboratory)this;
            lab.cancelLaboratoryInvoke();
        }
        if (this is SSpell_Forge)
        {
            SSpell_Forge sf = (SSpell_Forge)this;
            sf.cancelMakingSpellInvoke();
        }
        GameObject obj = Utl.cloneRes("ui/prefab/Fence_const");
        FenceConst fenceConst = obj.GetComponent<FenceConst>();
        if (fenceConst != null)
        {
            fenceConst.init(this);
            STown.cloneRes(fenceConst.gameObject, transform);
        }
        fc = fenceConst;
        Transform anc = mainPanel.transform.Find("mainSprite");
        if (mainPanel != null)
        {
            Vector3 pos = new Vector3(0, 10, -1);
            if (this is STown_Hall)
            {
                pos = new Vector3(0, -10, -1);
            }
            fenceConst.transform.localPosition = pos;
            if (this is STesla_Tower)
            {
                fenceConst.transform.localScale = new Vector3(0.7f, 0.7f, 1);
            }

            fenceConst.name = "Fence_const";
            NGUITools.SetActive(fenceConst.newSprite.gameObject, false);
            if (this is Wall)
            {
                NGUITools.SetActive(fenceConst.upSprite.gameObject, false);
            }
        }
        if (sRole != null)
        {
            if (this is SGold_Mine || this is SElixir_Pump)
            {
                CancelCharge();
                sRole.stop();
            }

            if (this is SCannon)
            {
                SCannon cannon = (SCannon)this;
                cannon.palyDial(false, GLVar.town_Hall.transform.localPosition, false);

            }
            if (this is SMortar)
            {
                SMortar mortar = (SMortar)this;
                mortar.palyDial(false, GLVar.town_Hall.transform.localPosition, false);

            }
            if (this is SBow)
            {
                SBow cannon = (SBow)this;
                cannon.palyDial(false, GLVar.town_Hall.transform.localPosition, false);

            }
        }
        if (panelCharge != null)
        {
            panelCharge.hideCharge();
        }
        if (this is STown_Hall)
        {
            STown_Hall sth = (STown_Hall)this;
            sth.controlSmoke();
        }
        if (!(this is Wall) && !stBuilding.isReservation)
        {
            if (load)
            {
                STown.getSFWorker(fenceConst.fenceConstPoint, this);
            }
            else
            {
                SWorker_Building w = SWorker_Building.getSleepWorKer(true);
                if (w != null)
                {
                    STown.getSFWorker(w.door.transform, this, w.sfWorker);
                    w.sleep = false;
                    w._Idle = false;
                }
            }
            Database.Effect e = data.DEffects.getByName("Start Building");
            if (e != null && !load)
            {
                FPublic.playSound2(e.Sound);
            }
        }
    }
    /// <summary>
    /// Finds the fence by name under this transform. With isPaly true it plays the fence's
    /// finishing animation; otherwise it destroys the fence at once. Defence dials switch back on
    /// unless the fence still showed its new-build sprite, that is, except after a first build.
    /// They also switch on when there is no fence.
    /// </summary>
    public void restoreBuildingState(bool isPaly)
    {
        Transform anc = transform.Find("Fence_const");
        bool isHide = false;
        if (anc != null)
        {
            FenceConst fc = anc.GetComponent<FenceConst>();
            if(fc!=null)
            {
                isHide = fc.newSprite.gameObject.activeSelf;
                if (isPaly)
                {
                    fc.play();
                }
                else
                {
                    Destroy(anc.gameObject);
                }
            }
            
            this.fc = null;
            
        }
        if (!isHide)
        {
            if (this is SCannon)
            {
                SCannon cannon = (SCannon)this;
                cannon.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
            if (this is SMortar)
            {
                SMortar mortar = (SMortar)this;
                mortar.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
            if (this is SBow)
            {
                SBow cannon = (SBow)this;
                cannon.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
        }
    }
    /// <summary>
    /// Experience is twice the build time in minutes; e.g. 1 d 2 h 30 m is 1440 + 120 + 30 = 1590
    /// minutes, giving 3180.
    /// </summary>
    public void addExp()
    {
        Database.Building building = stBuilding.building();
        int BuildTimeD = building.BuildTimeD;
        int BuildTimeH = building.BuildTimeH;
        int BuildTimeM = building.BuildTimeM;
        int bm = BuildTimeD * 24 * 60 + BuildTimeH * 60 + BuildTimeM;
        int add = bm * 2;
        UIDataUtil.addUserExp(add);
    }

    /// <summary>
    /// 攻击时是否有攻击可做防守建筑是否攻击。
    /// </summary>
    /// <returns>
    /// true 为有可以攻击
    /// </returns>
    public bool buildingAttack()
    {
        // A building can fight only when it is not building, not reserved and not dead, and its
        // level has positive Damage. The alliance castle is exempt from the damage test.
        bool isACK = true;
        if (stBuilding.cooldown > 0 || stBuilding.isReservation ||
            (stBuilding.building().Damage <= 0 && !(this is SAlliance_Castle)) || isDead)
        {
            isACK = false;
        }

        return isACK;
    }
}
