/*
 * Builds and tears down the village scene on a 40 by 40 cell grid. init stores the user data,
 * clears the previous scene and schedules initMap. initMap creates the layer panels and borrows
 * pooled building objects, then places obstacles, decorations and traps, starts production,
 * spreads resources, shows troops and heroes, and rescans pathfinding. GLVar.lattices maps each
 * cell to the unit covering it, and the static lists buildings and characters hold what clean must
 * return to pools before the next load. Placement helpers convert between local positions and
 * cells and test footprints against GLVar.lattices, and the wall-line helpers share selectWalls
 * and direction between selecting and rotating a line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Database;
using CocService;
using Toolkit;
using data;
using UnityEngine;
/**
 * Village 
 */
public class STown : MonoBehaviour {
    /// <summary>
    /// Unity creates the component through this constructor, so self points at the most recently
    /// constructed instance; the static helpers putDown, putDownTombStone, clean and initWallLine
    /// reach instance members and panels through self.
    /// </summary>
    public STown() 
    {
        self = this;
    }
    //======================参数==========================
    /// <summary>
    /// 家园
    /// </summary>
    public static STown self;
    /// <summary>
    /// 怪物
    /// </summary>
    public static ArrayList characters = new ArrayList();
    /// <summary>
    /// 建筑列表
    /// </summary>
    public static ArrayList buildings = new ArrayList();
    /// <summary>
    /// 建筑总数
    /// </summary>
    public static float buildingCount = 0;
    /// <summary>
    /// 还剩下建筑物未拆除的数量
    /// </summary>
    public static float nowBuildingCount = 0;
    /// <summary>
    /// 家园死亡
    /// </summary>
    public static bool stownDead = false;
    /// <summary>
    /// 背景音乐
    /// </summary>
    public static bool music = false;
    /// <summary>
    /// 空地格子的面板
    /// </summary>
    private static UIPanel mapPanel;
    /// <summary>
    /// buildingsPanel and wallPanel are instance fields that clean never destroys, so initMap
    /// creates each of them only once per instance and later loads reuse them; pooled walls are
    /// reparented under wallPanel and every other building under buildingsPanel.
    /// </summary>
    private UIPanel buildingsPanel;
    /// <summary>
    /// The obstacle, decoration and trap panels are children of mapPanel, so destroying mapPanel in
    /// clean destroys them too, and initMap recreates all three whenever it recreates mapPanel.
    /// </summary>
    private UIPanel obstaciesPanel;
    private UIPanel decosPanel;
    private UIPanel trapsPanel;
    private UIPanel wallPanel;
    /// <summary>
    /// 边框的面板
    /// </summary>
    public static UIPanel edgesPanel;
    /// <summary>
    /// 数据
    /// </summary>
    public static StUser stUser;
    /// <summary>
    /// 边框父集
    /// </summary>
    public static ArrayList edges = new ArrayList();
    /// <summary>
    /// 障碍物
    /// </summary>
    public static ArrayList obstacleList = new ArrayList();
    /// <summary>
    /// clean hides panelAdd and reparents it under this object, so it is no longer under mapPanel
    /// when mapPanel is destroyed right after; initWallLine tints its addSprite to match whether a
    /// wall line can be placed.
    /// </summary>
    public PanelAddScript panelAdd;
    /// <summary>
    /// 建筑是否旋转过了
    /// </summary>
    public bool isRotate = false;
    /// <summary>
    /// Held from init until initMap finishes. initMap calls it last and clears isLoad only in that
    /// branch, so with a null callback isLoad stays true and every later init call returns at once.
    /// </summary>
    private CallbackNoneParam initCallback;
    /// <summary>
    /// 是否加载了
    /// </summary>
    private bool isLoad = false;
    /// <summary>
    /// 测试用的数据
    /// </summary>
    private String tokenSent = string.Empty;
    /// <summary>
    /// 墙段的方向
    /// </summary>
    public string direction = string.Empty;
    /// <summary>
    /// 连接起来可移动墙的数据集合
    /// </summary>
    public ArrayList selectWalls = new ArrayList ();
    /// <summary>
    /// 战斗指引
    /// </summary>
    private SFHero BarbarianKing, ArcherQueen, Archmage, GnomeEngineer;
    //======================方法==========================

    private void Start() 
    {
        // Setting the flag here makes the first Update after the component starts call
        // Main.changeMusicFun once.
        music = true;
    }

    private static Dictionary<string, int> cn, cp, co;
    /// <summary>
    /// Consumes the static music flag: each time any code sets it to true, the next frame calls
    /// Main.changeMusicFun once and clears the flag again, so the change happens once per request
    /// and not on every frame.
    /// </summary>
    void Update()
    {
        if (music)
        {
            Main.changeMusicFun();
            music = false;
        }         
    }

    /// <summary>
    /// 初始
    /// </summary>
    /// <param name="user">家园数据</param>
    /// <param name="callback"></param>
    public void init(StUser user, CallbackNoneParam callback)
    {     
        // isLoad blocks re-entry while a load is pending. initMap runs 0.1 seconds later through
        // Invoke, and without this guard a second init in that gap would run clean again before
        // the first map is built.
        if (isLoad)
            return;
        isLoad = true;
        initCallback = callback;
        stUser = user;
        // In a raid the cup points at stake are computed before the scene is rebuilt; getCup reads
        // the defender's points from stUser, which was set just above, and writes the result into
        // StorageStruct.attLoot.
        if (GLVar.currMode == GLVar.Mode.fight)
        {
            getCup ();
        }
        // clean resets the grids, pools, counters and panels left by the previous village, so it
        // has to run before initMap places anything on the new grid.
        clean();
        // initMap is deferred by 0.1 seconds through Invoke instead of being called directly, so
        // it runs on a later frame after clean has finished.
        this.Invoke("initMap",0.1f);
    }

    /// <summary>
    /// 初始化整个map
    /// </summary>
    public void initMap()
    {
        //设置好wallPanel
        if (wallPanel == null) 
        {
            GameObject go = new GameObject ();
            go.name = "wall";
            wallPanel = go.AddComponent<UIPanel> ();
            cloneRes (go, this.gameObject.transform);
        }
        // edgesPanel is static and starts at z 600 with a disabled TweenAlpha that fades from 1 to
        // 0.01 after a 0.1 second delay; the tween runs only when showEdge resets and plays it.
        if (edgesPanel == null)
        {
            GameObject go = new GameObject ();
            go.name = "edges";
            edgesPanel = go.AddComponent<UIPanel>();
            cloneRes (go, this.transform);
            Vector3 vector = go.transform.localPosition;
            vector.z = 600;
            edgesPanel.transform.localPosition = vector;
            TweenAlpha ta = edgesPanel.gameObject.AddComponent<TweenAlpha>();
            ta.from = 1;
            ta.to = 0.01f;
            ta.delay = 0.1f;
            ta.enabled = false;
            ta.method = UITweener.Method.EaseInOut;
        }
        if (buildingsPanel == null)
        {
            GameObject go = new GameObject();
            go.name = "buildings";
            buildingsPanel = go.AddComponent<UIPanel>();
            cloneRes(go, this.gameObject.transform);
        }
        // mapPanel is destroyed by clean, so this block runs on every load and rebuilds the
        // obstacle, decoration and trap panels under it; the old child panels went away with the
        // destroyed mapPanel.
        if (mapPanel == null)
        {
            GameObject panel_go = new GameObject();
            panel_go.name = "mapPanel";
            mapPanel = panel_go.AddComponent<UIPanel>() as UIPanel;
            cloneRes(panel_go, this.gameObject.transform);

            GameObject obstaciesPanel_go = new GameObject();
            obstaciesPanel_go.name = "obstacies";
            obstaciesPanel = obstaciesPanel_go.AddComponent<UIPanel>() as UIPanel;
            cloneRes(obstaciesPanel_go, mapPanel.transform);

            GameObject decosPanel_go = new GameObject();
            decosPanel_go.name = "decos";
            decosPanel = decosPanel_go.AddComponent<UIPanel>() as UIPanel;
            cloneRes(decosPanel_go, mapPanel.transform);

            GameObject trapsPanel_go = new GameObject();
            trapsPanel_go.name = "traps";
            trapsPanel = trapsPanel_go.AddComponent<UIPanel>() as UIPanel;
            cloneRes(trapsPanel_go, mapPanel.transform);
        }
 
        Wall.init();
        // The first non-null Town_Hall entry is picked out and placed in its own pass, so it
        // exists before any other building; later steps such as allocationResources,
        // initBuildingDirection and initHero read GLVar.town_Hall.
        ArrayList bs = new ArrayList();
        foreach (StBuilding stB in stUser.buildings)
        {
            if (stB != null)
            {
                String name = stB.building ().Name;
                if (name == "Town_Hall")
                {
                    bs.Add(stB);
                    break;
                }
            }
        }
        // The first call places only the Town_Hall list; the second walks every building but skips
        // Town_Hall because mainHome is false, so the hall is never placed twice.
        initBuilds(bs, true);
        initBuilds(stUser.buildings, false);

        // addAllianceCastle adds a castle only while GLVar.allianceCastle is still null after the
        // loaded buildings; clean set it to null before this load.
        addAllianceCastle();

        // The camera is aimed at mapPanel; setmainCamera clears the follow target again after half
        // a second.
        setmainCamera(mapPanel.transform);

        // These steps iterate GLVar building lists and GLVar.town_Hall, such as GLVar.barracks,
        // GLVar.goldStorages and GLVar.troopHousings, which clean emptied before this load, so
        // they follow the building passes above.
        startBarrackFactorys();
        startSpellForgeFactorys();
        startLaboratoryFactorys();
        allocationResources();
        // initTroopHousings2 returns at once in fight, playBack and visit modes, so stored troops
        // are shown in their housings only on the player's own village.
        initTroopHousings2();
        initBuildingDirection();
        // Obstacles, decorations and traps go into the child panels of mapPanel created above; a
        // tombstone is left out during a raid.
        initObstacles(stUser.obstacles);
        initDecos(stUser.decos);
        initTraps(stUser.traps);
        //加载本地存储点的倒计时个数
        stUser.setLoadCurBuilder(GLVar.useQueue ,true);
        // Only heroes flagged isDefense are created, through GLVar.town_Hall.createHero.
        initHero();

        SCfg.self.panelScreemProc.SetActive(true);
        // The path grid is rescanned after all obstacles are placed, and again after obstacles may
        // have been generated on the home village below.
        AstarPath.active.Scan();
        if (GLVar.currMode == GLVar.Mode.normal)
        {
            // On the player's own home, an obstacle regrows once per elapsed
            // period: elapsed ms since obsTime / 1000 / the period in global 7. Regrowth stops
            // once non-tombstone obstacles reach the limit in global 8.
            Database.Global g = data.DGlobals.getById(7);
            // Example: with obsTime 3,600,000 ms in the past and 600 in global 7, timeOut is 3600
            // / 600 = 6 regrowth attempts. The quotient is truncated to an integer, so a partly
            // elapsed period adds no attempt.
            long timeOut = (int)(((DateEx.newDateLong(false) - stUser.obsTime) / 1000.0f) / (g.NumberValue * 1.0f));
            for (int i = 0; i < timeOut; i++ )
            {
                g = data.DGlobals.getById(8);
                // Tombstones are subtracted from the obstacle count, so battle graves do not use
                // up the regrowth limit from global 8.
                int count = stUser.obstacles.Count - GLVar.tombStones.Count;
                if (g.NumberValue > count)
                {
                    // generateObstacle may place nothing when getIdleCoordinate finds no free
                    // spot; the attempt is still counted by the loop.
                    generateObstacle();
                }
                else
                {
                    break;
                }
            }
        }
        // The background track is chosen by the first match in this order: fight, playBack, an
        // active guide, and otherwise the home track.
        if (GLVar.currMode == GLVar.Mode.fight)
        {
            Utl.playBackSound("combat_planning_music", true);
        }
        else if (GLVar.currMode == GLVar.Mode.playBack)
        {
            Utl.playBackSound("gob_attack", true);
        }
        else if (UIPGuide.self.isGuide())
        {
            Utl.playBackSound("fem_talk", true);
        }
        else
        {
            Utl.playBackSound("home_music", true);
        }
        AstarPath.active.Scan();
        // StorageStruct.my.newbie selects a scripted tutorial fight: 100 runs
        // initGuidCharacterGuidid100 and 111 runs initGuidCharacterGuidid111. Neither runs in
        // visit mode, and the public initGuidCharacterGuidid105 is not called here.
        int k = StorageStruct.my.newbie;
        if (GLVar.currMode != GLVar.Mode.visit)
        {
            if (k == 100)
            {
                initGuidCharacterGuidid100();
            }
            else if (k == 111)
            {
                initGuidCharacterGuidid111();
            }
        }
        // The callback fires only after the whole map is built, including pathfinding scans and
        // any tutorial units.
        if (initCallback != null)
        {
            initCallback();
            isLoad = false;
        }
    }

    /// <summary>
    /// Stages a paused demo fight: four Dragons on the defending side, two heroes with fixed stats,
    /// and three lines of attacking Giants and Archers. pauseBattle then freezes the battle, and
    /// the camera is aimed at the first hero.
    /// </summary>
    private void initGuidCharacterGuidid100()
    {
        for (int i = 0; i < 4; i++)
        {
            // Dragons are spaced 110 units apart along x, each with a random z offset from
            // NumEx.NextInt(-120, 120).
            int x = Toolkit.NumEx.NextInt(-120, 120);
            Vector3 v3 = new Vector3(i * 110, 0, x);
            SCfg.self.battle.deployCharacter("Dragon", 1, v3, null, SCfg.self.battle.defense);
        }
        // Hero data is built here rather than loaded: gid, level, both skill ids and levels, and
        // life are fixed values. pause is called right after deployment so each hero stays where
        // its localPosition is set.
        StHero sh = new StHero();
        sh.gid = 1;
        sh.lvl = 30;
        sh.skill1 = new StHeroSkill();
        sh.skill1.gid = 1;
        sh.skill1.lvl = 20;
        sh.skill2 = new StHeroSkill();
        sh.skill2.gid = 26;
        sh.skill2.lvl = 20;
        sh.life = 2000;
        BarbarianKing = FPublic.deployCharacter(sh, Vector3.zero, null, null) as SFHero;
        BarbarianKing.pause();
        BarbarianKing.transform.localPosition = new Vector3(-193.7f, -378.6f, 13.59627f);
        sh = new StHero();
        sh.gid = 2;
        sh.lvl = 30;
        sh.skill1 = new StHeroSkill();
        sh.skill1.gid = 2;
        sh.skill1.lvl = 20;
        sh.skill2 = new StHeroSkill();
        sh.skill2.gid = 18;
        sh.skill2.lvl = 20;
        sh.life = 1000;
        ArcherQueen = FPublic.deployCharacter(sh, Vector3.zero, null, null) as SFHero;
        ArcherQueen.pause();
        ArcherQueen.transform.localPosition = new Vector3(-142.4f, -421.4f, 0f);
        // Units are spread evenly along the segment from v3start to v3end. With five Giants, i /
        // 4.0 gives the fractions 0, 0.25, 0.5, 0.75 and 1, so both end points get a unit; the
        // ten-Archer lines use i / 9.0 in the same way.
        Vector3 v3start = new Vector3(-499.2417f, -262.0108f, 0);
        Vector3 v3end = new Vector3(-6.248856f, -685.2941f, 0);
        Vector3 dis = v3end - v3start;
        for (int i = 0; i < 5; i++)
        {
            Vector3 v3 = v3start + dis * (i / 4.0f);
            // The interpolated point is assigned as localPosition after deployment, so the final
            // placement does not depend on how deployCharacter used v3.
            GameObject go = SCfg.self.battle.deployCharacter("Giant", 6, v3, SCfg.self.battle.offense, null).gameObject;
            go.transform.localPosition = v3;
        }
        v3start = new Vector3(-555.8541f, -301.6378f, 0);
        v3end = new Vector3(-56.3229f, -720.2449f, 0);
        dis = v3end - v3start;
        for (int i = 0; i < 10; i++)
        {
            Vector3 v3 = v3start + dis * (i / 9.0f);
            GameObject go = SCfg.self.battle.deployCharacter("Archer", 6, v3, SCfg.self.battle.offense, null).gameObject;
            go.transform.localPosition = v3;
        }
        v3start = new Vector3(-606.8065f, -369.5703f, 0);
        v3end = new Vector3(-112.7933f, -757.4323f, 0);
        dis = v3end - v3start;
        for (int i = 0; i < 10; i++)
        {
            Vector3 v3 = v3start + dis * (i / 9.0f);
            GameObject go = SCfg.self.battle.deployCharacter("Archer", 6, v3, SCfg.self.battle.offense, null).gameObject;
            go.transform.localPosition = v3;
        }
        // pauseBattle is scheduled through Invoke with zero delay rather than called directly, so
        // the pause takes effect after this method has returned.
        Invoke("pauseBattle", 0);
        setmainCamera(BarbarianKing.transform);
    }

    /// <summary>
    /// Tutorial setup with the third hero and five Wizards on the attacking line. Unlike the other
    /// setups, it advances the guide with UIPGuide.self.nextClick after aiming the camera.
    /// </summary>
    public void initGuidCharacterGuidid105()
    {
        StHero sh = new StHero();
        sh.gid = 3;
        sh.lvl = 30;
        sh.skill1 = new StHeroSkill();
        sh.skill1.gid = 32;                
        sh.skill1.lvl = 20;
        sh.skill2 = new StHeroSkill();
        sh.skill2.gid = 26;
        sh.skill2.lvl = 20;
        sh.life = 1900;
        Archmage = FPublic.deployCharacter(sh, Vector3.zero, null, null) as SFHero;
        Archmage.pause();
        Archmage.transform.localPosition = new Vector3(-305.5f, -434.3f, -244.2581f);
        Vector3 v3start = new Vector3(-606.8065f, -369.5703f, 0);
        Vector3 v3end = new Vector3(-112.7933f, -757.4323f, 0);
        Vector3 dis = v3end - v3start;
        for (int i = 0; i < 5; i++)
        {
            Vector3 v3 = v3start + dis * (i / 4.0f);
            GameObject go = SCfg.self.battle.deployCharacter("Wizard", 5, v3, SCfg.self.battle.offense, null).gameObject;
            go.transform.localPosition = v3;
        }
        Invoke("pauseBattle", 0);
        setmainCamera(Archmage.transform);
        UIPGuide.self.nextClick();
    }

    /// <summary>
    /// Tutorial setup with the fourth hero, 6000 life, and eight PEKKA units spread with i / 7.0
    /// along the same line as the Wizards. The hero's position is not set after deployment, so it
    /// stays where deployCharacter put it for Vector3.zero.
    /// </summary>
    private void initGuidCharacterGuidid111()
    {
        StHero sh = new StHero();
        sh.gid = 4;
        sh.lvl = 30;
        sh.skill1 = new StHeroSkill();
        sh.skill1.gid = 31;
        sh.skill1.lvl = 20;
        sh.skill2 = new StHeroSkill();
        sh.skill2.gid = 26;
        sh.skill2.lvl = 20;
        sh.life = 6000;
        GnomeEngineer = FPublic.deployCharacter(sh, Vector3.zero, null, null) as SFHero;
        GnomeEngineer.pause();
        Vector3 v3start = new Vector3(-606.8065f, -369.5703f, 0);
        Vector3 v3end = new Vector3(-112.7933f, -757.4323f, 0);
        Vector3 dis = v3end - v3start;
        for (int i = 0; i < 8; i++)
        {
            Vector3 v3 = v3start + dis * (i / 7.0f);
            GameObject go = SCfg.self.battle.deployCharacter("PEKKA", 3, v3, SCfg.self.battle.offense, null).gameObject;
            go.transform.localPosition = v3;
        }
        Invoke("pauseBattle", 0);
        setmainCamera(GnomeEngineer.transform);
    }

    /// <summary>
    /// Invoked by name from the tutorial setups; it pauses the whole battle, in addition to the
    /// heroes that were paused one by one.
    /// </summary>
    private void pauseBattle()
    {
        SCfg.self.battle.pause();
    }

    /// <summary>
    /// Removes the two heroes of the step-100 setup. Both are deactivated and handed back to
    /// CharacterPool. With hiddenOnly they are only forgotten; otherwise a Fence_const effect is
    /// cloned at each hero's position, a deploy sound plays and UIPAttackTarget shows their
    /// HeroData. The method does nothing unless both references are set, and it clears them at the
    /// end so a second call returns early.
    /// </summary>
    public void hideHero105(bool hiddenOnly = false)
    {
        if (BarbarianKing == null||ArcherQueen == null)
            return;
        NGUITools.SetActive(BarbarianKing.gameObject, false);
        NGUITools.SetActive(ArcherQueen.gameObject, false);
        CharacterPool.returnObj(BarbarianKing);
        CharacterPool.returnObj(ArcherQueen);
        if (hiddenOnly)
        {
            BarbarianKing = null;
            ArcherQueen = null; 
            return;
        }
        // The effect is parented to the hero's parent and then moved to the hero's world position,
        // so cloneRes keeps the prefab's local scale and rotation while the position matches the
        // hero.
        FenceConst fc = Utl.cloneRes("ui/prefab/Fence_const").GetComponent<FenceConst>();
        fc.initCharacter(BarbarianKing);
        cloneRes(fc.gameObject, BarbarianKing.transform.parent);
        fc.transform.position = BarbarianKing.transform.position;
        fc.play();
        fc = Utl.cloneRes("ui/prefab/Fence_const").GetComponent<FenceConst>();
        fc.initCharacter(ArcherQueen);
        cloneRes(fc.gameObject, ArcherQueen.transform.parent);
        fc.transform.position = ArcherQueen.transform.position;
        fc.play();
        Utl.playAudio("sfx/giant_deploy_04", 1f);
        ArrayList attackSoldierInfoList = new ArrayList();
        attackSoldierInfoList.Add(BarbarianKing.HeroData);
        attackSoldierInfoList.Add(ArcherQueen.HeroData);
        UIPAttackTarget.self.guid_bot_hero_view(attackSoldierInfoList);
        BarbarianKing = null;
        ArcherQueen = null;
    }
    /// <summary>
    /// Same sequence as hideHero105 for the single hero created by initGuidCharacterGuidid105.
    /// </summary>
    public void hideHero110(bool hiddenOnly = false)
    {
        if (Archmage == null)
            return;
        NGUITools.SetActive(Archmage.gameObject, false);
        CharacterPool.returnObj(Archmage);
        if (hiddenOnly)
        {
            Archmage = null;
            return;
        }
        FenceConst fc = Utl.cloneRes("ui/prefab/Fence_const").GetComponent<FenceConst>();
        fc.initCharacter(Archmage);
        cloneRes(fc.gameObject, Archmage.transform.parent);
        fc.transform.position = Archmage.transform.position;
        fc.play();
        Utl.playAudio("sfx/giant_deploy_04", 1f);
        ArrayList attackSoldierInfoList = new ArrayList();
        attackSoldierInfoList.Add(Archmage.HeroData);
        UIPAttackTarget.self.guid_bot_hero_view(attackSoldierInfoList);
        Archmage = null;
    }
    /// <summary>
    /// Same sequence as hideHero105 for the hero created by initGuidCharacterGuidid111.
    /// </summary>
    public void hideHero111(bool hiddenOnly = false)
    {
        if (GnomeEngineer == null)
            return;
        NGUITools.SetActive(GnomeEngineer.gameObject, false);
        CharacterPool.returnObj(GnomeEngineer);
        if (hiddenOnly)
        {
            GnomeEngineer = null;
            return;
        }
        FenceConst fc = Utl.cloneRes("ui/prefab/Fence_const").GetComponent<FenceConst>();
        fc.initCharacter(GnomeEngineer);
        cloneRes(fc.gameObject, GnomeEngineer.transform.parent);
        fc.transform.position = GnomeEngineer.transform.position;
        fc.play();
        Utl.playAudio("sfx/giant_deploy_04", 1f);
        ArrayList attackSoldierInfoList = new ArrayList();
        attackSoldierInfoList.Add(GnomeEngineer.HeroData);
        UIPAttackTarget.self.guid_bot_hero_view(attackSoldierInfoList);
        GnomeEngineer = null;
    }
    private void GetWorldPos()
    {
    }
    /// <summary>
    /// 克隆资源并且位置 放缩 角度跟随父集
    /// </summary>
    /// <param name="go"></param>
    /// <param name="transform"></param>
    /// <returns></returns>
    public static GameObject cloneRes(GameObject go, Transform transform)
    {
        // Assigning transform.parent keeps the world position, rotation and scale, so the local
        // values are saved first and restored after reparenting. The object then keeps the
        // placement authored in its prefab relative to the new parent. The same object is
        // returned, not a copy, so callers can chain GetComponent.
        Vector3 scale = go.transform.localScale;
        Vector3 angle = go.transform.localEulerAngles;
        Vector3 position = go.transform.localPosition;
        go.transform.parent = transform;
        go.transform.localEulerAngles = angle;
        go.transform.localScale = scale;
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>
    /// 批量初始化建筑
    /// </summary>
    /// <param name="buildings"></param>
    /// <param name="mainHome"> true 初始化大本营  false 不能初始化大本营</param>
    public void initBuilds(ArrayList buildings, bool mainHome)
    {
        // Each entry's building name selects the matching object pool in SCfg, and
        // initLocalPosition runs on the borrowed object before it is reparented. A name not in the
        // switch leaves go null, and that entry is skipped.
        foreach (StBuilding stB in buildings)
        {
            if (stB != null)
            {
                String name = stB.building().Name;
                if (name == "Town_Hall" && mainHome == false)
                    continue;
                GameObject go = null;
                switch (name)
                {
                    case "Air_Defense":
                        SAir_Defense sAir_Defense = SCfg.self.airDefensePool.borrowObject();
                        sAir_Defense.initLocalPosition();
                        go = sAir_Defense.gameObject;
                        break;
                    case "Alliance_Castle":
                        SAlliance_Castle alliance_Castle = SCfg.self.allianceCastlePool.borrowObject();
                        alliance_Castle.initLocalPosition();
                        go = alliance_Castle.gameObject;
                        break;
                    case "Archer_Tower":
                        SArcher_Tower archer_Tower = SCfg.self.archerTowerPool.borrowObject();
                        archer_Tower.initLocalPosition();
                        go = archer_Tower.gameObject;
                        break;
                    case "Barrack":
                        SBarrack barrack = SCfg.self.barrackPool.borrowObject();
                        barrack.initLocalPosition();
                        go = barrack.gameObject;
                        break;
                    case "Bow":
                        SBow bow = SCfg.self.bowPool.borrowObject();
                        bow.initLocalPosition();
                        go = bow.gameObject;
                        break;
                    case "Cannon":
                        SCannon cannon = SCfg.self.cannonPool.borrowObject();
                        cannon.initLocalPosition();
                        go = cannon.gameObject;
                        break;
                    case "Communications_mast":
                        CommunicationsMast communications_mast = SCfg.self.communicationsMastPool.borrowObject();
                        communications_mast.initLocalPosition();
                        go = communications_mast.gameObject;
                        break;
                    case "Elixir_Pump":
                        SElixir_Pump elixir_Pump = SCfg.self.elixirPumpPool.borrowObject();
                        elixir_Pump.initLocalPosition();
                        go = elixir_Pump.gameObject;
                        break;
                    case "Elixir_Storage":
                        SElixir_Storage elixir_Storage = SCfg.self.elixirStoragePool.borrowObject();
                        elixir_Storage.initLocalPosition();
                        go = elixir_Storage.gameObject;
                        break;
                    case "Goblin_hut":
                        GoblinHut goblin_hut = SCfg.self.goblinHutPool.borrowObject();
                        goblin_hut.initLocalPosition();
                        go = goblin_hut.gameObject;
                        break;
                    case "Gold_Mine":
                        SGold_Mine gold_Mine = SCfg.self.goldMinePool.borrowObject();
                        gold_Mine.initLocalPosition();
                        go = gold_Mine.gameObject;
                        break;
                    case "Gold_Storage":
                        SGold_Storage gold_Storage = SCfg.self.goldStoragePool.borrowObject();
                        gold_Storage.initLocalPosition();
                        go = gold_Storage.gameObject;
                        break;
                    case "Laboratory":
                        SLaboratory laboratory = SCfg.self.laboratoryPool.borrowObject();
                        laboratory.initLocalPosition();
                        go = laboratory.gameObject;
                        break;
                    case "Mortar":
                        SMortar mortar = SCfg.self.mortarPool.borrowObject();
                        mortar.initLocalPosition();
                        go = mortar.gameObject;
                        break;
                    case "Spell_Forge":
                        SSpell_Forge spell_Forge = SCfg.self.spellForgePool.borrowObject();
                        spell_Forge.initLocalPosition();
                        go = spell_Forge.gameObject;
                        break;
                    case "Tesla_Tower":
                        STesla_Tower tesla_Tower = SCfg.self.teslaTowerPool.borrowObject();
                        tesla_Tower.initLocalPosition();
                        go = tesla_Tower.gameObject;
                        break;
                    case "Town_Hall":
                        STown_Hall town_Hall = SCfg.self.townHallPool.borrowObject();
                        town_Hall.initLocalPosition();
                        go = town_Hall.gameObject;
                        break;
                    case "Troop_Housing":
                        STroop_Housing troop_Housing = SCfg.self.troopHousingPool.borrowObject();
                        troop_Housing.initLocalPosition();
                        go = troop_Housing.gameObject;
                        break;
                    case "Wizard_Tower":
                        SWizard_Tower wizard_Tower = SCfg.self.wizardTowerPool.borrowObject();
                        wizard_Tower.initLocalPosition();
                        go = wizard_Tower.gameObject;
                        break;
                    case "Worker_Building":
                        SWorker_Building worker_Building = SCfg.self.workerBuildingPool.borrowObject();
                        worker_Building.initLocalPosition();
                        go = worker_Building.gameObject;
                        break;
                    case "Wall":
                        Wall wall = SCfg.self.wallPool.borrowObject();
                        wall.initLocalPosition();
                        go = wall.gameObject;
                        break;
                }
                if (go != null)
                {
                    SBuilding sb = null;
                    // Walls go under wallPanel and every other building under buildingsPanel.
                    if (name == "Wall")
                    {
                        sb = cloneRes(go, wallPanel.transform).GetComponent<SBuilding>();
                    }
                    else
                    {
                        sb = cloneRes(go, buildingsPanel.transform).GetComponent<SBuilding>();
                    }
                    
                    // Registering in buildings is what lets clean pass the object to returnObject
                    // on the next load.
                    STown.buildings.Add(sb);
                    if (sb != null)
                    {
                        sb.initBuilding(State.load, stB);
                        // A building that is still counting down and is not a reservation takes a
                        // builder slot: useQueue rises and the countdown schedule starts unless
                        // the building is broken. A reservation goes to buildBuilding2 instead,
                        // which picks the upgrade or the add state from sb.IsUp.
                        if (stB.cooldown > 0 && !stB.isReservation)
                        {
                            ++GLVar.useQueue;
                            sb.isBuildState = true;
                            if (!stB.broken)
                                buildBuilding1(sb, stB);
                        }
                        else if (stB.isReservation)
                        {
                            buildBuilding2(sb, stB, sb.IsUp);
                        }
                        sb.defense.buildings.Add(sb);
                        // buildingCount counts every building except walls and an Alliance_Castle
                        // at level 0, and nowBuildingCount is reset to match it after each
                        // increment, so both equal the total when loading ends. Example: a
                        // Town_Hall, two Cannons, ten walls and a level 0 castle give 3.
                        if (!(sb is Wall))
                        {
                            if (sb is SAlliance_Castle)
                            {
                                if (stB.lvl > 0)
                                {
                                    buildingCount++;
                                    nowBuildingCount = buildingCount;
                                }
                            }
                            else
                            {
                                buildingCount++;
                                nowBuildingCount = buildingCount;
                            }

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the countdown display through buildBuilding1 when cooldown is positive, then always
    /// applies the upgrade or add state through buildBuilding2.
    /// </summary>
    public static void buildBuilding(SBuilding sb, StBuilding st)
    {
        buildBuilding1(sb, st);
        buildBuilding2(sb,st,sb.IsUp);
    }

    public static void buildBuilding1(SBuilding sb,StBuilding st)
    {
        if (st.cooldown > 0)
        {
            sb.setSchedule();
        }
    }

    /// <summary>
    /// Assigns a worker character to a map unit, except in fight and playBack modes. Without a
    /// worker passed in, one is cloned from the characters/worker resource, placed at trans_form
    /// and initialised. It is recorded on the unit, added to GLVar.characters once, and sent to the
    /// unit with gotoWork.
    /// </summary>
    public static void getSFWorker(Transform trans_form, SFUnit unit2, SFWorker sfw = null)
    {
        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
        {
            return ;
        }
        // unit2 must be an SMapUnit, or this cast throws.
        SMapUnit unit = (SMapUnit)unit2; 
        String a = string.Empty;
        if (sfw == null)
        {
            a = "sfw == null";
            GameObject go = Utl.cloneRes("characters/worker");
            sfw = STown.cloneRes(go, self.gameObject.transform).GetComponent<SFWorker>();
            sfw.transform.position = trans_form.position;
            sfw.init();
        }
        unit.sfWorker = sfw;
        if (!GLVar.characters.Contains(sfw))
        {
            GLVar.characters.Add(sfw);
        }
        sfw.gotoWork(unit2);
    }

    public static void buildBuilding2(SBuilding sb, StBuilding st, bool isUp)
    {
        if (isUp)
        {
            sb.updateBuildingState(true);
        }
        else
        {
            sb.addBuildingState(true);
        }
    }

    /// <summary>
    /// 批量初始化障碍物
    /// </summary>
    /// <param name="obstacles"></param>
    public void initObstacles(ArrayList obstacles)
    {
        // TombStones come from tombstonePool and every other obstacle is cloned from
        // obstacies/Prefab/ plus its name; the result is used only when it is not null.
        foreach (StObstacle stO in obstacles)
        {
            if (stO != null)
            {
                String name = stO.obstacle().Name;
                GameObject go = null;
                if (name == "TombStone")
                {
                    // In a raid, tombstones are skipped and the remaining obstacles are still
                    // placed.
                    if (GLVar.currMode == GLVar.Mode.fight)
                        continue;
                    go = SCfg.self.tombstonePool.borrowObject().gameObject;
                }
                else
                {
                    go = Utl.cloneRes("obstacies/Prefab/" + name);
                }

                if (go != null)
                {
                    SObstacle so = cloneRes(go, obstaciesPanel.transform).GetComponent<SObstacle>();
                    if (so != null)
                    {
                        so.initObstacle(State.load, stO);
                        // An obstacle with a running countdown takes a builder slot the same way a
                        // building does: useQueue rises and its schedule starts.
                        if (stO.cooldown > 0)
                        {
                            ++GLVar.useQueue;
                            so.isBuildState = true;
                            so.setSchedule();
                        }
                        so.defense.obstacles.Add(so);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 批量初始化装饰
    /// </summary>
    /// <param name="decos"></param>
    public void initDecos(ArrayList decos)
    {
        // Each decoration is cloned from decos/Prefab/ by name, initialised with State.load and
        // registered on its defense list; unlike buildings and obstacles, no countdown or builder
        // slot is checked.
        foreach (StDeco stD in decos)
        {
            if (stD != null)
            {
                String name = stD.deco().Name;
                GameObject go = Utl.cloneRes("decos/Prefab/" + name);

                if (go != null)
                {
                    SDeco so = cloneRes(go, decosPanel.transform).GetComponent<SDeco>();
                    if (so != null)
                    {
                        so.initDeco(State.load, stD);
                        so.defense.decos.Add(so);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Traps follow the same path as decorations, from traps/Prefab/ into trapsPanel, and are
    /// registered on the defense traps list.
    /// </summary>
    public void initTraps(ArrayList traps)
    {
        foreach (StTrap stT in traps)
        {
            if (stT != null)
            {
                String name = stT.trap().Name;
                GameObject go = Utl.cloneRes("traps/Prefab/" + name);

                if (go != null)
                {
                    STrap so = cloneRes(go, trapsPanel.transform).GetComponent<STrap>();
                    if (so != null)
                    {
                        so.initTrap(State.load, stT);
                        so.defense.traps.Add(so);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 添加一个建筑
    /// </summary>
    /// <param name="building">数据</param>
    /// <param name="v2">位置</param>
    public void addBuild(Building building, Vector2 v2)
    {
        // Places a new building chosen by the player; the pool switch mirrors initBuilds. A fresh
        // StBuilding is made with an id from StorageStruct.my.newMaxId, the building GID, the
        // player's id and the cell coordinates, and initBuilding runs with State.add. Unlike
        // initBuilds, nothing here changes buildingCount or useQueue.
        if (building != null)
        {
            GameObject go = null;
            String name = building.Name;
            switch (name)
            {
                case "Air_Defense":
                    SAir_Defense sAir_Defense = SCfg.self.airDefensePool.borrowObject();
                    sAir_Defense.initLocalPosition();
                    go = sAir_Defense.gameObject;
                    break;
                case "Alliance_Castle":
                    SAlliance_Castle alliance_Castle = SCfg.self.allianceCastlePool.borrowObject();
                    alliance_Castle.initLocalPosition();
                    go = alliance_Castle.gameObject;
                    break;
                case "Archer_Tower":
                    SArcher_Tower archer_Tower = SCfg.self.archerTowerPool.borrowObject();
                    archer_Tower.initLocalPosition();
                    go = archer_Tower.gameObject;
                    break;
                case "Barrack":
                    SBarrack barrack = SCfg.self.barrackPool.borrowObject();
                    barrack.initLocalPosition();
                    go = barrack.gameObject;
                    break;
                case "Bow":
                    SBow bow = SCfg.self.bowPool.borrowObject();
                    bow.initLocalPosition();
                    go = bow.gameObject;
                    break;
                case "Cannon":
                    SCannon cannon = SCfg.self.cannonPool.borrowObject();
                    cannon.initLocalPosition();
                    go = cannon.gameObject;
                    break;
                case "Communications_mast":
                    CommunicationsMast communications_mast = SCfg.self.communicationsMastPool.borrowObject();
                    communications_mast.initLocalPosition();
                    go = communications_mast.gameObject;
                    break;
                case "Elixir_Pump":
                    SElixir_Pump elixir_Pump = SCfg.self.elixirPumpPool.borrowObject();
                    elixir_Pump.initLocalPosition();
                    go = elixir_Pump.gameObject;
                    break;
                case "Elixir_Storage":
                    SElixir_Storage elixir_Storage = SCfg.self.elixirStoragePool.borrowObject();
                    elixir_Storage.initLocalPosition();
                    go = elixir_Storage.gameObject;
                    break;
                case "Goblin_hut":
                    GoblinHut goblin_hut = SCfg.self.goblinHutPool.borrowObject();
                    goblin_hut.initLocalPosition();
                    go = goblin_hut.gameObject;
                    break;
                case "Gold_Mine":
                    SGold_Mine gold_Mine = SCfg.self.goldMinePool.borrowObject();
                    gold_Mine.initLocalPosition();
                    go = gold_Mine.gameObject;
                    break;
                case "Gold_Storage":
                    SGold_Storage gold_Storage = SCfg.self.goldStoragePool.borrowObject();
                    gold_Storage.initLocalPosition();
                    go = gold_Storage.gameObject;
                    break;
                case "Laboratory":
                    SLaboratory laboratory = SCfg.self.laboratoryPool.borrowObject();
                    laboratory.initLocalPosition();
                    go = laboratory.gameObject;
                    break;
                case "Mortar":
                    SMortar mortar = SCfg.self.mortarPool.borrowObject();
                    mortar.initLocalPosition();
                    go = mortar.gameObject;
                    break;
                case "Spell_Forge":
                    SSpell_Forge spell_Forge = SCfg.self.spellForgePool.borrowObject();
                    spell_Forge.initLocalPosition();
                    go = spell_Forge.gameObject;
                    break;
                case "Tesla_Tower":
                    STesla_Tower tesla_Tower = SCfg.self.teslaTowerPool.borrowObject();
                    tesla_Tower.initLocalPosition();
                    go = tesla_Tower.gameObject;
                    break;
                case "Town_Hall":
                    STown_Hall town_Hall = SCfg.self.townHallPool.borrowObject();
                    town_Hall.initLocalPosition();
                    go = town_Hall.gameObject;
                    break;
                case "Troop_Housing":
                    STroop_Housing troop_Housing = SCfg.self.troopHousingPool.borrowObject();
                    troop_Housing.initLocalPosition();
                    go = troop_Housing.gameObject;
                    break;
                case "Wizard_Tower":
                    SWizard_Tower wizard_Tower = SCfg.self.wizardTowerPool.borrowObject();
                    wizard_Tower.initLocalPosition();
                    go = wizard_Tower.gameObject;
                    break;
                case "Worker_Building":
                    SWorker_Building worker_Building = SCfg.self.workerBuildingPool.borrowObject();
                    worker_Building.initLocalPosition();
                    go = worker_Building.gameObject;
                    break;
                case "Wall":
                    Wall wall = SCfg.self.wallPool.borrowObject();
                    wall.initLocalPosition();
                    go = wall.gameObject;
                    break;
            }
            if (go != null)
            {
                SBuilding sb = null;
                if (name == "Wall")
                {
                    sb = cloneRes(go, wallPanel.transform).GetComponent<SBuilding>();
                }else{
                    sb = cloneRes(go, buildingsPanel.transform).GetComponent<SBuilding>();
                }

                buildings.Add(sb);
                if (sb != null)
                {
                    // v2 holds cell coordinates, and the casts truncate them, so (12.7, 3.2)
                    // becomes cell (12, 3).
                    int x = (int)v2.x;
                    int y = (int)v2.y;
                    StBuilding stB = new StBuilding(StorageStruct.my.newMaxId(), building.GID, StorageStruct.my.id
                    ,1, x, y, 0,true);
                    sb.initBuilding(State.add, stB);
                }
            }
        }
    }
    /// <summary>
    /// 添加一个障碍物
    /// </summary>
    /// <param name="obstacle">数据</param>
    public void addObstacle(Obstacle obstacle, Vector2 v2)
    {
        // A TombStone is only created locally. Any other obstacle is reported to the server with
        // Net.Client().buildObstacle and appended to StorageStruct.my.obstacles before it is
        // initialised. Both kinds use State.load; putDownTombStone and generateObstacle both call
        // this method.
        if (obstacle != null)
        {
            String name = obstacle.Name;
            GameObject go = null;
            if (name == "TombStone")
            {
                go = SCfg.self.tombstonePool.borrowObject().gameObject;
            }
            else
            {
                go = Utl.cloneRes("obstacies/Prefab/" + name);
            }
            if (go != null)
            {
                SObstacle so = cloneRes(go, obstaciesPanel.transform).GetComponent<SObstacle>();
                if (so != null)
                {
                    int x = (int)v2.x;
                    int y = (int)v2.y;

                    StObstacle stB = new StObstacle(StorageStruct.my.newMaxId(), obstacle.ID, StorageStruct.my.id
                        , x, y);
                    if (so is STombStone)
                    {
                        so.initObstacle(State.load, stB);
                    }else{
                        Net.Client().buildObstacle(stB.id ,obstacle.ID, x, y);
                        StorageStruct.my.obstacles.Add(stB);
                        so.initObstacle(State.load, stB);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 添加一个装饰
    /// </summary>
    /// <param name="deco">数据</param>
    public void addDeco(Deco deco)
    {
        // A new decoration goes to the cell under the centre of the screen: getCenterPoint gives
        // the world hit point, SCfg.self.emptyObj is moved there so its local position can be
        // read, and getByMapXy2 turns that position into whole cell numbers.
        if (deco != null)
        {
            String name = deco.Name;
            GameObject go = Utl.cloneRes("decos/Prefab/" + name);
            if (go != null)
            {
                SDeco so = cloneRes(go, decosPanel.transform).GetComponent<SDeco>();
                //改变坐标位置
                SCfg.self.emptyObj.transform.position = getCenterPoint();
                if (so != null)
                {
                    Vector2 Co = getByMapXy2(SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
                    int x = (int)Co.x;
                    int y = (int)Co.y;
                    StDeco stB = new StDeco(StorageStruct.my.newMaxId(), deco.ID, StorageStruct.my.id
                        , x, y, true);
                    so.initDeco(State.add, stB);
                }
            }
        }
    }
    /// <summary>
    /// Same as addDeco, except the cell comes from v2, truncated to int; no occupancy check is made
    /// here.
    /// </summary>
    public void addTrap(Trap trap, Vector2 v2)
    {
        if (trap != null)
        {
            String name = trap.Name;
            GameObject go = Utl.cloneRes("traps/Prefab/" + name);

            if (go != null)
            {
                STrap so = cloneRes(go, trapsPanel.transform).GetComponent<STrap>();
                if (so != null)
                {
                    int x = (int)v2.x;
                    int y = (int)v2.y;
                    StTrap stB = new StTrap(StorageStruct.my.newMaxId(), trap.ID, StorageStruct.my.id
                        , x, y, true);
                    so.initTrap(State.add, stB);
                }
            }
        }
    }
    /// <summary>
    /// 检测该位置是否能放置
    /// </summary>
    /// <param name="point">左下角坐标</param>
    /// <param name="size">长宽</param>
    /// <returns></returns>
    public static bool getPlace(Vector3 point, int size)
    {
        // point is a local position that getByMapXy turns into fractional cells. The footprint
        // must lie inside the 40 by 40 grid, and every covered cell must be empty in
        // GLVar.lattices. Example: size 3 allows a corner from 0 to 37, so (37.5, 10) fails the
        // bound check, while (10.4, 10.4) passes it and tests cells 10 to 12 after truncation.
        Vector2 mapXy = getByMapXy(point.x, point.y);
        if (mapXy.x < 0 || mapXy.y < 0 || mapXy.x > 40 - size || mapXy.y > 40 - size)
            return false;
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                int newX = (int)(mapXy.x + x);
                int newY = (int)(mapXy.y + y);
                SMapUnit sMapUnit = GLVar.lattices[newX, newY];
                if (sMapUnit != null)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 检测该墙段是否可以放置
    /// </summary>
    /// <param name="walls"></param>
    /// <returns></returns>
    public static bool getPlaceWallLine(ArrayList walls)
    {
        // Applies the getPlace test to each wall of a line, using the position poor derives from
        // nowXY and InitXY and the size from tiled._num. The first wall that leaves the grid or
        // overlaps an occupied cell fails the whole line. selectTheLineWall has already emptied
        // the line's own cells, so its walls do not block each other.
        foreach(SMapUnit unit in walls)
        {
            Vector3 point = unit.poor(unit.nowXY, unit.InitXY);
            int size = unit.tiled._num;
            Vector2 mapXy = getByMapXy(point.x, point.y);
            if (mapXy.x < 0 || mapXy.y < 0 || mapXy.x > 40 - size || mapXy.y > 40 - size)
                return false;
            for (int x = 0; x < size; x++)
            {
                for (int y = 0; y < size; y++)
                {
                    int newX = (int)(mapXy.x + x);
                    int newY = (int)(mapXy.y + y);
                    SMapUnit sMapUnit = GLVar.lattices[newX, newY];
                    if (sMapUnit != null)
                        return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 检测该位置是否能放置
    /// </summary>
    /// <param name="v2">左下角行列坐标</param>
    /// <param name="size">长宽</param>
    /// <returns></returns>
    public static bool getPlace2(Vector2 v2, int size)
    {

        // Same test as getPlace for a corner that is already in cells, so no conversion is done;
        // getIdleCoordinate calls it with whole numbers.
        if (v2.x < 0 || v2.y < 0 || v2.x > 40 - size || v2.y > 40 - size)
            return false;
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                int newX = (int)(v2.x + x);
                int newY = (int)(v2.y + y);
                SMapUnit sMapUnit = GLVar.lattices[newX, newY];
                if (sMapUnit != null)
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 添加占领的坐标
    /// </summary>
    /// <param name="point"></param>
    /// <param name="size"></param>
    /// <param name="mapUnit"></param>
    public static Vector2 addLattice(Vector3 point, float size, SMapUnit mapUnit)
    {
        // Writes mapUnit into every covered cell from the truncated corner, and stores the
        // fractional corner in mapUnit.mapXY, which is also returned. Example: a point from
        // getByXy(3, 4) with size 2 fills cells (3,4), (3,5), (4,4) and (4,5). The footprint must
        // already lie inside the grid, as getPlace checks, or the array index throws.
        Vector2 mapXy = getByMapXy(point.x, point.y);
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                int newX = (int)(mapXy.x + x);
                int newY = (int)(mapXy.y + y);
                GLVar.lattices[newX, newY] = mapUnit;
            }
        }
        mapUnit.mapXY = mapXy;
        // Panel_Edge tracks only buildings: the empty branch skips non-buildings, and tombstones
        // are excluded as well.
        if (!(mapUnit is SBuilding)) { }
        else if (!(mapUnit is STombStone))
        {
            Panel_Edge.add(mapUnit);
        }

        return mapXy;
    }

    public static void emptyLattice(Vector3 point, float size, SMapUnit mapUnit)
    {
        // Inverse of addLattice: it sets the same cells to null and removes the edge entry for a
        // building that is not a tombstone. point must give the corner used when the unit was
        // added, or different cells are cleared.
        Vector2 mapXy = getByMapXy(point.x, point.y);
        for (int x = 0; x < size; x++)
        {
            for (int y = 0; y < size; y++)
            {
                int newX = (int)(mapXy.x + x);
                int newY = (int)(mapXy.y + y);
                GLVar.lattices[newX, newY] = null;
            }
        }
        if (!(mapUnit is SBuilding)) { }
        else if (!(mapUnit is STombStone))
        {
            Panel_Edge.empty(mapXy, (int)size);
        }
    }
    /// <summary>
    /// 根据map行列获取坐标轴的坐标
    /// </summary>
    /// <param name="x">行</param>
    /// <param name="y">列</param>
    /// <returns></returns>
    public static Vector3 getByXy(float x, float y)
    {
        // Converts a cell to a local position on the diamond layout: each step in x moves 27 right
        // and 21 down, and each step in y moves 27 left and 21 down. Example: cell (1, 0) gives
        // (27, -21), and cell (1, 1) gives (0, -42).
        Vector3 v3 = Vector3.zero;
        v3.x = -y * 27 + 27 * x;
        v3.y = -(y * 21 + x * 21);
        return v3;
    }
    /// <summary>
    /// 根据X,Y轴的坐标获取map行列的坐标(小数)
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public static Vector2 getByMapXy(float x, float y)
    {
        // Exact inverse of getByXy, with no rounding. Example: (27, -21) gives x = (1 + 1) / 2 = 1
        // and y = -(1 - 1) / 2 = 0, which is cell (1, 0).
        Vector2 mapXy = new Vector2(0, 0);
        mapXy.x = (x / 27 - (y / 21)) / 2f;
        mapXy.y = -((x / 27 + (y / 21)) / 2f);
        return mapXy;
    }
    /// <summary>
    /// 根据X,Y轴的坐标获取map行列的坐标(整数)
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    public static Vector2 getByMapXy2(float x, float y)
    {
        y = y - 777;//家园的Y轴是反的,所以要减去个数
        // After the 777 offset, the same inverse as getByMapXy is applied and both results are
        // floored. A negative fraction therefore goes down to the next lower cell, -0.2 becoming
        // -1, and the callers' range checks reject it.
        Vector2 mapXy = new Vector2(0, 0);
        mapXy.x = (x / 27 - (y / 21)) / 2f;
        mapXy.x = Mathf.Floor(mapXy.x);
        mapXy.y = Mathf.Floor(-((x / 27 + (y / 21)) / 2f));
        mapXy.y = Mathf.Floor(mapXy.y);
        return mapXy;
    }

    /// <summary>
    /// 替换建筑预览(可替换返回true)
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public static bool putDown(float x, float y)
    {
        // Returns true when the position is outside the 40 by 40 grid or its cell has no edge
        // object in GLVar.edges. When an edge is there, the edges panel is flashed through
        // showEdge and false is returned.
        Vector2 mapXy = getByMapXy2(x, y);
        if (mapXy.x < 0 || mapXy.y < 0 || mapXy.x > 39 || mapXy.y > 39)
            return true;
        int _mapX = (int)mapXy.x;
        int _mapY = (int)mapXy.y;
        EdgeObj edge = GLVar.edges[_mapX, _mapY];
        if (edge == null)
        {
            return true;
        }
        self.showEdge();
        return false;
    }

    /// <summary>
    /// 在该位置或其周围的空地放置墓碑
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public static void putDownTombStone(float x, float y)
    {
        // No tombstone is placed in PVE. An empty cell under the position gets the tombstone
        // directly; otherwise the 3 by 3 block around it is scanned from (x-1, y-1), stepping y
        // fastest, and the first empty in-grid cell gets it. Example: for an occupied (10, 10) the
        // order is (9,9), (9,10), (9,11), (10,9) and onward. If all nine cells are taken, or the
        // position is off the grid, nothing is placed.
        if (stUser.isPVE)
            return;
        Vector2 mapXy = getByMapXy2(x, y);
        if (mapXy.x >= 0 && mapXy.y >= 0 && mapXy.x <= 39 && mapXy.y <= 39)
        {
            int _mapX = (int)mapXy.x;
            int _mapY = (int)mapXy.y;
            SMapUnit edge = GLVar.lattices[_mapX, _mapY];
            if (edge == null)
            {
                FData.addDead(_mapX, _mapY);
                Obstacle ttt = data.DObstacles.getByName("TombStone");
                self.addObstacle(ttt, new Vector2(_mapX, _mapY));
            }
            else
            {
                _mapX -= 1;
                _mapY -= 1;
                int num = 3;
                for (int _x = 0; _x < num; _x++)
                {
                    for (int _y = 0; _y < num; _y++)
                    {
                        int mapX = _mapX + _x;
                        int mapY = _mapY + _y;
                        if (mapX >= 0 && mapY >= 0 && mapX <= 39 && mapY <= 39)
                        {
                            edge = GLVar.lattices[mapX, mapY];
                            if (edge == null)
                            {
                                FData.addDead(mapX, mapY);
                                Obstacle ttt = data.DObstacles.getByName("TombStone");
                                self.addObstacle(ttt, new Vector2(mapX, mapY));
                                return;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 获取摄像机中心点
    /// </summary>
    /// <returns></returns>
    public static Vector3 getCenterPoint()
    {
        // Casts a ray from the main camera through the middle of the screen and returns the hit
        // point; addDeco uses it to place new decorations at the centre of the view.
        Vector2 vector2 = new Vector2(Screen.width / 2f, Screen.height / 2f);
        RaycastHit rch = Utl.getCameraRayHit(SCfg.self.mainCamera.camera, vector2);
        return rch.point;
    }


    public static bool getByMapXyIsWall(float x, float y, Utl.Direction direction)
    {
        // Returns true only for an in-grid cell occupied by a Wall while stUser is set.
        Vector2 mapXy = getByMapXy2(x, y);
        if (mapXy.x < 0 || mapXy.y < 0 || mapXy.x > 39 || mapXy.y > 39)
            return false;
        SMapUnit sMapUnit = GLVar.lattices[(int)mapXy.x, (int)mapXy.y];
        if (stUser == null || !(sMapUnit is Wall))
            return false;
        return true;
    }

    /// <summary>
    /// 清理
    /// </summary>
    public static void clean()
    {
        // Resets all per-village state before a load: new empty 40 by 40 lattice and edge grids,
        // the builder counter, every GLVar building list, the pooled buildings, edge objects,
        // characters and workers, and the building counters. mapPanel is destroyed so that initMap
        // rebuilds it together with its child panels.
        stownDead = false;
        GLVar.lattices = new SMapUnit[40, 40];
        GLVar.edges = new EdgeObj[40, 40];
        if (self.panelAdd != null)
        {
            NGUITools.SetActive(self.panelAdd.gameObject, false);
            self.panelAdd.transform.parent = self.transform;
        }
        if (mapPanel != null)
        {
            UnityEngine.Object.Destroy(mapPanel.gameObject);
            mapPanel = null;
        }
        GLVar.useQueue = 0;
        SCfg.self.battle.clean();
        GLVar.darkElixirStorages.Clear();
        GLVar.elixirStorages.Clear();
        GLVar.goldStorages.Clear();
        GLVar.troopHousings.Clear();
        GLVar.mortars.Clear();
        GLVar.cannons.Clear();
        GLVar.archer_Towers.Clear();
        GLVar.bows.Clear();
        GLVar.wizard_Towers.Clear();
        GLVar.goldMines.Clear();
        GLVar.elixirPumps.Clear();
        GLVar.workers.Clear();
        GLVar.barracks.Clear();
        GLVar.tombStones.Clear();
        GLVar.buildUnits.Clear();
        GLVar.reservationUnits.Clear();
        GLVar.allianceCastle = null;
        GLVar.selectedUnit = null;
        // The guide is reinitialised only for the player's own home.
        if (GLVar.currMode == GLVar.Mode.normal)
        {
            UIPGuide.self.init();
        }
        SCfg.self.tombstonePool.Clear();
        UIPGuide.self.returnArrow (false);
        // Troops shown in housings are returned to CharacterPool and hidden; the characters list
        // itself is cleared near the end, after the workers are handled.
        foreach (SFCharacter sc in characters)
        {
            CharacterPool.returnObj(sc);
            NGUITools.SetActive(sc.gameObject, false);
        }
        if (GLVar.selectedUnit is Wall)
        {
            SCfg.self.wallPool.returnObject((Wall)GLVar.selectedUnit);
            NGUITools.SetActive(GLVar.selectedUnit.gameObject, false);
            GLVar.selectedUnit = null;
        }

        // Each edge object's num is reset to 0 before it goes back to edgePool, so a reused edge
        // starts empty.
        foreach (EdgeObj edge in edges)
        {
            NGUITools.SetActive(edge.gameObject, false);
            edge.num = 0;
            SCfg.self.edgePool.returnObject(edge);
        }

        edges.Clear();

        // Each building goes through returnObject, which cancels its pending Invoke calls before
        // pooling it; buildings is cleared only after every entry has been returned.
        foreach (SBuilding sb in buildings)
        {
            self.returnObject(sb);
        }
        SCfg.self.explosion2Pool.Clear();
        SCfg.self.teslaTowerPool.Clear();
        buildings.Clear();
        SCfg.self.battle.clean();

        // getSFWorker adds workers to GLVar.characters; here every entry is treated as an
        // SFWorker, told to finishWork and destroyed rather than pooled.
        foreach (SFWorker sfw in GLVar.characters)
        {
            sfw.finishWork();
            Destroy(sfw.gameObject);
        }
        buildingCount = 0;
        nowBuildingCount = 0;
        characters.Clear();
        GLVar.characters.Clear();
        GC.Collect();
    }

    /// <summary>
    /// Dispatches on the runtime type name, so a type whose name is not listed is neither pooled
    /// nor hidden. Each case cancels Invoke timers by method name, such as hideRuins,
    /// doSearchTargert, setSchedule and hiedSilder, so a pooled object does not fire them after
    /// reuse. Some types also need extra work: training, spell and laboratory timers, charges on
    /// mines and pumps, sRole.stop on Bow, Cannon and Mortar, and the hero timers on the Town_Hall.
    /// </summary>
    public void returnObject(object obj)
    {
        String type = obj.GetType().ToString();
        switch (type)
        {
            case "SAir_Defense":
                SAir_Defense sAir_Defense = (SAir_Defense)obj;
                sAir_Defense.CancelInvoke("hideRuins");
                sAir_Defense.CancelInvoke("doSearchTargert");
                sAir_Defense.CancelInvoke("setSchedule");
                sAir_Defense.CancelInvoke("hiedSilder");
                SCfg.self.airDefensePool.returnObject(sAir_Defense);
                NGUITools.SetActive(sAir_Defense.gameObject, false);
                break;
            case "SAlliance_Castle":
                SAlliance_Castle alliance_Castle = (SAlliance_Castle)obj;
                alliance_Castle.CancelInvoke("hideRuins");
                alliance_Castle.CancelInvoke("doSearchTargert");
                alliance_Castle.CancelInvoke("setSchedule");
                alliance_Castle.CancelInvoke("hiedSilder");
                SCfg.self.allianceCastlePool.returnObject(alliance_Castle);
                NGUITools.SetActive(alliance_Castle.gameObject, false);
                break;
            case "SArcher_Tower":
                SArcher_Tower archer_Tower = (SArcher_Tower)obj;
                archer_Tower.CancelInvoke("hideRuins");
                archer_Tower.CancelInvoke("doSearchTargert");
                archer_Tower.CancelInvoke("setSchedule");
                archer_Tower.CancelInvoke("hiedSilder");
                SCfg.self.archerTowerPool.returnObject(archer_Tower);
                NGUITools.SetActive(archer_Tower.gameObject, false);
                break;
            case "SBarrack":
                SBarrack barrack = (SBarrack)obj;
                barrack.cancelTrainingCharateInvoke();
                barrack.CancelInvoke("hideRuins");
                barrack.CancelInvoke("doSearchTargert");
                barrack.CancelInvoke("setSchedule");
                barrack.CancelInvoke("hiedSilder");
                SCfg.self.barrackPool.returnObject(barrack);
                NGUITools.SetActive(barrack.gameObject, false);
                break;
            case "SBow":
                SBow bow = (SBow)obj;
                bow.CancelInvoke("hideRuins");
                bow.CancelInvoke("doSearchTargert");
                bow.CancelInvoke("setSchedule");
                bow.CancelInvoke("hiedSilder");
                if (bow.sRole != null)
                {
                    bow.sRole.stop();
                }
                SCfg.self.bowPool.returnObject(bow);
                NGUITools.SetActive(bow.gameObject, false);
                break;
            case "SCannon":
                SCannon cannon = (SCannon)obj;
                cannon.CancelInvoke("hideRuins");
                cannon.CancelInvoke("doSearchTargert");
                cannon.CancelInvoke("setSchedule");
                cannon.CancelInvoke("hiedSilder");
                cannon.CancelInvoke("onfinishFire");
                if (cannon.sRole != null)
                {
                    cannon.sRole.stop();
                }
                SCfg.self.cannonPool.returnObject(cannon);
                NGUITools.SetActive(cannon.gameObject, false);
                break;
            case "CommunicationsMast":
                CommunicationsMast communicationsMast = (CommunicationsMast)obj;
                communicationsMast.CancelInvoke("hideRuins");
                communicationsMast.CancelInvoke("doSearchTargert");
                communicationsMast.CancelInvoke("setSchedule");
                communicationsMast.CancelInvoke("hiedSilder");
                SCfg.self.communicationsMastPool.returnObject(communicationsMast);
                NGUITools.SetActive(communicationsMast.gameObject, false);
                break;
            case "SElixir_Pump":
                SElixir_Pump elixir_Pump = (SElixir_Pump)obj;
                elixir_Pump.CancelInvoke("hideRuins");
                elixir_Pump.CancelInvoke("doSearchTargert");
                elixir_Pump.CancelInvoke("resourcesTask");
                elixir_Pump.CancelInvoke("hiedSilder");
                elixir_Pump.CancelInvoke("setSchedule");
                elixir_Pump.CancelCharge();
                SCfg.self.elixirPumpPool.returnObject(elixir_Pump);
                NGUITools.SetActive(elixir_Pump.gameObject, false);
                break;
            case "SElixir_Storage":
                SElixir_Storage elixir_Storage = (SElixir_Storage)obj;
                elixir_Storage.CancelInvoke("hideRuins");
                elixir_Storage.CancelInvoke("doSearchTargert");
                elixir_Storage.CancelInvoke("setSchedule");
                elixir_Storage.CancelInvoke("hiedSilder");
                SCfg.self.elixirStoragePool.returnObject(elixir_Storage);
                NGUITools.SetActive(elixir_Storage.gameObject, false);
                break;
            case "GoblinHut":
                GoblinHut goblinHut = (GoblinHut)obj;
                goblinHut.CancelInvoke("hideRuins");
                goblinHut.CancelInvoke("doSearchTargert");
                goblinHut.CancelInvoke("setSchedule");
                goblinHut.CancelInvoke("hiedSilder");
                SCfg.self.goblinHutPool.returnObject(goblinHut);
                NGUITools.SetActive(goblinHut.gameObject, false);
                break;
            case "SGold_Mine":
                SGold_Mine gold_Mine = (SGold_Mine)obj;
                gold_Mine.CancelInvoke("hideRuins");
                gold_Mine.CancelInvoke("doSearchTargert");
                gold_Mine.CancelInvoke("resourcesTask");
                gold_Mine.CancelInvoke("setSchedule");
                gold_Mine.CancelInvoke("hiedSilder");
                gold_Mine.CancelCharge();
                SCfg.self.goldMinePool.returnObject(gold_Mine);
                NGUITools.SetActive(gold_Mine.gameObject, false);
                break;
            case "SGold_Storage":
                SGold_Storage gold_Storage = (SGold_Storage)obj;
                gold_Storage.CancelInvoke("hideRuins");
                gold_Storage.CancelInvoke("doSearchTargert");
                gold_Storage.CancelInvoke("setSchedule");
                gold_Storage.CancelInvoke("hiedSilder");
                SCfg.self.goldStoragePool.returnObject(gold_Storage);
                NGUITools.SetActive(gold_Storage.gameObject, false);
                break;
            case "SLaboratory":
                SLaboratory laboratory = (SLaboratory)obj;
                laboratory.CancelInvoke("setSchedule");
                laboratory.CancelInvoke("doSearchTargert");
                laboratory.CancelInvoke("hideRuins");
                laboratory.cancelLaboratoryInvoke();
                laboratory.CancelInvoke("hiedSilder");
                SCfg.self.laboratoryPool.returnObject(laboratory);
                NGUITools.SetActive(laboratory.gameObject, false);
                break;
            case "SMortar":
                SMortar mortar = (SMortar)obj;
                mortar.CancelInvoke("hideRuins");
                mortar.CancelInvoke("doSearchTargert");
                mortar.CancelInvoke("setSchedule");
                mortar.CancelInvoke("hiedSilder");
                if (mortar.sRole != null)
                {
                    mortar.sRole.stop();
                }
                SCfg.self.mortarPool.returnObject(mortar);
                NGUITools.SetActive(mortar.gameObject, false);
                break;
            case "SSpell_Forge":
                SSpell_Forge spell_Forge = (SSpell_Forge)obj;
                spell_Forge.CancelInvoke("setSchedule");
                spell_Forge.CancelInvoke("doSearchTargert");
                spell_Forge.CancelInvoke("hideRuins");
                spell_Forge.CancelInvoke("hiedSilder");
                spell_Forge.cancelMakingSpellInvoke();
                SCfg.self.spellForgePool.returnObject(spell_Forge);
                NGUITools.SetActive(spell_Forge.gameObject, false);
                break;
            case "STesla_Tower":
                STesla_Tower tesla_Tower = (STesla_Tower)obj;
                tesla_Tower.CancelInvoke("setSchedule");
                tesla_Tower.CancelInvoke("doSearchTargert");
                tesla_Tower.CancelInvoke("hideRuins");
                tesla_Tower.CancelInvoke("hiedSilder");
                // Tesla towers are destroyed instead of being returned to teslaTowerPool; clean
                // clears that pool after all buildings have been processed.
                Destroy(tesla_Tower.gameObject);
                break;
            case "STown_Hall":
                STown_Hall town_Hall = (STown_Hall)obj;
                town_Hall.CancelInvoke("updateArcherQueen");
                town_Hall.CancelInvoke("updateBarbarianKing");
                town_Hall.CancelInvoke("updateArchmage");
                town_Hall.CancelInvoke("updateEngineer");
                town_Hall.CancelInvoke("setSchedule");
                town_Hall.CancelInvoke("doSearchTargert");
                town_Hall.CancelInvoke("hideRuins");
                town_Hall.CancelInvoke("hiedSilder");
                SCfg.self.townHallPool.returnObject(town_Hall);
                NGUITools.SetActive(town_Hall.gameObject, false);
                break;
            case "STroop_Housing":
                STroop_Housing troop_Housing = (STroop_Housing)obj;
                troop_Housing.CancelInvoke("setSchedule");
                troop_Housing.CancelInvoke("doSearchTargert");
                troop_Housing.CancelInvoke("hideRuins");
                troop_Housing.CancelInvoke("hiedSilder");
                SCfg.self.troopHousingPool.returnObject(troop_Housing);
                NGUITools.SetActive(troop_Housing.gameObject, false);
                break;
            case "SWizard_Tower":
                SWizard_Tower wizard_Tower = (SWizard_Tower)obj;
                wizard_Tower.CancelInvoke("setSchedule");
                wizard_Tower.CancelInvoke("doSearchTargert");
                wizard_Tower.CancelInvoke("hideRuins");
                wizard_Tower.CancelInvoke("hiedSilder");
                SCfg.self.wizardTowerPool.returnObject(wizard_Tower);
                NGUITools.SetActive(wizard_Tower.gameObject, false);
                break;
            case "SWorker_Building":
                SWorker_Building worker_Building = (SWorker_Building)obj;
                worker_Building.CancelInvoke("setSchedule");
                worker_Building.CancelInvoke("doSearchTargert");
                worker_Building.CancelInvoke("hiedSilder");
                worker_Building.CancelInvoke("hideRuins");
                SCfg.self.workerBuildingPool.returnObject(worker_Building);
                NGUITools.SetActive(worker_Building.gameObject, false);
                break;
            case "Wall":
                Wall wall = (Wall)obj;
                wall.CancelInvoke("setSchedule");
                wall.CancelInvoke("doSearchTargert");
                wall.CancelInvoke("hiedSilder");
                wall.CancelInvoke("hideRuins");
                SCfg.self.wallPool.returnObject(wall);
                NGUITools.SetActive(wall.gameObject, false);
                break;
        }
        // The attack loot gold and elixir totals are reset on every call, whatever the object
        // type.
        if (StorageStruct.attLoot != null)
        {
            StorageStruct.attLoot.lootGold = 0;
            StorageStruct.attLoot.lootElixir = 0;
        }
    }
    /// <summary>
    /// 分配金币
    /// </summary>
    /// <param name="gold"></param>
    /// <param name="list"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static int allocationGold(ref float gold, ArrayList list, int count)
    {
        // Spreads gold over gold storages in rounds. Each round offers every non-full storage an
        // equal share of gold / count. A storage whose share would reach MaxStoredGold is filled
        // exactly, marked full and dropped from count. When gold is less than count, the whole
        // remainder goes to the next open storage. The method recurses while gold and open
        // storages remain, leaves any overflow in gold through ref, and returns 0.
        if (count < 1)
            return 0;
        float userGold = (float)gold / count;
        foreach (SBuilding sb in list)
        {
            if (sb is SGold_Storage)
            {
                SGold_Storage sGold_Storage = (SGold_Storage)sb;
                if (sGold_Storage.isFull) continue;
                int __gold = sb.stBuilding.building().MaxStoredGold;
                // Example: 1000 gold and two empty storages of 300 each give a share of 500. The
                // first storage fills to 300, leaving 700 and count 1; the second also fills,
                // leaving 400 and count 0, so recursion stops with 400 left in gold. With 100 gold
                // instead, each storage gets 50 and gold ends at 0.
                if (gold >= count)
                {
                    int filled = (int)(userGold + sGold_Storage.resources);
                    if (__gold <= filled)
                    {
                        gold = gold - (__gold - sGold_Storage.resources);
                        sGold_Storage.isFull = true;
                        sGold_Storage.resources = __gold;
                        count--;
                    }
                    else
                    {
                        gold = gold - (int)userGold;
                        sGold_Storage.isFull = false;
                        sGold_Storage.resources = filled;
                    }
                }
                else
                {
                    int filled = (int)(gold + sGold_Storage.resources);
                    if (__gold <= filled)
                    {
                        gold = gold - (__gold - sGold_Storage.resources);
                        sGold_Storage.isFull = true;
                        sGold_Storage.resources = __gold;
                        count--;
                    }
                    else
                    {
                        gold = 0;
                        sGold_Storage.isFull = false;
                        sGold_Storage.resources = filled;
                    }
                }
                sGold_Storage.nowResources = sGold_Storage.resources;
            }
        }
        if (gold > 0 && count > 0)
        {
            return allocationGold(ref gold, list, count);
        }
        return 0;
    }
    /// <summary>
    /// Same round-based split as allocationGold, using elixir storages and MaxStoredElixir.
    /// </summary>
    public static int allocationElixir(ref float elixir, ArrayList list, int count)
    {
        if (count < 1)
            return 0;
        float userElixir = (float)elixir / count;
        foreach (SBuilding sb in list)
        {
            if (sb is SElixir_Storage)
            {
                SElixir_Storage sElixir_Storage = (SElixir_Storage)sb;
                if (sElixir_Storage.isFull) continue;
                int __elixir = sb.stBuilding.building().MaxStoredElixir;
                if (elixir >= count)
                {
                    int filled = (int)(userElixir + sElixir_Storage.resources);
                    if (__elixir <= filled)
                    {
                        elixir = elixir - ( __elixir - sElixir_Storage.resources);
                        sElixir_Storage.isFull = true;
                        sElixir_Storage.resources = __elixir;
                        count--;
                    }
                    else
                    {
                        elixir = elixir - (int)userElixir;
                        sElixir_Storage.isFull = false;
                        sElixir_Storage.resources = filled;
                    }
                }
                else
                {
                    int filled = (int)(elixir + sElixir_Storage.resources);
                    if (__elixir <= filled)
                    {
                        elixir = elixir - (__elixir - sElixir_Storage.resources);
                        sElixir_Storage.isFull = true;
                        sElixir_Storage.resources = __elixir;
                        count--;
                    }
                    else
                    {
                        elixir = 0;
                        sElixir_Storage.isFull = false;
                        sElixir_Storage.resources = filled;
                    }
                }
                sElixir_Storage.nowResources = sElixir_Storage.resources;
            }
        }
        if (elixir > 0 && count > 0)
        {
            return allocationElixir(ref elixir, list, count);
        }
        return 0;
    }

    /// <summary>
    /// Works out how much gold the village shows and places it in the Town_Hall and the gold
    /// storages, then updates each storage's fill sprite; allocationResources calls it during
    /// initMap.
    /// </summary>
    public static void initAllocationGold()
    {
        float gold = 0;
        // In PVE the amount comes from the NPC table minus what the player has already robbed from
        // that NPC, and is never below 0; otherwise it is the user's saved gold.
        if (stUser.isPVE)
        {
            Database.Npc n = data.DNpcs.getById(stUser.id);
            NNpc np = StorageStruct.my.getMyNPCById(stUser.id);
            
            if (n != null)
            {
                gold = n.Gold;
            }
            if (np != null)
            {

                gold = gold - Math.Abs(np.robG);
            }
            gold = gold < 0 ? 0 : gold;
        }
        else
        {
            gold = stUser.gold;
        }
        float xx = 1;
        // In a raid the visible gold is scaled: for a player village by global 33 as a percentage,
        // then for either kind by the clan effect value when it is 0 or more. The result is added
        // to the loot total. Example: 100000 gold, global 33 at 20 and a clan value of 10 give
        // 100000 * 0.2 * 0.9 = 18000.
        if (GLVar.currMode == GLVar.Mode.fight)
        {
            if (!stUser.isPVE)
            {
                Database.Global g = data.DGlobals.getById(33);
                if (g != null)
                {
                    xx = g.NumberValue / 100f;
                }
                gold = gold * xx;
            }
            int clanInt = UIDataUtil.getClanGodEffectVal(stUser, 6);
            if (clanInt >= 0)
            {
                gold = gold * (1 - clanInt / 100f);
            }
            StorageStruct.attLoot.lootGold += (int)gold;
        }
        // On the home village, reaching the gold cap cancels each gold mine's charge and switches
        // it to the storage-full display; dropping below the cap hides that display and restarts
        // resourcesTask. GLVar.maxGold records which case applies.
        if (GLVar.currMode == GLVar.Mode.normal)
        {
            if (gold >= stUser.getMaxGold())
            {
                GLVar.maxGold = true;
                foreach (SBuilding sb in GLVar.goldMines)
                {
                    if (sb.panelCharge.stateType != Panel_Charge.Type.StorageFill)
                    {
                        sb.CancelCharge();
                        sb.showStorageFill();
                    }
                }
            }
            else
            {
                GLVar.maxGold = false;
                foreach (SBuilding sb in GLVar.goldMines)
                {
                    if (sb.panelCharge.stateType == Panel_Charge.Type.StorageFill)
                    {
                        sb.panelCharge.hideCharge();
                        sb.resourcesTask();
                    }
                }
            }
        }

        // A player's Town_Hall is filled first, up to its MaxStoredGold, and only the rest is
        // split over the storages. In PVE the storages come first, and the Town_Hall takes
        // whatever allocationGold leaves over.
        if (!stUser.isPVE)
        {
            STown_Hall town_Hall = GLVar.town_Hall;
            int __gold = town_Hall.stBuilding.building().MaxStoredGold;
            town_Hall.gold_resources = (gold > __gold ? __gold : (int)gold);
            town_Hall.now_gold_Resources = town_Hall.gold_resources;
            gold -= town_Hall.gold_resources;
        }

        ArrayList list = GLVar.goldStorages;
        int goldCount = list.Count;
        // Storages are emptied and unmarked before the split, because allocationGold adds to their
        // current resources and skips full ones.
        foreach (SBuilding sb in list)
        {
            int __gold = sb.stBuilding.building().MaxStoredGold;
            if (sb is SGold_Storage)
            {
                SGold_Storage sGold_Storage = (SGold_Storage)sb;
                sGold_Storage.resources = 0;
                sGold_Storage.isFull = false;
            }
        }
        allocationGold(ref gold, list, goldCount);
        if (stUser.isPVE)
        {
            STown_Hall town_Hall = GLVar.town_Hall;
            town_Hall.gold_resources = (int)gold;
            town_Hall.now_gold_Resources = town_Hall.gold_resources;
        }
        // The fill sprite follows the ratio of stored gold to MaxStoredGold scaled by the same
        // raid factor xx: 0.9 or more shows full, 0.6 or more percent60, 0.3 or more percent30,
        // and anything lower percent10. Example: 1500 in a storage whose scaled maximum is 5000
        // gives 0.3, so percent30.
        foreach (SBuilding sb in GLVar.goldStorages)
        {
            if (sb is SGold_Storage)
            {
                float gj = sb.stBuilding.building().MaxStoredGold * xx;
                SGold_Storage ascz = (SGold_Storage)sb;
                ascz.maxResources = (int)gj;
                float zb = ascz.resources / gj;
                string zx = "percent10";
                if (zb >= 0.9f)
                {
                    zx = "full";
                }
                else if (zb >= 0.6f)
                {
                    zx = "percent60";
                }
                else if (zb >= 0.3f)
                {
                    zx = "percent30";
                }
                sb.sRole.storage(zx);
            }
        }
    }

    /// <summary>
    /// Elixir counterpart of initAllocationGold: the same source, raid scaling, cap handling on
    /// elixir pumps, Town_Hall order and fill sprites.
    /// </summary>
    public static void initAllocationElixir()
    {
        float elixir = 0;
        if (stUser.isPVE)
        {
            Database.Npc n = data.DNpcs.getById(stUser.id);

            NNpc np = StorageStruct.my.getMyNPCById(stUser.id);
            
            if (n != null)
            {
                elixir = n.Elixir;
            }
            if (np != null)
            {

                elixir = elixir - Math.Abs(np.robE);
            }
            elixir = elixir < 0 ? 0 : elixir;
        }
        else
        {
            elixir = stUser.elixir;
        }
        float xx = 1;
        if (GLVar.currMode == GLVar.Mode.fight)
        {
            if (!stUser.isPVE)
            {
                Database.Global g = data.DGlobals.getById(33);
                if (g != null)
                {
                    xx = g.NumberValue / 100f;
                }
                elixir = elixir * xx;
            }
            int clanInt = UIDataUtil.getClanGodEffectVal(stUser, 6);
            if (clanInt >= 0)
            {
                elixir = elixir * (1 - clanInt / 100f);
            }
            StorageStruct.attLoot.lootElixir += (int)elixir;
        }
        if (GLVar.currMode == GLVar.Mode.normal)
        {
            if (elixir >= stUser.getMaxElixir())
            {
                GLVar.maxElixir = true;
                foreach (SBuilding sb in GLVar.elixirPumps)
                {
                    if (sb.panelCharge.stateType != Panel_Charge.Type.StorageFill)
                    {
                        sb.CancelCharge();
                        sb.showStorageFill();
                    }
                }
            }
            else
            {
                GLVar.maxElixir = false;
                foreach (SBuilding sb in GLVar.elixirPumps)
                {
                    if (sb.panelCharge.stateType == Panel_Charge.Type.StorageFill)
                    {
                        sb.panelCharge.hideCharge();
                        sb.resourcesTask();
                    }
                }
            }
        }
        if (!stUser.isPVE)
        {
            STown_Hall town_Hall = GLVar.town_Hall;
            int __elixir = town_Hall.stBuilding.building().MaxStoredElixir;
            town_Hall.elixir_resources = (elixir > __elixir ? __elixir : (int)elixir);
            town_Hall.now_elixir_Resources = town_Hall.elixir_resources;
            elixir -= town_Hall.elixir_resources;
        }
        ArrayList list = GLVar.elixirStorages;
        int goldCount = list.Count;
        foreach (SBuilding sb in list)
        {
            int __elixir = sb.stBuilding.building().MaxStoredElixir;
            if (sb is SElixir_Storage)
            {
                SElixir_Storage sElixir_Storage = (SElixir_Storage)sb;
                sElixir_Storage.resources = 0;
                sElixir_Storage.isFull = false;
            }
        }
        allocationElixir(ref elixir, list, goldCount);
        if (stUser.isPVE)
        {
            STown_Hall town_Hall = GLVar.town_Hall;
            town_Hall.elixir_resources = (int)elixir;
            town_Hall.now_elixir_Resources = town_Hall.elixir_resources;
        }
        foreach (SBuilding sb in GLVar.elixirStorages)
        {
            if (sb is SElixir_Storage)
            {
                float gj = sb.stBuilding.building().MaxStoredElixir * xx;
                SElixir_Storage ascz = (SElixir_Storage)sb;
                ascz.maxResources = (int)gj;
                float zb = ascz.resources / gj;
                string zx = "percent10";
                if (zb >= 0.9f)
                {
                    zx = "full";
                }else if (zb >= 0.6f)
                {
                    zx = "percent60";
                }else if(zb >= 0.3f){
                    zx = "percent30";       
                }
                sb.sRole.storage(zx);
            }
        }
    }

    /// <summary>
    /// Gold is placed before elixir; each call resets and refills only its own storage list.
    /// </summary>
    public static void allocationResources()
    {
        initAllocationGold();
        initAllocationElixir();
    }

    /// <summary>
    /// Computes the cup points at stake in an attack from the attacker's points a and the
    /// defender's points b. The value 1 / (1 + 10^((b - a) / 400)) sets the win reward d to 60
    /// times one minus that value, truncated, and the loss e to 40 times it. Example: a = b = 1000
    /// gives 0.5, so d = 30 and e = 20.
    /// </summary>
    public static void getCup()
    {
        double a = StorageStruct.my.points;
        double b = STown.stUser.points;
        double c = a - b;
        int d = (int)(60 * (1d - 1d / (1d + Math.Pow(10, (b - a) / 400))));
        double e = 40 * (0 - 1d / (1d + Math.Pow(10, (b - a) / 400)));
        e = Math.Abs(e);
        // An attacker with 800 points or less loses proportionally less: with a = b = 600, e is 20
        // * 0.6 = 12.
        if (a <= 800)
        {
            e = (a / 1000) * e;
        }
        // Unless the attacker has 0 points, both values are raised to at least 1.
        if (a != 0)
        {
            d = d < 1 ? 1 : d;
            e = e < 1 ? 1 : e;
        }
        // An attacker who leads by 800 points or more gets a win reward of 0, even after the
        // minimum of 1 above.
        if (c >= 800)
        {
            d = 0;
        }
        // lostPoint is truncated to an integer when stored.
        StorageStruct.attLoot.lootPoint = d;
        StorageStruct.attLoot.lostPoint = (int)e;
    }
    /// <summary>
    /// 把兵种占用的空间分配到空间最大的兵营
    /// </summary>
    /// <returns></returns>
    public static STroop_Housing updateTroopHousings(int housingSpace)
    {
        // Reserves housingSpace in the housing with the most free space. If the space fits, that
        // housing is returned; otherwise it is filled, the remainder carries over, and the method
        // recurses while some housing still has room, returning null when none does. Example: free
        // space 10 and 4 with space 12 fills the first, leaving 2 for the second, which is
        // returned. GLVar.troopHousings must hold at least one housing, since the result of
        // getMinTroopHousings is read without a null check.
        STroop_Housing troop_Housing = getMinTroopHousings();
        int cha = (int)(troop_Housing.maxNum - troop_Housing.nowNum);

        if(cha >= housingSpace){
            troop_Housing.nowNum += housingSpace;
            return troop_Housing ;
        }else{
            troop_Housing.nowNum += cha;
            housingSpace -= cha;
            troop_Housing = getMinTroopHousings();
            cha = (int)(troop_Housing.maxNum - troop_Housing.nowNum);
            if (cha > 0)
            {
                return updateTroopHousings(housingSpace);
            }
            return null;
        }
    }
    /// <summary>
    /// Returns the first housing in list order with at least count free space, or null.
    /// </summary>
    public static STroop_Housing getMinTroopHousings2(int count)
    {
        ArrayList list = GLVar.troopHousings;
        foreach (STroop_Housing troop_Housing in list)
        {
            int cha = (int)(troop_Housing.maxNum - troop_Housing.nowNum);
            if (cha >= count)
            {
                return troop_Housing;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取空间最大的兵营
    /// </summary>
    /// <returns></returns>
    public static STroop_Housing getMinTroopHousings()
    {
        // Whatever the name suggests, this returns the housing with the largest free space, maxNum
        // - nowNum. On a tie the earlier one in GLVar.troopHousings wins, and an empty list gives
        // null.
        ArrayList list = GLVar.troopHousings;
        STroop_Housing re = null;
        int count = 0;
        foreach (STroop_Housing troop_Housing in list)
        {
            int cha = (int)(troop_Housing.maxNum - troop_Housing.nowNum);
            if (re == null)
            {
                count = cha;
                re = troop_Housing;
            }
            else
            {
                if (cha > count)
                {
                    count = cha;
                    re = troop_Housing;
                }
            }
        }
        return re;
    }
    /// <summary>
    /// 初始化兵营的数量
    /// </summary>
    public static void initTroopHousings2()
    {
        // Shows stored troops in their housings one unit at a time. Space for each unit is
        // reserved with updateTroopHousings, and the whole method stops when no housing has room.
        // Each housing's countIDs maps a character id to the indices into characters of the units
        // it shows.
        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack
            || GLVar.currMode == GLVar.Mode.visit)
        {
            return;
        }
        foreach (StCharacter sc in stUser.characters)
        {
            if (sc.num <= 0)
            {
                continue;
            }
            for (int i = 0; i < sc.num; i++)
            {
                
                int housingSpace = (int)sc.character().HousingSpace;
                STroop_Housing troop_Housing = updateTroopHousings(housingSpace);
                if (troop_Housing == null)
                {
                    return;
                }
                object stored = troop_Housing.countIDs[sc.characterId];
                ArrayList list = new ArrayList();
                if (stored != null)
                {
                    list = (ArrayList)stored;
                }
                int index = 0;
                // Once a housing shows troopHousingMaxCount units, a random unit of the character
                // type with the most entries there is hidden and returned to CharacterPool to make
                // room for the new one. It stays in characters, so the other stored indices remain
                // valid; only its index is removed from countIDs.
                if (GLVar.troopHousingMaxCount <= troop_Housing.count)
                {
                    ArrayList largest = new ArrayList();
                    object key  = null;
                    foreach (DictionaryEntry entry in troop_Housing.countIDs)
                    {
                        ArrayList ids = (ArrayList)entry.Value;
                        if (ids != null && ids.Count > largest.Count)
                        {
                            largest = ids;
                            key = entry.Key;
                        }
                    }
                    index = Toolkit.NumEx.NextInt(largest.Count);
                    index = (int)largest[index];
                    SFCharacter sFCharacter = (SFCharacter)characters[index];
                    if (sFCharacter != null)
                    {
                        if (key != null)
                        {
                            // largest holds boxed integers, so Remove drops the entry equal to
                            // index.
                            largest.Remove(index);
                            troop_Housing.countIDs[key] = largest;
                        }
                        CharacterPool.returnObj(sFCharacter);
                        NGUITools.SetActive(sFCharacter.gameObject, false);
                    }
                }
                // ArrayList.Add returns the new element's index, and countIDs records that index.
                // count stops growing at troopHousingMaxCount, so from then on every new unit
                // replaces one already shown.
                index = STown.characters.Add(FPublic.deployCharacter(sc.character().Name,sc.getLvl(), troop_Housing.point.position, null, null, -1, troop_Housing));
                list.Add(index);
                troop_Housing.countIDs[sc.characterId] = list;
                if (troop_Housing.count < GLVar.troopHousingMaxCount )
                {
                    troop_Housing.count++;
                }
            }
        }
    }
    

    /// <summary>
    /// 初始化兵营的数量
    /// </summary>
    /// <param name="characterNum"> 格式: id,num </param>
    public static int initTroopHousings(Hashtable characterNum)
    {
        // Places as many units of each character as fit in the housing with the most free space,
        // then recurses with the counts still left. characterNum maps character ids to counts and
        // needs an entry for every character in stUser.characters; when it is null it is built
        // from the saved counts. The return value is 0.
        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack
            || GLVar.currMode == GLVar.Mode.visit)
        {
            return 0;
        }
        if (characterNum == null)
        {
            characterNum = new Hashtable();
            foreach (StCharacter sc in stUser.characters)
            {
                characterNum.Add(sc.characterId, sc.num);
            }
        }
        foreach (StCharacter sc in STown.stUser.characters)
        {
            float housingSpace = (int)sc.character().HousingSpace;
            
            int count = (int)characterNum[sc.characterId];
            if (count < 1)
            {
                continue;
            }
            STroop_Housing troop_Housing = getMinTroopHousings();
            if (null != troop_Housing)
            {
                int xcount = troop_Housing.maxNum - troop_Housing.nowNum;
                // Example: HousingSpace 5, free space 12 and count 3 give yy = 2 units that fit;
                // nowNum grows by 10, two units are deployed, and the call recurses with count 1
                // for that character. A character with no room for even one unit is skipped.
                int yy = (int)(xcount / housingSpace);
                if (yy < 1)
                {
                    continue;
                }
                if (count > yy)
                {
                    troop_Housing.nowNum += (int)(yy * housingSpace);
                    for (int i = 0; i < yy; i++)
                    {
                        STown.characters.Add(FPublic.deployCharacter(sc.character().Name,sc.getLvl(), troop_Housing.point.position, null, null, -1,troop_Housing));
                    }
                    count -= yy;
                }
                else
                {
                    troop_Housing.nowNum += (int)(count * housingSpace);
                    for (int i = 0; i < count; i++)
                    {
                        STown.characters.Add(FPublic.deployCharacter(sc.character().Name, sc.getLvl(), troop_Housing.point.position, null, null, -1, troop_Housing));
                    }
                    count = 0;
                }
                characterNum[sc.characterId] = count;
                if (count > 0)
                {
                    return initTroopHousings(characterNum);
                }
            }
        }
        return 0;
    }



    /// <summary>
    /// Turns the defences relative to the Town_Hall's local position and does nothing without a
    /// Town_Hall. Mortars, cannons and bows get palyDial with true only outside fight and playBack
    /// modes, and only when they are neither counting down nor reserved. Archer and wizard towers
    /// always use the single-argument overload.
    /// </summary>
    public static void initBuildingDirection()
    {
        if (GLVar.town_Hall == null)
            return;
        Vector2 town_Hall_Position = GLVar.town_Hall.transform.localPosition;
        foreach (SMortar mortar in GLVar.mortars)
        {
            if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack
                || mortar.stBuilding.cooldown > 0
                || mortar.stBuilding.isReservation)
            {
                mortar.palyDial(false, GLVar.town_Hall.transform.localPosition, false);
            }
            else
            {
                mortar.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
        }
        foreach (SCannon cannon in GLVar.cannons)
        {
            if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack
                || cannon.stBuilding.cooldown > 0
                || cannon.stBuilding.isReservation)
            {
                cannon.palyDial(false, GLVar.town_Hall.transform.localPosition, false);
            }
            else
            {
                cannon.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
        }
        foreach (SArcher_Tower archer_Tower in GLVar.archer_Towers)
        {
            archer_Tower.palyDial(GLVar.town_Hall.transform.localPosition);
        }
        foreach (SWizard_Tower wizard_Tower in GLVar.wizard_Towers)
        {
            wizard_Tower.palyDial(GLVar.town_Hall.transform.localPosition);
        }
        foreach (SBow bow in GLVar.bows)
        {
            if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack
                || bow.stBuilding.cooldown > 0
                || bow.stBuilding.isReservation)
            {
                bow.palyDial(false, GLVar.town_Hall.transform.localPosition, false);
            }
            else
            {
                bow.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
        }
    }

    /// <summary>
    /// 初始兵营
    /// </summary>
    public void startBarrackFactorys()
    {

        // Every barrack loads its local data, but training timers start only in normal mode on a
        // barrack with no countdown, no regen and no reservation; the spell forge and the
        // laboratory below use the same conditions.
        foreach (SBarrack _sBarrack in GLVar.barracks)
        {
            _sBarrack.initLocalData();
            if (GLVar.currMode == GLVar.Mode.normal
                && _sBarrack.stBuilding.cooldown == 0
                && !_sBarrack.regen
                && !_sBarrack.stBuilding.isReservation)
            {
                _sBarrack.initTrainingCharateInvoke(null, null);
            }
        }
    }

    /// <summary>
    /// 初始法术工厂
    /// </summary>
    public void startSpellForgeFactorys()
    {
        if (GLVar.spell_Forge != null)
        {
            GLVar.spell_Forge.initSpellForgeData();
            if (GLVar.currMode == GLVar.Mode.normal && GLVar.spell_Forge.stBuilding.cooldown == 0
                && !GLVar.spell_Forge.regen
                && !GLVar.spell_Forge.stBuilding.isReservation)
            {
                GLVar.spell_Forge.initMakingSpellInvoke(null, null);
            }
        }
    }

    /// <summary>
    /// 初始实验室
    /// </summary>
    public void startLaboratoryFactorys()
    {
        if (GLVar.laboratory != null)
        {
            GLVar.laboratory.initData();
            if (GLVar.currMode == GLVar.Mode.normal && GLVar.laboratory.stBuilding.cooldown == 0
                && !GLVar.laboratory.regen
                && !GLVar.laboratory.stBuilding.isReservation)
            {
                GLVar.laboratory.initLaboratoryInvoke(null, null);
            }
        }
    }

    //===========================================方法===================================

    public static Vector2 getNextXY(Vector2 _v2, int size)
    {
        // Steps from _v2 by size in the direction given by the truncated difference from
        // GLVar.historicalCoordinates: a component of -1 or 1 moves that axis by size.
        // IdleCoordinates picks the spot instead when the truncated coordinates are unchanged by
        // the subtraction, as with (0, 0), or the new cell is off the grid or occupied. Only that
        // one cell is checked, not the whole footprint. Example: _v2 (10, 10),
        // historicalCoordinates (9, 10) and size 2 give (1, 0), so (12, 10) is returned if that
        // cell is empty.
        int x = (int)_v2.x;
        int y = (int)_v2.y;
        Vector2 _v22 = _v2 - GLVar.historicalCoordinates;

        int historicalX = (int)_v22.x;
        int historicalY = (int)_v22.y;
        if (x == historicalX && y == historicalY)
        {
            return IdleCoordinates(_v2, size);
        }
        if (historicalX == -1)
            x -= size;
        if (historicalX == 1)
            x += size;
        if (historicalY == -1)
            y -= size;
        if (historicalY == 1)
            y += size;
        if (x > 39 || x < 0
            || y > 39 || y < 0)
        {
            return IdleCoordinates(_v2, size);
        }
        else
        {
            SMapUnit sMapUnit = GLVar.lattices[x, y];
            if (sMapUnit != null)
            {
                return IdleCoordinates(_v2, size);
            }
            else
            {
                _v2 = new Vector2(x, y);
            }
        }
        return _v2;
    }

    /// <summary>
    /// 获取对应四个方向的空闲的坐标
    /// </summary>
    /// <param name="v2"></param>
    /// <param name="size"></param>
    /// <returns></returns>
    public static Vector2 IdleCoordinates(Vector2 v2, int size)
    {
        // Tries the cells size away to the left in x, right in x, down in y and up in y, in that
        // order, and returns the first one inside the grid whose single cell is empty. If none
        // qualifies, the input is returned unchanged. Example: (0, 5) with size 1 skips (-1, 5)
        // and returns (1, 5) if that cell is empty.
        int x = (int)v2.x;
        int y = (int)v2.y;
        for (int i = 0; i < 4; i++)
        {
            int __x = x;
            int __y = y;
            switch (i)
            {
                case 0:
                    __x = x - size;
                    break;
                case 1:
                    __x = x + size;
                    break;
                case 2:
                    __y = y - size;
                    break;
                case 3:
                    __y = y + size;
                    break;
            }
            if (__x > 39 || __x < 0
                || __y > 39 || __y < 0)
            {
                continue;
            }
            SMapUnit sMapUnit = GLVar.lattices[__x, __y];
            if (sMapUnit != null)
            {
                continue;
            }
            else
            {
                v2 = new Vector2(__x, __y);
                break;
            }
        }
        return v2;
    }

    public void showEdge()
    {
        // Brings edgesPanel forward to z 509 and replays its alpha tween from the start; hideEdge
        // is set as the finish callback, so the panel returns to z 600 after the fade.
        Vector3 vector = edgesPanel.transform.localPosition;
        vector.z = 509;
        edgesPanel.transform.localPosition = vector;
        TweenAlpha ta = edgesPanel.GetComponent<TweenAlpha>();
        if (ta != null)
        {
            ta.Reset();
            ta.Play(true);
            ta.onFinished = hideEdge;
        }
    }

    public void hideEdge(UITweener tween)
    {
        // The tween's own panel is only checked for presence; the position reset always applies to
        // the static edgesPanel.
        UIPanel panel = tween.GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 vector = edgesPanel.transform.localPosition;
            vector.z = 600;
            edgesPanel.transform.localPosition = vector;
        }
    }

    /// <summary>
    /// 把主相机的目标设置为Transform
    /// </summary>
    /// <param name="transform"></param>
    public void setmainCamera(Transform transform)
    {
        // SmoothFollow gets the target for only half a second, because delmainCamera is invoked by
        // name to clear it; nothing happens when the main camera has no SmoothFollow.
        SmoothFollow smart = SCfg.self.mainCamera.GetComponent<SmoothFollow>();
        if (smart != null)
        {
            smart.target = transform;
            this.Invoke("delmainCamera", 0.5f);
        }
    }
    /// <summary>
    /// 把主相机的目标删除
    /// </summary>
    public void delmainCamera()
    {
        SmoothFollow smart = SCfg.self.mainCamera.GetComponent<SmoothFollow>();
        if (smart != null)
        {
            smart.target = null;
        }
    }
    /// <summary>
    /// 从随机位置开始按方向寻找空闲的位置
    /// </summary>
    /// <param name="type">方向</param>
    /// <param name="size">障碍物大小</param>
    /// <returns></returns>
    public Vector2 getIdleCoordinate(Direction type, int size)
    {
        // Starts at a random cell from NumEx.NextInt(0, 39) and scans in the order type gives,
        // returning the first corner where getPlace2 accepts a size by size footprint. Top scans x
        // and y upward, Bottom both downward, Left x up and y down, and Right x down and y up.
        // (-1, -1) means nothing was found, and generateObstacle checks for it.
        float x = NumEx.NextInt(0, 39);
        float y = NumEx.NextInt(0, 39);
        Vector2 v2 = Vector2.one;
        switch (type)
        {
            case Direction.Top:
                for (; x < 40; x++)
                {
                    for (; y < 40; y++)
                    {
                        v2 = new Vector2(x, y);
                        if (STown.getPlace2(v2, size))
                        {
                            return v2;
                        }
                    }
                }
                break;
            case Direction.Bottom:
                for (; x > -1; x--)
                {
                    for (; y > -1; y--)
                    {
                        v2 = new Vector2(x, y);
                        if (STown.getPlace2(v2, size))
                        {
                            return v2;
                        }
                    }
                }
                break;
            case Direction.Left:
                for (; x < 40; x++)
                {
                    for (; y > -1; y--)
                    {
                        v2 = new Vector2(x, y);
                        if (STown.getPlace2(v2, size))
                        {
                            return v2;
                        }
                    }
                }
                break;
            case Direction.Right:
                for (; x > -1; x--)
                {
                    for (; y < 40; y++)
                    {
                        v2 = new Vector2(x, y);
                        if (STown.getPlace2(v2, size))
                        {
                            return v2;
                        }
                    }
                }
                break;
        }
        return new Vector2(-1, -1);
    }
    /// <summary>
    /// 生成障碍物
    /// </summary>
    public void generateObstacle()
    {
        // Picks a random scan direction and a random obstacle type, then places the obstacle
        // through addObstacle at the spot getIdleCoordinate finds, using the type's Width as the
        // footprint size.
        int xxx = NumEx.NextInt(1, 4);
        Direction direction = Direction.Top;
        switch (xxx)
        {
            case 1:
                direction = Direction.Top;
                break;
            case 2:
                direction = Direction.Bottom;
                break;
            case 3:
                direction = Direction.Left;
                break;
            case 4:
                direction = Direction.Right;
                break;
        }
        // obstacleList is a static cache filled from the obstacle table on first use with the
        // types whose Renascence is 1; clean does not clear it.
        if (obstacleList.Count == 0)
        {
            ArrayList zzz = data.DObstacles.getAll();
            foreach (Database.Obstacle o in zzz)
            {
                if (o.Renascence == 1)//是否允许随机生成
                {
                    obstacleList.Add(o);
                }
            }
        }
        int count = obstacleList.Count;
        int index = NumEx.NextInt(count);
        Database.Obstacle o1 = (Database.Obstacle)obstacleList[index];
        Vector2 v2 = Vector2.one;
        if (o1 != null)
        {
            v2 = getIdleCoordinate(direction, o1.Width);
            if (v2.x > -1 && v2.y > -1)
            {
                addObstacle(o1, v2);
            }
        }
    }

    /// <summary>
    /// 添加联盟城堡
    /// </summary>
    public void addAllianceCastle()
    {
        // Adds a castle placeholder when the loaded data had none and the village is not PVE. Its
        // cell comes from globals 101 and 102, and its StBuilding uses building 100001401. It goes
        // through initBuilding with State.load and into buildings, but unlike castles from
        // initBuilds it is never counted in buildingCount.
        if(GLVar.allianceCastle == null && !stUser.isPVE)
        {
            Database.Global g1 = data.DGlobals.getById(101);
            Database.Global g2 = data.DGlobals.getById(102);
            if(g1 != null && g2 != null)
            {
                Building b = data.DBuildings.getById(100001401);
                if (b != null)
                {
                    SAlliance_Castle alliance_Castle = SCfg.self.allianceCastlePool.borrowObject();
                    alliance_Castle.initLocalPosition();
                    GameObject go = alliance_Castle.gameObject;
                    if (go != null)
                    {
                        SBuilding sb = cloneRes(go, buildingsPanel.transform).GetComponent<SBuilding>();
                        if (sb != null)
                        {
                            StBuilding stB = new StBuilding(StorageStruct.my.newMaxId(), b.GID, StorageStruct.my.id
                            , 0, g1.NumberValue, g2.NumberValue, 0, true);
                            sb.initBuilding(State.load, stB);
                            buildings.Add(sb);
                        }
                    }
                }
            }  
        }
    }
    /// <summary>
    /// 判断自己和四个方向是否有墙
    /// </summary>
    /// <param name="unit"></param>
    /// <returns></returns>
    public bool isNeighborWall(SMapUnit unit)
    {
        // Returns true when unit is a Wall and at least one of the four orthogonal neighbour cells
        // holds a unit with a wallScript; each later check runs only while no neighbour has been
        // found yet.
        bool _isNeighborWall = false;
        if (!(unit is Wall))
            return _isNeighborWall;
        Vector2 v2 = unit.mapXY;
        Vector2 v2_2 = new Vector2(v2.x - 1, v2.y);
        Vector2 v2_3 = new Vector2(v2.x, v2.y - 1);
        Vector2 v2_4 = new Vector2(v2.x, v2.y + 1);
        Vector2 v2_5 = new Vector2(v2.x + 1, v2.y);
        if (!_isNeighborWall)
        {
            _isNeighborWall = (neighborWall(v2_2) != null);
        }
        if (!_isNeighborWall)
        {
            _isNeighborWall = (neighborWall(v2_3) != null);
        }
        if (!_isNeighborWall)
        {
            _isNeighborWall = (neighborWall(v2_4) != null);
        }
        if (!_isNeighborWall)
        {
            _isNeighborWall = (neighborWall(v2_5) != null);
        }
        return _isNeighborWall;
    }
    /// <summary>
    /// 判断这个坐标是否有墙
    /// </summary>
    /// <param name="v2"></param>
    /// <returns></returns>
    public SMapUnit neighborWall(Vector2 v2)
    {
        // A unit counts as a wall here when it has a wallScript, not by its type; a position off
        // the grid returns null.
        SMapUnit re = null;
        if (v2.x >= 0 && v2.x <= 39 && v2.y >= 0 && v2.y <= 39)
        {
            SMapUnit unit = GLVar.lattices[(int)v2.x, (int)v2.y];
            if (unit != null)
            {
                WallScript wallScript = unit.wallScript;
                if (wallScript != null)
                {
                    re = unit;
                }
            }
        }
        return re;
    }
    /// <summary>
    /// 获取连续墙段
    /// </summary>
    /// <param name="unit"></param>
    public void selectTheLineWall(SMapUnit unit)
    {
        // Selects the straight run of walls through unit for moving. The run is collected along y
        // in both directions first, stopping at the first gap; x is tried only when y finds
        // nothing. direction records the run's axis: NO for a lone wall, otherwise X or Y.
        // Example: with walls at (5,3), (5,4) and (5,5), clicking (5,4) collects (5,5) and then
        // (5,3), so direction is Y.
        GLVar.state = State.selectLine;
        // The arrow and labels of the previously selected unit are hidden before the new line is
        // collected.
        SMapUnit selectedUnit = (SMapUnit)GLVar.selectedUnit;
        if(selectedUnit != null){
            if (selectedUnit.arrow != null)
            {
                NGUITools.SetActive(selectedUnit.arrow.gameObject, false);
            }
            if (selectedUnit.nameLabel != null)
            {
                NGUITools.SetActive(selectedUnit.nameLabel.gameObject, false);
            }
            if (selectedUnit.lvlLabel != null)
            {
                NGUITools.SetActive(selectedUnit.lvlLabel.gameObject, false);
            }
        }
        //记录数据
        selectWalls.Clear();
        // A non-wall leaves selectWalls empty, but GLVar.state has already been set to selectLine.
        if (!(unit is Wall))
            return;
        Vector2 v2 = unit.mapXY;
        selectWalls.Add(unit);
        int yy = (int)v2.y;
        int xx = (int)v2.x;
        for (int y = yy + 1; y <= 39; y++)
        {
            Vector2 v22 = new Vector2(xx, y);
            SMapUnit _unit2 = neighborWall(v22);
            if (_unit2 != null)
            {
                selectWalls.Add(_unit2);
            }
            else
            {
                break;
            }
        }
        for (int y = yy - 1; y >= 0; y--)
        {
            Vector2 v22 = new Vector2(xx, y);
            SMapUnit _unit2 = neighborWall(v22);
            if (_unit2 != null)
            {
                selectWalls.Add(_unit2);
            }
            else
            {
                break;
            }
        }
        if (selectWalls.Count == 1)
        {
            for (int x = xx + 1; x <= 39; x++)
            {
                Vector2 v22 = new Vector2(x, yy);
                SMapUnit _unit2 = neighborWall(v22);
                if (_unit2 != null)
                {
                    selectWalls.Add(_unit2);
                }
                else
                {
                    break;
                }
            }
            for (int x = xx - 1; x >= 0; x--)
            {
                Vector2 v22 = new Vector2(x, yy);
                SMapUnit _unit2 = neighborWall(v22);
                if (_unit2 != null)
                {
                    selectWalls.Add(_unit2);
                }
                else
                {
                    break;
                }
            }
            if (selectWalls.Count == 1)
            {
                direction = "NO";
            }
            else
            {
                direction = "X";
                SMapUnit minUnit = null;
                SMapUnit maxUnit = null;
                foreach (SMapUnit _unit in selectWalls)
                {
                    if (minUnit == null)
                    {
                        minUnit = _unit;
                    }
                    else
                    {
                        if (_unit.mapXY.x < minUnit.mapXY.x)
                        {
                            minUnit = _unit;
                        }
                    }
                    if (maxUnit == null)
                    {
                        maxUnit = _unit;
                    }
                    else
                    {
                        if (_unit.mapXY.x > maxUnit.mapXY.x)
                        {
                            maxUnit = _unit;
                        }
                    }
                }
                // In an X run the end with the smallest x gets sprite_1 and the end with the
                // largest gets sprite_4; a Y run below uses sprite_2 and sprite_3.
                // rotateSelectTheLineWall remaps these sprites when it turns the line.
                if (minUnit != null && minUnit.arrow != null)
                {
                    minUnit.arrow.line(minUnit.arrow.sprite_1);
                }
                if (maxUnit != null && maxUnit.arrow != null)
                {
                    maxUnit.arrow.line(maxUnit.arrow.sprite_4);
                }
            }
        }
        else
        {
            direction = "Y";
            SMapUnit minUnit = null;
            SMapUnit maxUnit = null;
            foreach (SMapUnit _unit in selectWalls)
            {
                if (minUnit == null)
                {
                    minUnit = _unit;
                }
                else
                {
                    if (_unit.mapXY.y < minUnit.mapXY.y)
                    {
                        minUnit = _unit;
                    }
                }
                if (maxUnit == null)
                {
                    maxUnit = _unit;
                }
                else
                {
                    if (_unit.mapXY.y > maxUnit.mapXY.y)
                    {
                        maxUnit = _unit;
                    }
                }
            }
            if (minUnit != null && minUnit.arrow != null)
            {
                minUnit.arrow.line(minUnit.arrow.sprite_2);
            }
            if (maxUnit != null && maxUnit.arrow != null)
            {
                maxUnit.arrow.line(maxUnit.arrow.sprite_3);
            }
        }
        // The line's cells are freed in GLVar.lattices so its own walls do not count as obstacles
        // when the line is tested after rotation. Each wall is then tinted as placeable, has its
        // corner pieces hidden and gets z -700.
        foreach (SMapUnit sm in selectWalls)
        {
            emptyLattice(sm.poor (sm.orgXY, sm.InitXY), sm.tiled._num, sm);
        }
        foreach (SMapUnit _unit in selectWalls)
        {
            if (_unit.tiled != null)
            {
                WallScript wallScript = _unit.wallScript;
                if (wallScript != null)
                {
                    wallScript.init(_unit, WallScript.Type.empty);
                    wallScript.updateShow(WallScript.Type.bottomLeft, false);
                    wallScript.updateShow(WallScript.Type.bottomRight, false);
                }
                initWallLine(_unit, true);
                _unit.nowXY.z = -700;
                _unit.gameObject.transform.localPosition = _unit.nowXY;
            }
        }
    }
    /// <summary>
    /// 放置成功失败所效果
    /// </summary>
    /// <param name="unit"></param>
    /// <param name="isPutDownState"></param>
    public void initWallLine(SMapUnit unit, bool isPutDownState)
    {
        // A placeable wall gets a green tile, a white add button and isClick true; otherwise it
        // gets a red tile, a different add-button colour and isClick false.
        unit.tiled.gameObject.SetActive(true);

        if (isPutDownState)
        {
            unit.isClick = true;
            unit.tiled.color = Utl.newColor(0, 255, 0);
            if (self.panelAdd != null)
            {
                self.panelAdd.addSprite.color = Utl.newColor(255, 255, 255);
            }
        }
        else
        {
            unit.isClick = false;
            unit.tiled.color = Utl.newColor(255, 34, 47);
            if (self.panelAdd != null)
            {
                self.panelAdd.addSprite.color = Utl.newColor(86, 103, 78);
            }
        }
    }
    /// <summary>
    /// 旋转墙段
    /// </summary>
    public void rotateSelectTheLineWall()
    {
        // Turns the selected line a quarter turn around the selected wall, which must be a Wall in
        // selectLine state with a line of more than one wall. In an X line, a wall dx cells from
        // the pivot moves to (px, py + dx); in a Y line, a wall dy cells away moves to (px - dy,
        // py). Example: with pivot (5,5), an X wall at (7,5) goes to (5,7), and a Y wall at (5,7)
        // goes to (3,5).
        if (GLVar.state != State.selectLine)
        {
            return;
        }
        SMapUnit unit = (SMapUnit)GLVar.selectedUnit;
        if (unit == null || !(unit is Wall))
            return;
        Vector2 v2 = unit.mapXY;
        if (self.direction == "NO")
        {
            return;
        }
        if (self.direction == "X")
        {
            foreach (SMapUnit mapUnit in self.selectWalls)
            {
                float xx = mapUnit.mapXY.x - v2.x;
                float yy = mapUnit.mapXY.y - v2.y;
                if (xx > 0)
                {
                    mapUnit.mapXY.x = v2.x;
                    mapUnit.mapXY.y = v2.y + xx;
                }
                if (xx < 0)
                {
                    mapUnit.mapXY.x = v2.x;
                    mapUnit.mapXY.y = v2.y + xx;
                }
                // Each wall's local position is rebuilt as InitXY plus the cell offset from
                // getByXy, then z is set to -700 as during selection.
                mapUnit.gameObject.transform.localPosition = mapUnit.InitXY + getByXy(mapUnit.mapXY.x, mapUnit.mapXY.y);
                mapUnit.nowXY = mapUnit.gameObject.transform.localPosition;
                mapUnit.nowXY.z = -700;
                mapUnit.gameObject.transform.localPosition = mapUnit.nowXY;
            }
            // The flag makes getPlaceWallLine run once for the whole line when the line is not
            // empty; that single result then applies to every wall.
            bool xx2 = false;
            bool res = false;
            foreach (SMapUnit xx in self.selectWalls)
            {
                if (!xx2)
                {
                    xx2 = true;
                    res = STown.getPlaceWallLine(self.selectWalls);
                }
            }
            foreach (SMapUnit mapUnit in self.selectWalls)
            {
                // Only a valid placement commits orgXY and isSubmit; an invalid one still shows
                // the rotated line, tinted red.
                if (res)
                {
                    mapUnit.orgXY = mapUnit.gameObject.transform.localPosition;
                    mapUnit.isSubmit = true;
                }
                initWallLine(mapUnit, res);
                if (mapUnit.arrow != null)
                {
                    // End arrows follow the turn: here sprite_1 becomes sprite_2 and sprite_4
                    // becomes sprite_3, and the Y branch maps sprite_2 to sprite_4 and sprite_3 to
                    // sprite_1.
                    if (mapUnit.arrow.lineOn(mapUnit.arrow.sprite_1))
                    {
                        mapUnit.arrow.line(mapUnit.arrow.sprite_2);
                    }
                    if (mapUnit.arrow.lineOn(mapUnit.arrow.sprite_4))
                    {
                        mapUnit.arrow.line(mapUnit.arrow.sprite_3);
                    }
                }
            }
        }
        if (self.direction == "Y")
        {
            foreach (SMapUnit mapUnit in self.selectWalls)
            {
                float xx = mapUnit.mapXY.x - v2.x;
                float yy = mapUnit.mapXY.y - v2.y;
                if (yy > 0)
                {
                    mapUnit.mapXY.y = v2.y;
                    mapUnit.mapXY.x = v2.x - yy;
                }
                if (yy < 0)
                {
                    mapUnit.mapXY.y = v2.y;
                    mapUnit.mapXY.x = v2.x - yy;
                }
                mapUnit.gameObject.transform.localPosition = mapUnit.InitXY + getByXy(mapUnit.mapXY.x, mapUnit.mapXY.y);
                mapUnit.nowXY = mapUnit.gameObject.transform.localPosition;
                mapUnit.nowXY.z = -700;
                mapUnit.gameObject.transform.localPosition = mapUnit.nowXY;
            }
            bool xx2 = false;
            bool res = false;
            foreach (SMapUnit xx in self.selectWalls)
            {
                if (!xx2)
                {
                    xx2 = true;
                    res = STown.getPlaceWallLine(self.selectWalls);
                }
            }
            foreach (SMapUnit mapUnit in self.selectWalls)
            {
                if (res)
                {
                    mapUnit.orgXY = mapUnit.gameObject.transform.localPosition;
                    mapUnit.isSubmit = true;
                }
                initWallLine(mapUnit, res);
                if (mapUnit.arrow != null)
                {
                    if (mapUnit.arrow.lineOn(mapUnit.arrow.sprite_2))
                    {
                        mapUnit.arrow.line(mapUnit.arrow.sprite_4);
                    }
                    if (mapUnit.arrow.lineOn(mapUnit.arrow.sprite_3))
                    {
                        mapUnit.arrow.line(mapUnit.arrow.sprite_1);
                    }
                }
            }
        }
        // direction flips after every turn, so the next call treats the line as lying on the other
        // axis.
        isRotate = true;
        self.direction = self.direction == "X" ? "Y" : "X";
    }

    public void initHero()
    {
        ArrayList arrayList = stUser.heroList();
        foreach (StHero sh in arrayList)
        {
            if (sh.isDefense)
            {
                GLVar.town_Hall.createHero(sh ,false);
            }
        }
    }

    public enum CupType
    {
        /// <summary>
        /// 胜利
        /// </summary>
        Victory = 0,
        /// <summary>
        /// 失败
        /// </summary>
        Failure = 1,
    }

    /// <summary>
    /// Scan orders for getIdleCoordinate; generateObstacle picks one at random.
    /// </summary>
    public enum Direction { Top, Bottom, Left, Right }
    /// <summary>
    /// normal is defined as load, so both names share the value 0 and cannot be told apart in
    /// comparisons.
    /// </summary>
    public enum State { load, add, selectLine, normal = load };
}
