/*
 * Abstract base for every unit placed on the town grid: buildings, walls, traps, decorations and
 * obstacles. init() sets up the unit's animation by subtype, moves it to its grid cell and either
 * registers it in STown's lattice or starts the "add" placement flow. OnPress and OnDrag form the
 * move gesture: a drag moves the unit in fixed 27×21 steps and tints the tile overlay by whether
 * the spot is free, and the release either commits the move (lattice, pathfinding, server) or
 * treats the press as a tap that toggles selection. Selection is global state: GLVar.selectedUnit,
 * GLVar.state and, for wall lines, STown.self.selectWalls are read and written by init, OnPress,
 * OnDrag, putDown, delUnit and loseFocus. In battle, _doSearchTargert, _doAttack, continueAttack
 * and onfinishFire chain together through Invoke timers to find, shoot and damage targets. _onDead
 * and IamDead show the explosion and ruins when a unit is destroyed.
 */
using UnityEngine;
using System;
using System.Collections;
using pumpkin.swf;
using pumpkin.display;
using pumpkin.events;
using System.Collections.Generic;

/// <summary>
/// Subclasses are told apart with "is" checks throughout the class, so a new unit type only gets
/// these per-type behaviours if it is added to those checks.
/// </summary>
public abstract class SMapUnit : SFUnit {
    public GameObject mainPanel;
    public ArrowScript arrow;
    public SShadow shadowSprite = null;
    public STurf turfSprite = null;
    public UITiledSprite tiled = null;
    public ProgressBar progressBar = null;
    /// <summary>
    /// Gates OnPress entirely. OnDrag clears it while the unit sits on an invalid spot, and init
    /// clears it in playback mode.
    /// </summary>
    public bool isClick = true;

    public GameObject door;

    /// <summary>
    /// Lets the selected unit be dragged. init turns it off for level-0 units and in visit mode.
    /// </summary>
    public bool isDrag = false;
    public UILabel nameLabel;
    public UILabel lvlLabel;
    public UILabel timeLabel;
    public AreaPanel areaPanel;
    public Panel_Charge panelCharge;
    public PromptPanelScript promptPanel;
    public SRuins ruinsSprite;
    public SFWorker sfWorker;
    public FenceConst fc;
    public UIPanel edge;
    public GameObject accelerationEffects;

    private bool buildState = false;
    public bool isBuildState {
        get { return buildState; }
        set { buildState = value; }
    }

    public bool isSpell = false;
    public GameObject Obstacle;
    /// <summary>
    /// Makes the body of Start run only once, because init also calls Start directly before Unity
    /// may have done so.
    /// </summary>
    bool runStart = false;
    /// <summary>
    /// Set by OnDrag after the unit has moved at least one step. On release it decides between
    /// committing a move and handling a plain tap, and it is reset afterwards.
    /// </summary>
    bool isOkMove = false;
    /// <summary>
    /// Set when a drag frame moves more than 8 units after scaling. While set, the release does not
    /// toggle selection.
    /// </summary>
    public bool isDragFunction = false;
    /// <summary>
    /// Marks that the move must be sent to the server when it is committed or reverted.
    /// </summary>
    public bool isSubmit = false;

    protected TweenScale twScale;
    protected RangePanel rangePanel;
    protected RangePanel minRangePanel;
    public bool isRB;
    public SRole sRole;
    /// <summary>
    /// regenTime is the total regeneration length. nowRegenTime counts down by one on each
    /// regenBuilding tick, which runs about once per second.
    /// </summary>
    protected float regenTime;
    protected float nowRegenTime;
    /// <summary>
    /// Set on a press that collected resources, so that the matching release only drops focus
    /// instead of selecting the unit.
    /// </summary>
    bool chargeResources;
    /// <summary>
    /// Set by clickUnit so that the synthetic release skips the fight-mode branch in OnPress.
    /// </summary>
    bool isClickGuide;
    public MovieClipBehaviour explosionMovieClip;

    /// <summary>
    /// Caches the label positions from the prefab before init shifts them. init restores them from
    /// these cached values on every call, so repeated inits do not keep moving the labels down.
    /// </summary>
    void Start()
    {
        try
        {
            if (runStart) return;
            runStart = true;

            if (nameLabel != null)
            {
                initlabelName = nameLabel.transform.localPosition;
            }

            if (lvlLabel != null)
            {
                initlabelLvl = lvlLabel.transform.localPosition;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    //是否已放置
    private bool isPutDownState = true;
    public bool IsPutDownState {
        get { return isPutDownState; }
        set { isPutDownState = value; }
    }
    //是否已浮起
    private bool isUp = true;
    public bool IsUp
    {
        get { return isUp; }
        set { isUp = value; }
    }
    
    /// <summary>
    /// When true, init starts the regenBuilding countdown (walls in normal mode excepted).
    /// </summary>
    public bool regen = false;
    WallScript _wallScript;
    public WallScript wallScript
    {
        set
        {
            _wallScript = value;
        }
        get
        {
            return _wallScript;
        }
    }

    /// <summary>
    /// nowXY is the current local position, with z raised to -700 while the unit floats during a
    /// drag. mapXY is its grid cell as returned by addLattice or getByMapXy.
    /// </summary>
    public Vector3 nowXY = Vector3.zero;
    public Vector2 mapXY = Vector2.zero;
    /// <summary>
    /// Rounded local offset the prefab had before init moved it. poor(nowXY, initXY) removes it to
    /// get the map-space position passed to every lattice call.
    /// </summary>
    protected Vector3 initXY = Vector3.zero;
    public Vector3 InitXY
    {
        get { return initXY; }
        set { initXY = value; }
    }
    /// <summary>
    /// orgXY is the last committed local position, which loseFocus reverts to. orgXY2 is the
    /// matching world position, used to refresh the pathfinding graph at both the old and the new
    /// spot.
    /// </summary>
    public Vector3 orgXY = Vector3.zero;
    Vector3 orgXY2 = Vector3.zero;
    protected Vector3 nameXY = Vector3.zero;
    Vector3 initlabelName = Vector3.zero;
    protected Vector3 lvlXY = Vector3.zero;
    Vector3 initlabelLvl = Vector3.zero;

    /// <summary>
    /// Clears the target-lock flag and the drag-fight flag on top of the base reset, so a reused
    /// unit starts searching for targets again.
    /// </summary>
    public override void clean()
    {
        try
        {
            base.clean();
            isHaveEnemy = false;
            isDragFight = true;
        }
        catch(Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Extra animated figures owned by the unit (archers, wizards, the tesla figure). init destroys
    /// and clears them on each call, then rebuilds them.
    /// </summary>
    public ArrayList sRoles = new ArrayList();
    /// <summary>
    /// Sets the unit up at grid cell (x, y) with its display name and level. state selects normal
    /// placement or the floating add flow, and isBuild marks a unit under construction. All
    /// exceptions are logged, and an exception stops the rest of the setup.
    /// </summary>
    public void init(float x, float y, string name, int lvl, STown.State state, bool isBuild) {
        try
        {
            // Runs Start first so the label positions are cached before this method shifts the
            // labels.
            Start();
            clean();
            // The tesla tower's entry is a component on its own movie object, which is fetched
            // again further down, so that object is not destroyed.
            foreach (SRole s in sRoles)
            {
                if (this is STesla_Tower)
                {

                }
                else
                {
                    Destroy(s.gameObject);
                }
            }
            // Re-enables the movie clips and this component in case pause() had stopped them.
            regain();
            sRoles.Clear();
            // If another unit is still floating in add state and this one is also being added, the
            // old one is cancelled, so at most one unplaced unit exists at a time.
            if (GLVar.state == STown.State.add && state == STown.State.add)
            {
                if (GLVar.selectedUnit is SMapUnit)
                {
                    SMapUnit s = (SMapUnit)GLVar.selectedUnit;
                    s.delUnit();
                }
            }
            hurtEfficIndex = 0;
            attackerIndex = 0;
            UISprite[] sprites = mainPanel.GetComponentsInChildren<UISprite>();
            if (this is STown_Hall)
            {
                STown_Hall cl = (STown_Hall)this;
                cl.controlSmoke();
            }
            if (this is SSpell_Forge)
            {
                SSpell_Forge cl = (SSpell_Forge)this;
                cl.controlWater();
            }
            // Walls take their base sprite name, position and scale from Wall.wallResources
            // indexed by level. A null entry leaves the sprite as it was. Walls being added skip
            // the neighbour-joint setup until they are placed.
            if (this is Wall)
            {
                WallResources wr = (WallResources)Wall.wallResources[lvl];
                if (wr != null)
                {
                    UISprite mainSprite = mainPanel.transform.Find("mainSprite").GetComponent<UISprite>();
                    mainSprite.spriteName = wr.mainSpriteNone;
                    mainSprite.gameObject.transform.localPosition = wr.mainSpriteNoneP;
                    mainSprite.gameObject.transform.localScale = wr.mainSpriteNoneX;
                    wallScript = gameObject.GetComponent<WallScript>();
                    if (state == STown.State.add) { }
                    else
                    {
                        wallScript.init(this, WallScript.Type.init);
                    }
                    
                }
            }
            // A mainSprite with a MovieClipBehaviour is animated and is driven through an SRole.
            // Without one the sprite is static, and the subtype swaps images through setImg in the
            // else branch below.
            Transform trans = mainPanel.transform.Find("mainSprite");
            MovieClipBehaviour movieClip = trans.GetComponent<MovieClipBehaviour>();
            if (movieClip != null)
            {
                sRole = trans.gameObject.GetComponent<SRole>();
                if (sRole == null)
                {
                    sRole = trans.gameObject.AddComponent<SRole>();
                }
                // In fight, playback or the guide, these defences get finishGridMovieClip as the
                // animation-finished callback, which fires their shot.
                if (this is SMortar || this is SBow || this is SCannon || this is SEjector)
                {
                    if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack|| UIPGuide.self.isGuide())
                    {
                        // With isReduceResource, the SRole id comes from a fixed per-type table
                        // instead of the level. Later checks overwrite earlier ones, so SMortar
                        // and SCannon get 7, SBow gets 2, and anything else, such as SEjector,
                        // keeps 1.
                        if (SCfg.isReduceResource)
                        {
                            int sid = 1;
                            if (this is SMortar)
                            {
                                sid = 7;
                            }
                            if (this is SBow)
                            {
                                sid = 2;
                            }
                            if (this is SCannon)
                            {
                                sid = 7;
                            }
                            sRole.init(sid, null, finishGridMovieClip, this, true);
                        }
                        else
                        {
                            sRole.init(this.lvl, null, finishGridMovieClip, this, true);
                        }
                    }
                    else
                    {
                        // Alliance castles use the level plus one as their SRole id. For example,
                        // level 2 gives 3.
                        if (this is SAlliance_Castle)
                        {
                            sRole.init(this.lvl + 1, null, null, this, true);
                        }
                        else
                        {
                            // The same id table, extended to resource and other buildings. For
                            // example, SGold_Mine gets 10, both storages get 11, and STesla_Tower
                            // and SSpell_Forge get 5.
                            if(SCfg.isReduceResource)
                            {
                                int sid = 1;
                                if (this is SMortar)
                                {
                                    sid = 7;
                                }
                                if (this is SBow)
                                {
                                    sid = 2;
                                }
                                if (this is SCannon)
                                {
                                    sid = 7;
                                }
                                if(this is SElixir_Pump)
                                {
                                    sid = 9;
                                }
                                if(this is SElixir_Storage)
                                {
                                    sid = 11;
                                }
                                if(this is SGold_Mine)
                                {
                                    sid = 10;
                                }
                                if(this is SGold_Storage)
                                {
                                    sid = 11;
                                }
                                if(this is STesla_Tower)
                                {
                                    sid = 5;
                                }
                                if(this is SSpell_Forge)
                                {
                                    sid = 5;
                                }
                                sRole.init(sid, null, null, this, true);
                            }else
                                sRole.init(this.lvl, null, null, this, true);
                        }
                       
                    }
                }
                else
                {
                    // Non-defensive animated units get no finish callback, so their animation
                    // never triggers attacks.
                    if (this is SAlliance_Castle)
                    {
                        sRole.init(this.lvl + 1, null, null, this, true);
                    }
                    else
                    {
                        if (SCfg.isReduceResource)
                        {
                            int sid = 1;
                            if (this is SMortar)
                            {
                                sid = 7;
                            }
                            if (this is SBow)
                            {
                                sid = 2;
                            }
                            if (this is SCannon)
                            {
                                sid = 7;
                            }
                            if (this is SElixir_Pump)
                            {
                                sid = 9;
                            }
                            if (this is SElixir_Storage)
                            {
                                sid = 11;
                            }
                            if (this is SGold_Mine)
                            {
                                sid = 10;
                            }
                            if (this is SGold_Storage)
                            {
                                sid = 11;
                            }
                            if (this is STesla_Tower)
                            {
                                sid = 5;
                            }
                            if (this is SSpell_Forge)
                            {
                                sid = 5;
                            }
                            sRole.init(sid, null, null, this, true);
                        }
                        else
                            sRole.init(this.lvl, null, null, this, true);
                    }

                }

                #region 资源工作状态
                // Gold mines start their working animation and then stop it when under
                // construction, regenerating, or in fight or playback, so only idle mines in the
                // home town appear to work.
                if (this is SGold_Mine)
                {
                    sRole.work();
                    if (isBuild || regen || GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                    {
                        sRole.stop();
                    }
                }
                if (this is SElixir_Pump)
                {
                    // Outside normal mode, while cooling down or while regenerating, the pump
                    // shows a fill frame from nowResources / maxResources. A ratio up to 0.3 gives
                    // "Work", up to 0.6 gives "Half", and above that gives "Full". For example,
                    // 450 / 1000 = 0.45 gives "Half".
                    SElixir_Pump sElixirPump = (SElixir_Pump)this;
                    if (GLVar.currMode != GLVar.Mode.normal || sElixirPump.stBuilding.cooldown > 0 || regen)
                    {
                        float v = sElixirPump.nowResources / sElixirPump.maxResources;
                        string str = string.Empty;
                        if (v <= 0.3f)
                        {
                            str = "Work";
                        }
                        else if (v <= 0.6f)
                        {
                            str = "Half";
                        }
                        else
                        {
                            str = "Full";
                        }
                        sRole.storage(str);
                    }
                    if (isBuild || regen || GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                    {
                        sRole.stop();
                    }
                }
                // Units being added show their starting animation: storages the "percent10" frame,
                // mines and pumps the work cycle.
                if (state == STown.State.add && (this is SGold_Storage || this is SElixir_Storage))
                {
                    sRole.storage("percent10");
                }
                else if (state == STown.State.add && this is SGold_Mine)
                {
                    sRole.work();
                }
                else if (state == STown.State.add && this is SElixir_Pump)
                {
                    sRole.work();
                }
                #endregion 资源工作状态


                if (this is SSpell_Forge
                    || this is SAir_Defense
                    || this is SBarrack
                    || this is SAlliance_Castle
                    || this is SLaboratory
                    || this is STown_Hall
                    || this is STroop_Housing
                    || this is SWizard_Tower
                    || this is SArcher_Tower
                 )
                {
                    sRole.ldle();
                }
                // In fight and playback the tesla tower is hidden. Otherwise its dial animation
                // plays.
                if (this is STesla_Tower)
                {
                    STesla_Tower tesla = (STesla_Tower)this;
                    if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                    {
                        tesla.hide();
                    }
                    else
                    {
                        tesla.palyDial();
                    }
                }
                // Traps follow the same rule: hidden in fight and playback, dial animation
                // otherwise.
                if (this is STrap)
                {
                    if(this is SEjector)
                   {
                        SEjector sEjector = (SEjector)this;
                        if(GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                        {
                            sEjector.hide();
                        }else{
                            sEjector.palyDial();
                        }
                   }
                   if(this is Mine)
                   {
                       Mine m = (Mine)this;
                       if(GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                       {
                           m.hide();
                       }else{
                           m.palyDial();
                       }
                   }
                   if(this is Superbomb)
                   {
                       Superbomb s = (Superbomb) this;
                       if(GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                       {
                           s.hide();
                       }else{
                           s.palyDial();
                       }
                   }
                }
            }
            else
            {
                // Static units build their picture into mainPanel through their own setImg.
                if (this is SAlliance_Castle)
                {
                    SAlliance_Castle sAlliance = (SAlliance_Castle)this;
                    sAlliance.setImg(mainPanel);
                }
                if (this is SAir_Defense)
                {
                    SAir_Defense sAir = (SAir_Defense)this;
                    sAir.setImg(mainPanel);
                }
                if (this is SArcher_Tower)
                {
                    SArcher_Tower sArcher = (SArcher_Tower)this;
                    sArcher.setImg(mainPanel);
                }
                if(this is STown_Hall)
                {
                    STown_Hall sTown_Hall = (STown_Hall)this;
                    sTown_Hall.setImg(mainPanel);
                }
                if(this is SBarrack)
                {
                    SBarrack sBarrack = (SBarrack)this;
                    sBarrack.setImg(mainPanel);
                }
                if(this is STroop_Housing)
                {
                    STroop_Housing sTroop_Housing = (STroop_Housing)this;
                    sTroop_Housing.setImg(mainPanel);
                }
                if(this is SLaboratory)
                {
                    SLaboratory sLaboratory = (SLaboratory)this;
                    sLaboratory.setImg(mainPanel);
                }
                if(this is SWizard_Tower)
                {
                    SWizard_Tower sWiard = (SWizard_Tower)this;
                    sWiard.setImg(mainPanel);
                }
            }
            if (this is SWorker_Building)
            {
                SWorker_Building sWorker_Building = (SWorker_Building)this;
                NGUITools.SetActive(sWorker_Building.movie.gameObject, true);
            }

            #region SArcher_Tower
            // Spawns DefenderCount figures from the prefab named by the building's
            // DefenderCharacter. Their level is 1 under isLowResource, otherwise
            // DefenderCharacterLvl. Positions come from getSoldierCoordinates(level) indexed by i,
            // so that list needs at least DefenderCount entries.
            if (this is SArcher_Tower)
            {
                SArcher_Tower sArcher = (SArcher_Tower)this;
                Database.Building building = sArcher.stBuilding.building();
                string strSoldier = building.DefenderCharacter;
                int levelSoldier = 1;
                if (!SCfg.isLowResource)
                {
                    levelSoldier = building.DefenderCharacterLvl;
                }
                int countSoldier = building.DefenderCount;
                ArrayList aList = SArcher_Tower.getSoldierCoordinates(this.lvl);
                for (int i = 0; i < countSoldier; ++i)
                {
                    GameObject gameObject = Utl.cloneRes(Toolkit.PStr.begin("ui/prefab/").end(strSoldier));
                    if (gameObject != null)
                    {
                        GameObject go = STown.cloneRes(gameObject, mainPanel.transform);
                        MovieClipBehaviour mbehaviour = go.GetComponent<MovieClipBehaviour>();
                        SRole picture = gameObject.AddComponent<SRole>();
                        gameObject.transform.localPosition = (Vector3)aList[i];
                        // Only the first figure gets the finish callback, so one animation cycle
                        // of the group triggers one callback.
                        if (i == 0)
                            picture.init(levelSoldier, null, finishGridMovieClip, (SMapUnit)this, false);
                        else
                            picture.init(levelSoldier, null, null, (SMapUnit)this, false);
                        sRoles.Add(picture);
                    }
                };

            }
            #endregion

            #region SWizard_Tower
            // Same spawning as the archer tower, but every figure sits at the fixed local offset
            // (7.5, 45, -10).
            if (this is SWizard_Tower)
            {
                SWizard_Tower w1 = (SWizard_Tower)this;
                Database.Building building = w1.stBuilding.building();
                string strSoldier = building.DefenderCharacter;
                int lvlHero = 1;
                if (!SCfg.isLowResource)
                {
                    lvlHero = building.DefenderCharacterLvl;
                }
                int count = building.DefenderCount;
                for (int i = 0;i < count; ++i)
                {
                    GameObject gameObject = Utl.cloneRes(Toolkit.PStr.begin("ui/prefab/").end(strSoldier));
                    if (gameObject != null)
                    {
                        GameObject go = STown.cloneRes(gameObject, mainPanel.transform);
                        MovieClipBehaviour mbehaviour = go.GetComponent<MovieClipBehaviour>();
                        SRole picture = gameObject.AddComponent<SRole>();
                        gameObject.transform.localPosition = new Vector3(7.5f, 45f, -10f);
                        if (i == 0)
                            picture.init(lvlHero, null, finishGridMovieClip, this, false);
                        else
                            picture.init(lvlHero, null, null, this, false);
                        sRoles.Add(picture);
                    }
                };
            }
            #endregion

            #region STesla_Tower
            // Exactly one figure, reused from tesla.movie. An SRole is added only if none exists,
            // so repeated inits do not stack components.
            if (this is STesla_Tower)
            {
                STesla_Tower tesla = (STesla_Tower)this;
                int count = 1;
                for (int i = 0; i < count; ++i)
                {
                    SRole picture = tesla.movie.gameObject.GetComponent<SRole>();
                    if (picture == null)
                    {
                        picture = tesla.movie.gameObject.AddComponent<SRole>();
                    }
                    picture.init(this.lvl, null, finishGridMovieClip, (SMapUnit)this, true);
                    sRoles.Add(picture);
                }
            }
            #endregion


            // Bounce animation from 1.2 times the current scale back to that scale over 0.8 s. It
            // is left disabled and played only on selection or when the unit is added.
            twScale = mainPanel.gameObject.AddComponent<TweenScale>();
            twScale.method = UITweener.Method.BounceIn;
            twScale.style = UITweener.Style.Once;
            twScale.duration = 0.8f;
            twScale.from = mainPanel.transform.localScale * 1.2f;
            twScale.to = mainPanel.transform.localScale;
            twScale.enabled = false;

            // Rounds the prefab offset to whole units, e.g. (12.4, -3.6, 0) becomes (12, -4, 0).
            // The grid position from STown.getByXy is then added on top of it.
            initXY = gameObject.transform.localPosition;

            initXY.x = Mathf.RoundToInt(initXY.x);
            initXY.y = Mathf.RoundToInt(initXY.y);
            initXY.z = Mathf.RoundToInt(initXY.z);

            gameObject.transform.localPosition = initXY + STown.getByXy(x, y);
            nowXY = gameObject.transform.localPosition;
            // The starting position counts as committed, so a cancelled drag reverts here.
            orgXY = nowXY;
            orgXY2 = gameObject.transform.position;
            if (arrow != null)
            {
                arrow.gameObject.SetActive(false);
            }
            // Restores the cached label position, stores it as lvlXY, and then drops the visible
            // label 30 units below that. The label stays hidden until the unit is selected.
            if (lvlLabel != null)
            {
                lvlLabel.transform.localPosition = initlabelLvl;
                lvlXY = lvlLabel.transform.localPosition;
                lvlLabel.transform.localPosition = lvlXY - new Vector3(0f, 30f, 0f);
                lvlLabel.text = Toolkit.PStr.begin("level ").end(lvl.ToString());
                lvlLabel.gameObject.SetActive(false);
            }

            if (timeLabel != null)
            {
                timeLabel.gameObject.SetActive(false);
            }

            // Units that are not SBuilding are shifted 30 units down before nameXY is taken, so
            // their label ends 60 units below the cached position. Buildings end 30 units below
            // it.
            if (nameLabel != null)
            {
                nameLabel.transform.localPosition = initlabelName;
                if (!(this is SBuilding))
                {
                    Vector3 v = nameLabel.transform.localPosition;
                    nameLabel.transform.localPosition = v - new Vector3(0f, 30f, 0f);
                }
                nameXY = nameLabel.transform.localPosition;
                nameLabel.transform.localPosition = nameXY - new Vector3(0f, 30f, 0f);
                nameLabel.text = name;
                NGUITools.SetActive(nameLabel.gameObject, false);
            }

            if (rangePanel != null)
            {
                NGUITools.SetActive(rangePanel.gameObject, false);
            }

            if (minRangePanel != null)
            {
                NGUITools.SetActive(minRangePanel.gameObject, false);
            }

            if (tiled != null)
            {
                NGUITools.SetActive(tiled.gameObject, false);
            }

            if (progressBar != null)
            {
                progressBar.hide();
            }

            // A normal placement claims its footprint in the lattice, which also yields mapXY, and
            // then fixes the draw depth.
            if (STown.State.normal == state)
            {
                if (rangePanel != null)
                {
                    NGUITools.SetActive(rangePanel.gameObject, false);
                }

                if (minRangePanel != null)
                {
                    NGUITools.SetActive(minRangePanel.gameObject, false);
                }

                mapXY = STown.addLattice(poor(nowXY, initXY), tiled._num, this);
                setDepth();

            }

            // Add state: shows the range panels, stores orgZ, drops the previous selection,
            // bounces the unit, and lifts it to z = -700 with shadow and turf hidden so it floats
            // above the other units. STown's shared panelAdd is then attached to this unit.
            if (state == STown.State.add)
            {
                if (rangePanel != null)
                {
                    NGUITools.SetActive(rangePanel.gameObject, true);
                }

                if (minRangePanel != null)
                {
                    NGUITools.SetActive(minRangePanel.gameObject, true);
                }

                orgZ = nowXY.z;
                loseFocus();

                twScale.Reset();
                twScale.Play(true);


                if (isDrag && (arrow != null))
                {
                    arrow.init();
                    arrow.gameObject.SetActive(true); ;
                }

                // Walls get the larger 70×88 collider while floating or selected. loseFocus
                // shrinks it back to 35×44.
                if (this is Wall)
                {
                    BoxCollider b = gameObject.GetComponent<BoxCollider>();
                    if (b != null)
                    {
                        b.size = new Vector3(70, 88, 0);
                    }

                }
                if (shadowSprite != null)
                {
                    shadowSprite.gameObject.SetActive(false);
                }
                if (turfSprite != null)
                {
                    turfSprite.gameObject.SetActive(false);
                }
                nowXY.z = -700f;
                gameObject.transform.localPosition = nowXY;
                STown.self.panelAdd.transform.parent = this.transform;
                STown.self.panelAdd.transform.localPosition = Vector3.one;
                if (UIPGuide.self.isGuide())
                {
                    STown.self.setmainCamera(this.transform);
                }
                NGUITools.SetActive(STown.self.panelAdd.gameObject, true);
                STown.self.panelAdd.mapUnit = this;

                // Without a name label, panelAdd sits above the footprint at y = 1 + (_num + 1) ×
                // _height. For example, _num 3 and _height 20 give 81. With a label it takes the
                // label's y. z is -20 in both cases.
                Vector3 vxx = Vector3.one;
                if (nameLabel == null)
                {
                    vxx.y += (tiled._num + 1) * tiled._height;
                }
                else
                {
                    vxx.y = nameLabel.transform.localPosition.y;
                }
                vxx.z = -20f;
                STown.self.panelAdd.transform.localPosition = vxx;
                if (tiled != null)
                {
                    tiled.gameObject.SetActive(true);
                    // Tile overlay colour shows validity: green when the spot is free, red when
                    // blocked. The panelAdd button is white or dimmed to match.
                    isPutDownState = STown.getPlace(poor(nowXY, initXY), tiled._num);

                    if (isPutDownState)
                    {
                        if (STown.self.panelAdd != null)
                        {
                            STown.self.panelAdd.addSprite.color = Utl.newColor(255, 255, 255);
                        }
                        tiled.color = Utl.newColor(0, 255, 0);
                    }
                    else
                    {
                        if (STown.self.panelAdd != null)
                        {
                            STown.self.panelAdd.addSprite.color = Utl.newColor(86, 103, 78);
                        }
                        tiled.color = Utl.newColor(255, 34, 47);
                    }
                }

                // The floating unit becomes the selection, which is how the next init call and
                // delUnit find it.
                GLVar.selectedUnit = this;
                UIPGuide.self.setNextArrow();
            }

            if (this is Wall)
            {
                if (state == STown.State.add) { }
                else
                {
                    wallScript.init(this, WallScript.Type.init);
                }
            }

            // Level-0 units and every unit in visit mode cannot be dragged, and in playback no
            // unit can be clicked.
            if (lvl < 1)
            {
                isDrag = false;
            }
            if (GLVar.currMode == GLVar.Mode.visit && isDrag)
            {
                isDrag = false;
            }
            if (GLVar.currMode == GLVar.Mode.playBack)
            {
                if (isClick)
                {
                    isClick = false;
                }
            }

            // Written last on purpose: the check further up reads GLVar.state as it was before
            // this unit.
            GLVar.state = state;


            battle = SCfg.self.battle;
            defense = SCfg.self.battle.defense;

            // Walls never regenerate in normal mode. Every other unit with regen set starts the
            // countdown now.
            if (this is Wall && GLVar.currMode == GLVar.Mode.normal)
            {
                regen = false;
            }
            else
            {
                if (regen)
                {
                    regenBuilding();
                }
            }

            // Newbie step 5: a cannon placed in normal state moves the step to 6 if it is
            // finished, or becomes the selection if it is still being built.
            if (StorageStruct.my.newbie == 5)
            {
                if (this is SCannon)
                {
                    if (state == STown.State.normal)
                    {
                        if (!isBuild)
                        {
                            StorageStruct.my.newbie = 6;
                        }
                        else
                        {
                            GLVar.selectedUnit = this;
                        }
                    }
                }
            }

            // Activates the unit and resets its main panel to z 0 and its tile overlay to z 3.
            gameObject.SetActive(true);
            Vector3 vpos = mainPanel.transform.localPosition;
            vpos.z = 0f;
            mainPanel.transform.localPosition = vpos;
            vpos = tiled.transform.localPosition;
            vpos.z = 3f;
            tiled.transform.localPosition = vpos;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Regeneration countdown. The first tick (nowRegenTime equal to regenTime) hides the main
    /// sprite and shadow and shows the ruins. Each tick decrements the counter, and in normal mode
    /// shows progress 1 − now/total and reschedules itself one second later. In other modes it does
    /// not reschedule, so the countdown halts there.
    /// </summary>
    void regenBuilding()
    {
        try
        {
            if (nowRegenTime > 0f)
            {
                if (nowRegenTime == regenTime)
                {
                    if (mainPanel != null)
                    {
                        NGUITools.SetActive(mainPanel.gameObject, false);
                        if (shadowSprite != null)
                        {
                            NGUITools.SetActive(shadowSprite.gameObject, false);
                        }
                        if (ruinsSprite != null)
                        {
                            NGUITools.SetActive(ruinsSprite.gameObject, true);
                        }
                    }
                }
                // In visit mode the regen flag is dropped after the first tick.
                if (GLVar.currMode == GLVar.Mode.visit)
                {
                    regen = false;
                }
                nowRegenTime--;
            }

            if (nowRegenTime > 0f)
            {
                if (GLVar.currMode == GLVar.Mode.normal)
                {
                    // Example: regenTime 10, after the first tick nowRegenTime 9 gives v = 0.1.
                    // Once nowRegenTime reaches 6, v = 0.4 exceeds 0.3 and the building sprite
                    // reappears over the ruins.
                    float v = 1 - nowRegenTime / regenTime;
                    if (progressBar != null)
                    {
                        progressBar.init(0, 1f);
                        progressBar.show();
                        if (v > 0.3f)
                        {
                            NGUITools.SetActive(mainPanel.gameObject, true);
                            if (shadowSprite != null)
                            {
                                NGUITools.SetActive(shadowSprite.gameObject, true);
                            }
                            if (ruinsSprite != null)
                            {
                                NGUITools.SetActive(ruinsSprite.gameObject, false);
                            }
                        }
                        setLifeBar(v);
                    }
                    Invoke("regenBuilding", 1f);
                }
            }
            else
            {
                regen = false;
                if (progressBar != null)
                {
                    progressBar.init(1, 1f);
                    progressBar.hide();
                }
                if (this is SBarrack)
                {
                    SBarrack sBarrack = (SBarrack)this;
                    sBarrack.initTrainingCharateInvoke(null, null);
                }
                if (this is SLaboratory)
                {
                    SLaboratory sLaction = (SLaboratory)this;
                    sLaction.initLaboratoryInvoke(null, null);
                }
                if (this is SSpell_Forge)
                {
                    SSpell_Forge sSpell_Forge = (SSpell_Forge)this;
                    sSpell_Forge.initMakingSpellInvoke(null, null);
                }
                if (this is SGold_Mine)
                {
                    if (!GLVar.goldMines.Contains(this))
                    {
                        GLVar.goldMines.Add(this);
                    }
                    SGold_Mine gold = (SGold_Mine)this;
                    gold.resourcesTask();
                }
                if (this is SElixir_Pump)
                {
                    if (!GLVar.elixirPumps.Contains(this))
                    {
                        GLVar.elixirPumps.Add(this);
                    }
                    SElixir_Pump elixir = (SElixir_Pump)this;
                    elixir.resourcesTask();
                }
                if (this is SBuilding)
                {
                    SBuilding sbuilding = (SBuilding)this;
                    if (sbuilding.stBuilding.cooldown > 0 || sbuilding.stBuilding.isReservation)
                    {
                        STown.buildBuilding(sbuilding, sbuilding.stBuilding);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Animation-finished callback. A single-sprite defence with no extra figures fires when its
    /// SRole is in Attack state, then plays its follow-up animation (the ejector hides instead).
    /// For units with figures, each attacking figure fires once, and the archer, wizard or tesla
    /// dial animation runs once per figure.
    /// </summary>
    void finishGridMovieClip()
    {
        try
        {
            if (sRole != null &&
                sRoles.Count == 0 &&
                sRole.state == SRole.State.Attack)
            {
                doAttack();
                if (this is SMortar)
                {
                    SMortar sMortar = (SMortar)this;
                    sMortar.palyDial2();
                }
                if(this is SCannon)
                {
                    SCannon sCannon = (SCannon)this;
                    sCannon.palyDial2();
                }
                if(this is SBow)
                {
                    SBow sBow = (SBow)this;
                    sBow.palyDial2();
                }
                if(this is SEjector)
                {
                    SEjector sEjector = (SEjector)this;
                    sEjector.hide();
                }
            }
            foreach (SRole s in sRoles)
            {
                if (s.state == SRole.State.Attack)
                {
                    doAttack();
                }
                if (this is SArcher_Tower)
                {
                    SArcher_Tower archer = (SArcher_Tower)this;
                    archer.palyDial2();
                }
                if (this is SWizard_Tower)
                {
                    SWizard_Tower wizard = (SWizard_Tower)this;
                    wizard.palyDial2();
                }
                if (this is STesla_Tower)
                {
                    STesla_Tower tesla = (STesla_Tower)this;
                    tesla.palyDial();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// width and height are one drag step in local units. sun_x and sun_y accumulate drag not yet
    /// turned into steps. is_x and is_y alternate the parity correction between steps.
    /// </summary>
    float width = 27f;
    float height = 21f;
    float sun_x = 0f;
    float sun_y = 0f;
    bool is_x = true;
    bool is_y = true;
    /// <summary>
    /// z the unit had before it was lifted to -700, restored when it is put down.
    /// </summary>
    float orgZ = 0f;
    /// <summary>
    /// Cleared once any drag frame exceeds 10 units, so that in fight mode a drag is not taken as a
    /// tap on the building.
    /// </summary>
    bool isDragFight = true;
    /// <summary>
    /// Moves the selected unit, or every wall in line-select mode, in grid steps while it is
    /// dragged, and re-checks placement after each step.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        try
        {
            // On iPad 3rd and 4th generation the drag delta is halved.
            if (iPhoneSettings.generation == iPhoneGeneration.iPad3Gen || iPhoneSettings.generation == iPhoneGeneration.iPad4Gen)
            {
                delta *= 0.5f;
            }
            if (delta.magnitude > 10f)
            {
                isDragFight = false;
            }
            // Only the home town allows moving. In normal state the drag must also follow a press
            // on this unit, tracked by isPressedState.
            if (GLVar.currMode != GLVar.Mode.normal) return;
            if (GLVar.state == STown.State.normal && !isPressedState) return;
            if (delta.magnitude > 8f)
            {
                isDragFunction = true;
            }
            // Scales the delta with camera zoom so the unit keeps up with the finger. For example,
            // orthographicSize 666 doubles the delta and 333 leaves it unchanged.
            delta *= SCfg.self.mainCamera.camera.orthographicSize / 333;
            if (GLVar.state == STown.State.selectLine)
            {
                if (!STown.self.selectWalls.Contains(this)) return;
            }
            else
            {
                if (!(GLVar.selectedUnit == this && isDrag)) return;    //isDrag这里加入对墙的操作
            }
            sun_x = sun_x + delta.x;
            sun_y = sun_y + delta.y;
            SCfg.self.panelScreemProc.SetActive(false);
            // Whole steps covered so far, truncated toward zero. In the diagonal case xNum and
            // yNum must share parity. An even/odd mismatch is fixed by bumping the odd one up or
            // down, alternating between calls.
            int xNum = (int)(sun_x / width);
            int yNum = (int)(sun_y / height);
            bool exceedThreshold = false;
            // Example: sun_x 60 and sun_y 25 give xNum 2 and yNum 1. With is_x true, yNum becomes
            // 2, the unit moves (54, 42), and (6, −17) stays accumulated.
            if (Math.Abs(sun_x) >= width && Math.Abs(sun_y) >= height)
            {
                if (xNum % 2 == 0 && yNum % 2 != 0)
                {
                    if (is_x)
                    {
                        yNum++;
                        is_x = false;
                    }
                    else
                    {
                        yNum--;
                        is_x = true;
                    }
                }
                if (yNum % 2 == 0 && xNum % 2 != 0)
                {
                    if (is_y)
                    {
                        xNum++;
                        is_y = false;
                    }
                    else
                    {
                        xNum--;
                        is_y = true;
                    }
                }
                float xm = width * xNum;
                nowXY.x = nowXY.x + xm;
                sun_x = sun_x - xm;
                float ym = height * yNum;
                nowXY.y = nowXY.y + ym;
                sun_y = sun_y - ym;

                exceedThreshold = true;
            }
            else if (xNum != 0 && xNum % 2 == 0 && Math.Abs(sun_y) < height)
            {
                float xm = width * xNum;
                nowXY.x = nowXY.x + xm;
                sun_x = sun_x - xm;
                exceedThreshold = true;
            }
            else if (Math.Abs(sun_x) < width && yNum % 2 == 0 && yNum != 0)
            {
                float ym = height * yNum;
                nowXY.y = nowXY.y + ym;
                sun_y = sun_y - ym;
                exceedThreshold = true;
            }

            if (exceedThreshold)
            {
                // The new map position, minus this unit's mapXY, gives the grid offset v3. That
                // same offset is applied to the other selected walls so the line moves as one.
                Vector2 v2 = (Vector2)poor(nowXY, initXY);
                Vector2 v3 = STown.getByMapXy(v2.x, v2.y) - mapXY;
                ArrayList objs = new ArrayList();
                if (GLVar.state == STown.State.selectLine)
                {
                    objs = STown.self.selectWalls;
                }
                else
                {
                    objs.Add(this);
                }

                #region 屏蔽底部 UI
                // Bottom UI (existing region comment).
                UIMainBotAnchor.self.hideBottomObj();
                #endregion

                foreach (SMapUnit m in objs)
                {
                    if (m != this)
                    {
                        Vector3 mm = (Vector3)(m.mapXY + v3);
                        m.nowXY = m.initXY + STown.getByXy(mm.x, mm.y);
                    }
                    // If the unit's last committed footprint is not reported as free, it is
                    // released with emptyLattice so the unit does not block its own destination.
                    // This happens only in normal or line-select state.
                    if (m.tiled != null && !STown.getPlace(m.poor(m.orgXY, m.initXY), m.tiled._num))
                    {
                        if (GLVar.state == STown.State.normal || GLVar.state == STown.State.selectLine)
                            STown.emptyLattice(m.poor(m.orgXY, m.initXY), m.tiled._num, m);
                    }
                }

                bool walikLine = false;
                foreach (SMapUnit m in objs)
                {
                    if (m.tiled != null)
                    {
                        m.tiled.gameObject.SetActive(true);
                        // In line-select mode validity is judged for the whole wall line.
                        // Otherwise it is judged for this unit's footprint. The result goes into
                        // this unit's isPutDownState and sets each moved unit's colour and
                        // isClick.
                        if (GLVar.state == STown.State.selectLine)
                        {
                            if (!walikLine)
                                isPutDownState = STown.getPlaceWallLine(STown.self.selectWalls);
                        }
                        else
                        {
                            isPutDownState = STown.getPlace(poor(nowXY, initXY), tiled._num);
                        }

                        if (isPutDownState)
                        {
                            m.isClick = true;
                            m.tiled.color = Utl.newColor(0, 255, 0);
                            if (STown.self.panelAdd != null)
                            {
                                STown.self.panelAdd.addSprite.color = Utl.newColor(255, 255, 255);
                            }
                        }
                        else
                        {
                            m.isClick = false;
                            m.tiled.color = Utl.newColor(255, 34, 47);
                            if (STown.self.panelAdd != null)
                            {
                                STown.self.panelAdd.addSprite.color = Utl.newColor(86, 103, 78);
                            }
                        }

                        if (m.shadowSprite != null)
                        {
                            m.shadowSprite.gameObject.SetActive(false);
                        }

                        if (m.turfSprite != null)
                        {
                            m.turfSprite.gameObject.SetActive(false);
                        }
                        // The moved unit floats at z −700 and is marked as moved and as needing a
                        // server submit on release.
                        m.nowXY.z = -700f;
                        m.isOkMove = true;
                        m.isSubmit = true;
                        m.gameObject.transform.localPosition = m.nowXY;
                    }
                    // The "Moving" sound plays once per moved unit on each step.
                    Database.Effect e = data.DEffects.getByName("Moving");
                    if (e != null)
                    {
                        FPublic.playSound2(e.Sound);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Installed as the background's click handler by OnPress. Clicking the background drops the
    /// selection, except while a unit is being added.
    /// </summary>
    public void loseFocusCallback(object obj)
    {
        try
        {
            if (GLVar.state == STown.State.add) { return; }
            loseFocus();

            #region 隐藏底部UI
            UIMainBotAnchor.self.hideBottomObj();
            #endregion

            GLVar.selectedUnit = null;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Re-shows the screen panel that OnDrag hides. OnPress schedules this 0.2 s after each
    /// release.
    /// </summary>
    void panelScreemProc()
    {
        try
        {
            SCfg.self.panelScreemProc.SetActive(true);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    bool isPressedState = false;
    /// <summary>
    /// Simulates a tap from code, for the guide. Clearing selectedUnit first makes the release
    /// select this unit instead of toggling it off, and isClickGuide skips the fight-mode branch.
    /// </summary>
    public void clickUnit(bool isBool)
    {
        try
        {
            isClickGuide = true;
            GLVar.selectedUnit = null;
            OnPress(true);
            OnPress(false);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    
    /// <summary>
    /// Press and release handler. A press records drag state or collects resources. A release
    /// either commits or rejects a move, or, for a tap without movement, toggles selection. The
    /// drag accumulators and isPressedState are reset at the end of every call that gets past the
    /// guard checks.
    /// </summary>
    void OnPress(bool isPressed)
    {
        try
        {
            if (!isPressed)
            {
                Invoke("panelScreemProc", 0.2f);
            }


            // Releasing after moving onto a blocked spot plays the illegal-position sound, even
            // though the guard below then returns.
            if (!isClick && isOkMove && !isPressed)
            {
                Database.Effect e = data.DEffects.getByName("Illegal Position");
                if (e != null)
                {
                    FPublic.playSound2(e.Sound);
                }
            }

            // Ignores input for unclickable units, units with id 0, regenerating units, objects
            // the guide does not allow, and before all data has loaded.
            if (!isClick
                || id == 0
                || regen
                || !UIPGuide.self.isOnClick(this.gameObject)
                || !GLVar.isLoadedAllData) return;
            // While a unit is floating in add state, input goes through putDown and delUnit
            // instead of this handler.
            if (GLVar.state == STown.State.add)
            {
                return;
            }

            if (isPressed)
            {
                // A press on a unit whose charge panel is neither idle nor full collects resources
                // instead of starting a drag. The cast requires such a unit to be an SBuilding.
                if (panelCharge != null && panelCharge.stateType != Panel_Charge.Type.Idle && panelCharge.stateType != Panel_Charge.Type.StorageFill)
                {
                    SBuilding sBuilding = (SBuilding)this;
                    chargeResources = true;
                    sBuilding.chargeResources();
                    return;
                }
                else
                {
                    isDragFunction = false;
                    isDragFight = true;
                    // orgZ is only refreshed when the current spot is valid, so it keeps the z of
                    // the last valid placement.
                    if (isPutDownState)
                    {
                        orgZ = nowXY.z;
                    }
                }
            }
            else
            {
                if (panelCharge != null && chargeResources)
                {
                    loseFocus();
                    chargeResources = false;
                    GLVar.selectedUnit = null;

                    #region 隐藏底部UI
                    UIMainBotAnchor.self.hideBottomObj();
                    #endregion
                    return;
                }
                else
                {
                    if (tiled != null)
                    {
                        // In line mode, a release on a valid line after dragging without a
                        // completed step returns at once and leaves the selection as it is.
                        if (GLVar.state == STown.State.selectLine && STown.getPlaceWallLine(STown.self.selectWalls) && isDragFunction && !isOkMove)
                        {
                            return;
                        }
                        // Re-checks validity at the release point, because the last drag step may
                        // not reflect the final state.
                        isPutDownState = STown.getPlace(poor(nowXY, initXY), tiled._num);
                        if (isPutDownState)
                        {
                            // Valid spot: each wall (or this unit alone) drops back to its
                            // original z and hides the overlay. The shadow is shown only when no
                            // ruins are visible.
                            if (GLVar.state == STown.State.selectLine)
                            {
                                foreach (SMapUnit smu in STown.self.selectWalls)
                                {
                                    smu.nowXY.z = smu.orgZ;
                                    smu.tiled.gameObject.SetActive(false);
                                    smu.tiled.color = Utl.newColor(0, 255, 0);
                                    if (GLVar.currMode == GLVar.Mode.normal || GLVar.currMode == GLVar.Mode.visit)
                                    {
                                        if (smu.shadowSprite != null)
                                        {
                                            if (smu.ruinsSprite == null || !smu.ruinsSprite.gameObject.activeSelf)
                                            {
                                                smu.shadowSprite.gameObject.SetActive(true);
                                            }
                                        }
                                        if (smu.turfSprite != null)
                                        {
                                            smu.turfSprite.gameObject.SetActive(true);
                                        }
                                    }
                                    smu.gameObject.transform.localPosition = smu.nowXY;
                                    smu.setDepth();
                                }
                            }
                            else
                            {
                                nowXY.z = orgZ;
                                tiled.gameObject.SetActive(false);
                                tiled.color = Utl.newColor(0, 255, 0);
                                if (GLVar.currMode == GLVar.Mode.normal || GLVar.currMode == GLVar.Mode.visit)
                                {
                                    if (shadowSprite != null)
                                    {
                                        if (ruinsSprite == null || !ruinsSprite.gameObject.activeSelf)
                                        {
                                            shadowSprite.gameObject.SetActive(true);
                                        }
                                    }
                                    if (turfSprite != null)
                                    {
                                        turfSprite.gameObject.SetActive(true);
                                    }
                                }
                                gameObject.transform.localPosition = nowXY;
                                setDepth();
                            }
                            // A real move is committed. The footprint is re-registered, and the
                            // pathfinding graph is refreshed around both the previous and the new
                            // world position. Walls first clear their joints (type empty) and
                            // rebuild them (type init) after registering, so neighbours reconnect.
                            if (isOkMove)
                            {
                                if(this is Wall)
                                {
                                    if (GLVar.state == STown.State.selectLine)
                                    {
                                        foreach(SMapUnit smu in STown.self.selectWalls)
                                        {
                                            if (!STown.self.isRotate)
                                            {
                                                smu.wallScript.init(smu, WallScript.Type.empty);
                                            }
                                            smu.mapXY = STown.addLattice(smu.poor(smu.nowXY, smu.initXY), smu.tiled._num, smu);
                                        }
                                        // A moved wall line triggers a full A* rescan instead of
                                        // two local updates.
                                        AstarPath.active.Scan();
                                    }
                                    else
                                    {
                                        wallScript.init(this, WallScript.Type.empty);
                                        mapXY = STown.addLattice(poor(nowXY, initXY), tiled._num, this);
                                        doAstarScan(orgXY2);
                                        orgXY2 = transform.position;
                                        doAstarScan(orgXY2);
                                    }
                                }
                                else
                                {
                                    mapXY = STown.addLattice(poor(nowXY, initXY), tiled._num, this);
                                    doAstarScan(orgXY2);
                                    orgXY2 = transform.position;
                                    doAstarScan(orgXY2);
                                }
                                if (this is Wall)
                                {
                                    if (GLVar.state == STown.State.selectLine)
                                    {
                                        foreach(SMapUnit smu in STown.self.selectWalls)
                                        {
                                            smu.wallScript.init(smu, WallScript.Type.init);
                                            smu.orgXY = smu.nowXY; 
                                        }
                                    }
                                    else
                                    {
                                        wallScript.init(this, WallScript.Type.init);
                                        orgXY = nowXY;
                                    }
                                }
                                else
                                {
                                    orgXY = nowXY;
                                }
                                // Sends the new cell to the server only if a drag step actually
                                // moved the unit.
                                if (isSubmit)
                                {
                                    SubmitCoordinate(true);
                                }
                                string e = string.Empty;
                                if (this is SBuilding)
                                {
                                    SBuilding sBuilding = (SBuilding)this;
                                    e = sBuilding.stBuilding.building().PlacingEffect;
                                }
                                else if (this is STrap)
                                {
                                    STrap sTrap = (STrap)this;
                                    e = sTrap.stTrap.trap().PlacingEffect;
                                }
                                Database.Effect effect = data.DEffects.getByName(e);
                                if (effect != null)
                                {
                                    FPublic.playSound2(effect.Sound);
                                }
                                // After a move the town hall recomputes building facing, and
                                // defences re-aim their dial at the town hall. Mortar, cannon and
                                // bow aim in attack pose only when their cooldown is 0.
                                if (this is STown_Hall)
                                {
                                    STown.initBuildingDirection();
                                }
                                if (this is SMortar)
                                {
                                    SMortar sMortar = (SMortar)this;
                                    bool isAttack = sMortar.stBuilding.cooldown == 0;
                                    sMortar.palyDial(isAttack, GLVar.town_Hall.transform.localPosition, false);
                                }
                                if (this is SCannon)
                                {
                                    SCannon sCannon = (SCannon)this;
                                    bool isAttack = sCannon.stBuilding.cooldown == 0;
                                    sCannon.palyDial(isAttack, GLVar.town_Hall.transform.localPosition, false);
                                }
                                if (this is SArcher_Tower)
                                {
                                    SArcher_Tower sArcher = (SArcher_Tower)this;
                                    sArcher.palyDial(GLVar.town_Hall.transform.localPosition);
                                }
                                if (this is SWizard_Tower)
                                {
                                    SWizard_Tower swizard = (SWizard_Tower)this;
                                    swizard.palyDial(GLVar.town_Hall.transform.localPosition);
                                }
                                if (this is SBow)
                                {
                                    SBow sBow = (SBow)this;
                                    bool isAttack = sBow.stBuilding.cooldown == 0;
                                    sBow.palyDial(isAttack, GLVar.town_Hall.transform.localPosition, false);
                                }
                                // Shows the bottom info view for the moved unit. A wall line in
                                // line-select mode gets none.
                                if (this is SBuilding)
                                {
                                    SBuilding gameUnit = (SBuilding)this;
                                    if (GLVar.state != STown.State.selectLine)
                                    {
                                        UIMainBotAnchor.self.preShowBotView(gameUnit);
                                    }
                                    else
                                    {
                                    }
                                }
                                else if (this is SDeco)
                                {
                                    SDeco gameUnit = (SDeco)this;
                                    UIMainBotAnchor.self.preShowBotView(gameUnit);
                                }
                                else if (this is SObstacle && !(this is STombStone))
                                {
                                    SObstacle gameUnit = (SObstacle)this;
                                    UIMainBotAnchor.self.preShowBotView(gameUnit);
                                }
                                else if (this is STrap)
                                {
                                    STrap gameUnit = (STrap)this;
                                    UIMainBotAnchor.self.preShowBotView(gameUnit);
                                }
                                STown.self.showEdge();
                            }
                        }
                        else
                        {
                            if (isOkMove)
                            {
                                Database.Effect e = data.DEffects.getByName("Illegal Position");

                                //在有不合法的墙体的情况下不会执行
                                if (e != null)
                                {
                                    FPublic.playSound2(e.Sound);
                                }
                            }
                        }
                    }

                    // In fight mode a tap, not a drag, on a building is passed to the battle, and
                    // the method returns before any selection logic. Guide clicks skip this check.
                    if (!isClickGuide)
                    {
                        if (GLVar.currMode == GLVar.Mode.normal || GLVar.currMode == GLVar.Mode.visit)
                        {
                        }
                        else if (GLVar.currMode == GLVar.Mode.fight)
                        {
                            if (isDragFight)
                            {
                                battle.OnClickBuilding(this);
                            }
                            return;
                        }
                    }
                    else
                    {
                    }

                    // From here on, clicking the background drops this selection.
                    SCfg.self.background.onClickCallback = loseFocusCallback;
                    // A plain tap: on the already selected unit, or in line mode, it deselects. On
                    // any other unit it selects that unit.
                    if (isClick && !isOkMove && !isDragFunction)
                    {
                        loseFocus();
                        if (GLVar.selectedUnit == this || GLVar.state == STown.State.selectLine)
                        {
                            GLVar.selectedUnit = null;

                            #region 隐藏底部UI
                            UIMainBotAnchor.self.hideBottomObj();
                            #endregion

                            return;
                        }
                        else
                        {
                            // Selecting shows the bounce, the drag arrow, the labels (the level
                            // label only for non-worker buildings above level 0) and the range
                            // panels.
                            twScale.Reset();
                            twScale.Play(true);

                            if (isDrag && (arrow != null))
                            {
                                arrow.init();
                                arrow.gameObject.SetActive(true); ;
                            }

                            if (lvlLabel != null && this is SBuilding && !(this is SWorker_Building) && lvl > 0)
                            {
                                lvlLabel.gameObject.SetActive(true);
                            }
                            if (nameLabel != null)
                            {
                                nameLabel.gameObject.SetActive(true);
                            }
                            if (rangePanel != null)
                            {
                                NGUITools.SetActive(rangePanel.gameObject, true);
                            }
                            if (minRangePanel != null)
                            {
                                NGUITools.SetActive(minRangePanel.gameObject, true);
                            }

                            GLVar.selectedUnit = this;
                            // A full storage tapped in the home town also shows the storage-full
                            // message in red for one second.
                            if (panelCharge != null && panelCharge.stateType == Panel_Charge.Type.StorageFill && GLVar.currMode == GLVar.Mode.normal)
                            {
                                string tid_Storage_Full = data.DTexts.getStrByTid("TID_STORAGE_Full");
                                SCfg.self.hudtxt.Add(tid_Storage_Full, Color.red, 1f);
                            }

                            if (this is Wall)
                            {
                                BoxCollider b = gameObject.GetComponent<BoxCollider>();
                                if (b != null)
                                {
                                    b.size = new Vector3(70, 88, 0);
                                }
                            }


                            // Plays the unit's pick-up sound from its data row. If no effect is
                            // found, the default effect is played. Decorations have no pick-up
                            // effect field here.
                            string effect = string.Empty;
                            if (this is SBuilding)
                            {
                                SBuilding gameUnit = (SBuilding)this;
                                effect = gameUnit.stBuilding.building().PickUpEffect;
                                UIMainBotAnchor.self.preShowBotView(gameUnit);

                            }
                            else if (this is SDeco)
                            {
                                SDeco gameUnit = (SDeco)this;
                                UIMainBotAnchor.self.preShowBotView(gameUnit);
                            }
                            else if (this is SObstacle && !(this is STombStone))
                            {
                                SObstacle gameUnit = (SObstacle)this;
                                effect = gameUnit.stObstacle.obstacle().PickUpEffect;
                                UIMainBotAnchor.self.preShowBotView(gameUnit);
                            }
                            else if (this is STrap)
                            {
                                STrap gameUnit = (STrap)this;
                                effect = gameUnit.stTrap.trap().PickUpEffect;
                                UIMainBotAnchor.self.preShowBotView(gameUnit);
                            }
                            Database.Effect e = data.DEffects.getByName(effect);
                            if (e != null)
                            {
                                FPublic.playSound2(e.Sound);
                            }
                            else
                            {
                                FPublic.playSound2(GLVar.defaultEffect);
                            }


                            // Tapping a tombstone loots it immediately.
                            if (this is STombStone)
                            {
                                SObstacle sb = (SObstacle)this;
                                sb.lootObstacle(0);
                            }
                        }
                    }
                    // End of a release: all drag and move flags are cleared for the next gesture.
                    isSubmit = false;
                    isOkMove = false;
                    isDragFunction = false;
                    isDragFight = true;
                    isClickGuide = false;

                    // Finishing a line move: if any wall ended clickable (on a valid spot),
                    // line-select mode ends, the wall list is emptied and nothing stays selected.
                    if (GLVar.state == STown.State.selectLine)
                    {
                        bool flag = false;
                        foreach (SMapUnit smu in STown.self.selectWalls)
                        {
                            if (smu.isClick)
                            {
                                flag = true;
                                smu.isSubmit = false;
                                smu.isOkMove = false;
                                if (smu.tiled != null)
                                {
                                    smu.tiled.color = Utl.newColor(255, 255, 255);
                                    NGUITools.SetActive(smu.tiled.gameObject, false);
                                }
                                if (smu.arrow != null)
                                {
                                    smu.arrow.initWall();
                                }
                            }
                        }
                        if (flag)
                        {
                            GLVar.state = STown.State.normal;
                            STown.self.selectWalls.Clear();
                            STown.self.isRotate = false;
                            GLVar.selectedUnit = null;
                        }
                    }
                }

            }
            sun_x = 0f;
            sun_y = 0f;
            is_x = true;
            is_y = true;
            isPressedState = isPressed;
        }
        catch (Exception e)
        {
            // Errors here are also reported through TaklingData before being logged.
            TaklingData.self.OnError(e.ToString());
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Refreshes only the pathfinding graph inside a 150-unit cube around pos, which is cheaper
    /// than a full Scan.
    /// </summary>
    void doAstarScan(Vector3 pos)
    {
        try
        {
            AstarPath.active.UpdateGraphs(new Bounds(pos, new Vector3(150, 150, 150)));
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }


    }

    /// <summary>
    /// Confirms placement of the unit floating in add state. It detaches the shared panelAdd,
    /// switches to normal state so that OnPress(false) is not blocked by the add guard, then
    /// selects the unit and claims its footprint in the lattice. The current position becomes the
    /// committed one.
    /// </summary>
    public void putDown()
    {
        try
        {
            UIPGuide.self.returnArrow(true);
            if (STown.self.panelAdd != null)
            {
                NGUITools.SetActive(STown.self.panelAdd.gameObject, false);
                STown.self.panelAdd.transform.parent = STown.self.transform;
            }
            isOkMove = false;
            isDragFunction = false;
            isSubmit = false;
            GLVar.state = STown.State.normal;
            if (UIPGuide.self.isGuide())
            {
                UIPGuide.self.clickBut = this.gameObject;
            }
            OnPress(false);
            GLVar.selectedUnit = this;
            if (UIPGuide.self.isGuide())
            {
                // During the guide, newbie step 4 advances the guide. Any other step submits the
                // guide step and taps the unit from code.
                if (StorageStruct.my.newbie == 4)
                {
                    UIPGuide.self.nextClick();
                }
                else
                {
                    UIPGuide.self.submitNowGuide();
                    clickUnit(true);
                }
            }
            // Walls clear their joints before registering and rebuild them afterwards so
            // neighbours reconnect.
            if (this is Wall)
            {
                wallScript.init(this, WallScript.Type.empty);
            }
            mapXY = STown.addLattice(poor(nowXY, initXY), tiled._num, this);
            if (this is Wall)
            {
                wallScript.init(this, WallScript.Type.init);
            }
            orgXY = nowXY;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Registers a newly added unit. Only acts in add state. It takes mapXY from the current
    /// position and records the cell locally with SubmitCoordinate(false), which sends nothing,
    /// then adds the unit through UIDataUtil.
    /// </summary>
    public void addUnit()
    {
        try
        {
            if (GLVar.state == STown.State.add)
            {
                Vector2 x = (Vector2)poor(nowXY, initXY);
                mapXY = STown.getByMapXy(x.x, x.y);
                SubmitCoordinate(false);
                if (this is SBuilding)
                {
                    SBuilding s = (SBuilding)this;
                    UIDataUtil.addNewSFUnit(this);
                }
                if (this is STrap)
                {
                    STrap st = (STrap)this;
                    UIDataUtil.addNewSFUnit(this);
                }
                if (this is SDeco)
                {
                    SDeco sd = (SDeco)this;
                    UIDataUtil.addNewSFUnit(this);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Cancels a unit being added. It shows the screen panel again, returns to normal state and
    /// detaches panelAdd. Buildings go back through STown.returnObject, and any other unit is just
    /// deactivated.
    /// </summary>
    public void delUnit()
    {
        try
        {
            if (GLVar.state == STown.State.add)
            {
                SCfg.self.panelScreemProc.SetActive(true);
                GLVar.state = STown.State.normal;
                if (STown.self.panelAdd != null)
                {
                    NGUITools.SetActive(STown.self.panelAdd.gameObject, false);
                    STown.self.panelAdd.transform.parent = STown.self.transform;
                }
                if (this is SBuilding)
                {
                    STown.self.returnObject(this);
                }
                else
                {
                    NGUITools.SetActive(this.gameObject, false);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Drops the current selection. It acts on GLVar.selectedUnit, which need not be this unit, and
    /// returns early when nothing is selected. The wall collider shrink below applies to this unit.
    /// </summary>
    public void loseFocus()
    {
        try
        {
            SMapUnit gameUnit = (SMapUnit)GLVar.selectedUnit;
            if (gameUnit == null) return;

            if (gameUnit.nameLabel != null)
            {
                gameUnit.nameLabel.gameObject.SetActive(false);
            }
            if (gameUnit.rangePanel != null)
            {
                NGUITools.SetActive(gameUnit.rangePanel.gameObject, false);
            }
            if (gameUnit.minRangePanel != null)
            {
                NGUITools.SetActive(gameUnit.minRangePanel.gameObject, false);
            }
            if (gameUnit.lvlLabel != null)
            {
                gameUnit.lvlLabel.gameObject.SetActive(false);
            }
            if (gameUnit.arrow != null)
            {
                gameUnit.arrow.gameObject.SetActive(false);
            }

            if (this is Wall)
            {
                BoxCollider b = gameObject.GetComponent<BoxCollider>();
                if (b != null)
                {
                    b.size = new Vector3(35, 44, 0);
                }
            }

            // If the selected unit was left on a blocked spot, or a wall line is selected, every
            // unit involved snaps back to orgXY and orgZ. It is re-registered in the lattice only
            // if that old spot is free.
            if (!gameUnit.isPutDownState || GLVar.state == STown.State.selectLine)
            {
                ArrayList objs = new ArrayList();
                bool fix = false;
                if (GLVar.state == STown.State.selectLine)
                {
                    objs = STown.self.selectWalls;
                    fix = true;
                }
                else
                {
                    objs.Add(gameUnit);
                }

                foreach (SMapUnit m in objs)
                {

                    if (m.shadowSprite != null)
                    {
                        if (m.ruinsSprite == null || !m.ruinsSprite.gameObject.activeSelf)
                        {
                            m.shadowSprite.gameObject.SetActive(true);
                        }
                    }

                    if (m.turfSprite != null)
                    {
                        m.turfSprite.gameObject.SetActive(true);
                    }
                    m.tiled.gameObject.SetActive(false);
                    //测试，取消原地滚动事件
                    m.isPutDownState = true;
                    m.isClick = true;
                    m.isOkMove = false;

                    // In line mode one SubmitCoordinate call sends every selected wall, so fix
                    // lets only the first unit with a pending submit make it.
                    if (m.isSubmit && fix)
                    {
                        SubmitCoordinate(true);
                        fix = false;
                    }
                    m.isSubmit = false;
                    m.orgXY.z = m.orgZ;
                    m.transform.localPosition = m.orgXY;
                    m.nowXY = m.orgXY;
                    m.setDepth();
                    if (STown.getPlace(m.poor(m.orgXY, m.initXY), m.tiled._num))
                    {
                        m.mapXY = STown.addLattice(m.poor(m.orgXY, m.initXY), m.tiled._num, m);
                        if (m is Wall)
                        {
                            m.wallScript.init(m, WallScript.Type.init);
                        }
                    }
                }
            }

            // Leaving line-select mode clears the overlays and the list. A full A* rescan runs
            // only if the line was rotated.
            if (GLVar.state == STown.State.selectLine)
            {
                GLVar.state = STown.State.normal;
                foreach (SMapUnit smu in STown.self.selectWalls)
                {
                    if (smu.tiled != null)
                    {
                        smu.tiled.color = Utl.newColor(255, 255, 255);
                        NGUITools.SetActive(smu.tiled.gameObject, false);
                    }
                    if (smu.arrow != null)
                    {
                        smu.arrow.initWall();
                    }
                }
                STown.self.selectWalls.Clear();
                if (STown.self.isRotate)
                {
                    AstarPath.active.Scan();
                }
                STown.self.isRotate = false;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Reorders this unit and its shadow, turf, ruins and obstacle child so they draw in the right
    /// order for the unit's current position.
    /// </summary>
    public void setDepth()
    {
        try
        {
            SDepthManager.setDepth(gameObject);
            if (shadowSprite != null)
            {
                shadowSprite.setDepth();
            }
            if (turfSprite != null)
            {
                turfSprite.setDepth();
            }
            if (ruinsSprite != null)
            {
                ruinsSprite.setDepth();
            }
            if (Obstacle != null)
            {
                SDepthManager.setObstacleDepth(Obstacle);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Map-space position: now minus the prefab offset. For example, (120, 80, −700) − (10, 20, 0)
    /// = (110, 60, −700).
    /// </summary>
    public Vector3 poor(Vector3 now, Vector3 init)
    {
        try
        {
            now = now - init;
            return now;
        }
        catch (Exception)
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// File time (100 ns ticks) of the last shot. _doSearchTargert uses it to enforce the attack
    /// interval.
    /// </summary>
    long nowTime = 0;
    /// <summary>
    /// Fires one shot at target. The subtype picks the bullet type, the sound value and the muzzle
    /// offset, for example a mortar below level 4 fires stone and from level 4 stoneAdvanced. The
    /// next continueAttack is scheduled after the building's AttackSpeed in milliseconds, e.g. 1500
    /// gives 1.5 s. The unit must be an SBuilding, and a visible shot needs target to be an
    /// SFCharacter.
    /// </summary>
    public void _doAttack()
    {
        try
        {
            nowTime = System.DateTime.Now.ToFileTime();
            FBullet fBullet = SCfg.self.bulletPool.borrowObject();
            FBullet.Type type = FBullet.Type.arrow;
            //发出攻击音效
            float effect = 5f;

            bool isShowStageLine = true;
            Vector2 pos = new Vector2(0, 10);
            if (this is SMortar)
            {
                effect = 1f;
                if (lvl < 4)
                {
                    type = FBullet.Type.stone;
                }
                else
                {
                    type = FBullet.Type.stoneAdvanced;
                }
                pos = new Vector2(0, 40);
            }
            else if (this is SArcher_Tower)
            {
                effect = 4f;   //archer
                pos = new Vector2(0, 45);
            }
            else if (this is SBow)
            {
                effect = 3f;   //dart
                SBow gameUnit = (SBow)this;
                // A bow shows a projectile only on shots whose attackCount is above 2. Earlier
                // shots in its cycle hit without a visible bullet.
                if (gameUnit.attackCount <= 2)
                {
                    isShowStageLine = false;
                }
                pos = (Vector2)gameUnit.getAttackPoint();
                type = FBullet.Type.wizard_projectile;
            }
            else if (this is STesla_Tower)
            {
                effect = 4f;   //tesla
                pos = new Vector2(0, 85);
                type = FBullet.Type.ightning;
            }
            else if (this is SWizard_Tower)
            {
                effect = 4f;
                pos = new Vector2(0, 85);
                type = FBullet.Type.WizardBlast;
            }
            else if (this is SCannon)
            {
                // The cannon never flies a bullet. It plays its muzzle movie at the attack point,
                // and damage is applied through the delayed onfinishFire.
                isShowStageLine = false;
                effect = 4f;
                SCannon sCannon = (SCannon)this;
                pos = (Vector2)sCannon.getAttackPoint();
                sCannon.movie.gameObject.transform.localPosition = pos;
                NGUITools.SetActive(sCannon.movie.gameObject, true);
                sCannon.movie.movieClip.gotoAndPlay(1);
                type = FBullet.Type.CannonballSmall;
            }
            else if(this is SAir_Defense)
            {
                type = FBullet.Type.Firework;
            }

            // Without a visible bullet, the borrowed bullet goes straight back to the pool and the
            // hit is applied 0.3 s later.
            if (!isShowStageLine)
            {
                SCfg.self.bulletPool.returnObject(fBullet);
                NGUITools.SetActive(fBullet.gameObject, false);
                Invoke("onfinishFire", 0.3f);
            }
            else
            {
                SFCharacter toUnitTmp = (SFCharacter)this.target;
                Vector3 toPos = toUnitTmp.role.transform.localPosition;
                fBullet.fire(type, this, target, 0, false, onfinishFire, pos, toPos, effect);
            }

            SBuilding sBuilding = (SBuilding)this;
            Database.Building building = sBuilding.stBuilding.building();
            int cldown = building.AttackSpeed;

            if (cldown > 0)
            {
                Invoke("continueAttack", cldown / 1000f);
            }

        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

    }

    /// <summary>
    /// Parameterless overload so that Invoke can call the hit handler, which then has no bullet to
    /// return.
    /// </summary>
    void onfinishFire()
    {
        onfinishFire(null);
    }

    #region onfinishFire
    /// <summary>
    /// 目标某建筑受击外效
    /// </summary>
    void onfinishFire(object obj)
    {
        try
        {
            FBullet fBullet = null;
            if (obj != null)
            {
                fBullet = (FBullet)obj;
                SCfg.self.bulletPool.returnObject(fBullet);
                NGUITools.SetActive(fBullet.gameObject, false);
            }
            if (isDead || GLVar.currMode == GLVar.Mode.normal)
            {
                return;
            }
            SBuilding sBuilding = (SBuilding)this;
            Database.Building building = sBuilding.stBuilding.building();
            string fb = building.PreferredTarget;
            int modify = building.PreferredTargetDamageMod;
            Database.Effect effffect = data.DEffects.getByName(building.HitEffect);
            if (effffect != null)
            {
                FPublic.playSound2(effffect.Sound);
            }

            if (this is SMortar)
            {
                SScreenShakes.play(null, false);
            }

            if (target != null && !target.isDead)
            {
                if (fBullet != null && fBullet.toUnit != target)
                {
                    return;
                }
                SFCharacter sfCharacter = (SFCharacter)target;
                if (fBullet != null)
                {
                    EffectHit.play(this, sfCharacter.role.transform.position, fBullet.type);
                }
                else
                {
                    if (this is SCannon)
                    {
                        EffectHit.play(this, sfCharacter.role.transform.position, FBullet.Type.CannonballSmall);
                    }

                }
                int radius = building.DamageRadius;
                int damage = building.Damage;

                // Group attack (existing comment below). The building's preferred-target name
                // multiplies damage for matching characters, e.g. Damage 20 with mod 3 deals 60 to
                // them and 20 to all others.
                if (radius > 0)
                {
                    //群攻
                    ArrayList units = FPublic.getUnitsInRadius(this, target, radius / GLVar.ratioOfDis);
                    foreach (SFUnit sf in units)
                    {
                        int unitDamage = damage;
                        if (fb != string.Empty && sf is SFCharacter)
                        {
                            SFCharacter sc = (SFCharacter)sf;
                            string name = sc.mAttr.Name;
                            if (fb == name)
                            {
                                unitDamage = damage * modify;
                            }
                        }
                        sf.onHurt(this, unitDamage, false);
                        sf.onRelieve();
                    }
                }
                else
                {
                    if (fb != string.Empty && target is SFCharacter)
                    {
                        SFCharacter sc = (SFCharacter)target;
                        string name = sc.mAttr.Name;
                        if (fb == name)
                        {
                            damage = damage * modify;
                        }
                    }
                    //单体攻击
                    target.onHurt(this, damage, false);
                }
            }
            else
            {
                return;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    #endregion

    /// <summary>
    /// Runs after each attack interval. It resets the cannon muzzle movie, then shoots again if the
    /// target is alive and still in range. Otherwise it drops the lock and searches for a new
    /// target. Nothing happens in normal mode or after death.
    /// </summary>
    void continueAttack()
    {
        try
        {
            if (GLVar.currMode == GLVar.Mode.normal || isDead) return;
            if (this is SCannon)
            {
                SCannon sCannon = (SCannon)this;
                sCannon.movie.movieClip.gotoAndStop(1);
                NGUITools.SetActive(sCannon.movie.gameObject, false);
            }
            if (target != null && !(target.isDead) && getTargetRange(target, true, true))
            {
                if (this is SMortar)
                {
                    SMortar sMortar = (SMortar)this;
                    sMortar.palyAttack(target.transform.localPosition);
                }
                else if (this is SCannon)
                {
                    SCannon sCannon = (SCannon)this;
                    sCannon.palyAttack(target.transform.localPosition);
                }
                else if (this is SArcher_Tower)
                {
                    SArcher_Tower sArcher = (SArcher_Tower)this;
                    sArcher.palyAttack(target.transform.localPosition);
                }
                else if (this is SBow)
                {
                    SBow sBow = (SBow)this;
                    // The bow plays its attack animation every fourth shot. attackCount 0, 1 and 2
                    // each shoot directly and count up, and at 3 the count resets and the
                    // animation plays.
                    if (sBow.attackCount > 2)
                    {
                        sBow.attackCount = 0;
                        sBow.palyAttack(target.transform.localPosition);
                    }
                    else
                    {
                        ++sBow.attackCount;
                        doAttack();
                    }
                }
                else if (this is SWizard_Tower)
                {
                    SWizard_Tower sWizard = (SWizard_Tower)this;
                    sWizard.palyAttack(target.transform.localPosition);
                }
                else if (this is STesla_Tower)
                {
                    STesla_Tower sTesla = (STesla_Tower)this;
                    sTesla.palyAttack();
                }
                else
                {
                    doAttack();
                }
            }
            else
            {
                isHaveEnemy = false;
                doSearchTargert();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    #region getTargetRange
    /// <summary>
    /// 重新确定目标锁定范围
    /// </summary>
    public bool getTargetRange(SFUnit unit, bool release, bool locking)
    {
        try
        {
            bool flag = false;
            if (unit != null && !(unit.isDead))
            {
                Vector3 vec = unit.transform.localPosition;
                Vector3 mec = transform.localPosition;
                int dis = (int)Vector2.Distance(vec, mec);
                if (this is SBuilding)
                {
                    SBuilding sBuilding = (SBuilding)this;
                    Database.Building building = sBuilding.stBuilding.building();
                    float r = building.AttackRange / GLVar.ratioOfDis;
                    float m = building.MinAttackRange / GLVar.ratioOfDis;
                    if (dis >= m && dis <= r)
                    {
                        flag = true;
                    }
                }
                if (this is STrap)
                {
                    STrap sTrap = (STrap)this;
                    Database.Trap trap = sTrap.stTrap.trap();
                    if (dis < (trap.TriggerRadius / GLVar.ratioOfDis))
                    {
                        flag = true;
                    }
                }
            }
            if (release && !flag)
            {
                unit.onRelieve();
            }
            if (locking && flag)
            {
                unit.onBeTarget(this);
            }
            return flag;
        }
        catch (Exception)
        {
            return false;
        }
    }
    #endregion

    /// <summary>
    /// True while a target is locked. It stops the search from running again. clean() and
    /// continueAttack clear it when the target is lost.
    /// </summary>
    bool isHaveEnemy = false;
    /// <summary>
    /// Target search for buildings and traps. Buildings first wait until AttackSpeed has passed
    /// since nowTime, then lock the nearest unit in range and start the per-type attack. If none is
    /// in range they retry every 0.5 s while units exist. Traps skip the timing, and they stop
    /// searching when no unit is found at all.
    /// </summary>
    public void _doSearchTargert()
    {
        try
        {

            #region SBuilding
            if (this is SBuilding)
            {
                SBuilding sBuilding = (SBuilding)this;
                Database.Building building = sBuilding.stBuilding.building();
                if (isHaveEnemy || !sBuilding.buildingAttack()) return;

                #region 控制攻击速度
                // Timing check: AttackSpeed is in ms and file time in 100 ns ticks, hence ×
                // 10,000. For example, AttackSpeed 1000 gives 10,000,000 ticks; after 4,000,000
                // have elapsed, the search reruns in 6,000,000 / 10^7 = 0.6 s. The very first call
                // records the time and waits the full interval. The check is skipped while a
                // search is already scheduled.
                if (!IsInvoking("doSearchTargert"))
                {
                    if (nowTime != 0)
                    {
                        long nt = System.DateTime.Now.ToFileTime();
                        long ztime = nt - nowTime;
                        ztime = building.AttackSpeed * 10000 - ztime;
                        if (ztime > 0)
                        {
                            Invoke("doSearchTargert", (ztime / 10000000f));
                            return;
                        }
                    }
                    else
                    {
                        nowTime = System.DateTime.Now.ToFileTime();
                        Invoke("doSearchTargert", building.AttackSpeed / 1000f);
                        return;
                    }
                }
                #endregion

                // With a live target still in range, the search hands over to continueAttack
                // instead of choosing a new target.
                if (target == null || target.isDead || !getTargetRange(target, true, false))
                {
                    SFUnit e = FPublic.getNearestUnit2(this, true);
                    if (e != null)
                    {
                        if (this is SBuilding)
                        {

                            isHaveEnemy = getTargetRange(e, false, true);
                            if (isHaveEnemy)
                            {
                                target = e;
                                if (this is SMortar)
                                {
                                    SMortar sMortar = (SMortar)this;
                                    sMortar.palyAttack(target.transform.localPosition);
                                }
                                else if (this is SCannon)
                                {
                                    SCannon sCannon = (SCannon)this;
                                    sCannon.palyAttack(target.transform.localPosition);
                                }
                                else if (this is SArcher_Tower)
                                {
                                    SArcher_Tower sArcher = (SArcher_Tower)this;
                                    sArcher.palyAttack(target.transform.localPosition);
                                }
                                else if (this is SWizard_Tower)
                                {
                                    SWizard_Tower sWizard = (SWizard_Tower)this;
                                    sWizard.palyAttack(target.transform.localPosition);
                                }
                                else if (this is STesla_Tower)
                                {
                                    STesla_Tower sTesla = (STesla_Tower)this;
                                    sTesla.palyAttack();
                                }
                                else if (this is SBow)
                                {
                                    SBow sBow = (SBow)this;
                                    if (sBow.attackCount > 2)
                                    {
                                        sBow.attackCount = 0;
                                        sBow.palyAttack(target.transform.localPosition);
                                    }
                                    else
                                    {
                                        ++sBow.attackCount;
                                        doAttack();
                                    }
                                }
                                else if (this is SAlliance_Castle)
                                {
                                    SAlliance_Castle sAlliance = (SAlliance_Castle)this;
                                    sAlliance.palyAttack();
                                }
                                else
                                {
                                    doAttack();
                                }
                            }
                            else
                            {
                                Invoke("doSearchTargert", 0.5f);
                            }
                        }
                    }
                    else
                    {
                        // No unit was found by the first query. If the second query finds any, the
                        // search is retried in 0.5 s. Otherwise it stops.
                        SFUnit e1 = FPublic.getNearestUnit2(this, false);
                        if (e1 != null)
                        {
                            Invoke("doSearchTargert", 0.5f);
                        }
                    }
                }
                else
                {
                    continueAttack();
                }
            }
            #endregion 
            #region Trap
            if (this is STrap)
            {
                STrap sTrap = (STrap)this;
                Database.Trap trap = sTrap.stTrap.trap();
                if (isHaveEnemy || !sTrap.trapAttack()) return;

                if (target == null || target.isDead || !getTargetRange(target, true, false))
                {
                    SFUnit e = FPublic.getNearestUnit2(this, true);
                    if (e != null)
                    {
                        if (this is STrap)
                        {
                            isHaveEnemy = getTargetRange(e, false, true);
                            if (isHaveEnemy)
                            {
                                target = e;
                                if(this is SEjector)
                                {
                                    SEjector s = (SEjector)this;
                                    s.palyAttack();
                                }
                                if(this is Mine)
                                {
                                    Mine m = (Mine)this;
                                    m.palyAttack();
                                }
                                if(this is Superbomb)
                                {
                                    Superbomb s = (Superbomb)this;
                                    s.palyAttack();
                                }
                            }
                            else
                            {
                                Invoke("doSearchTargert", 0.5f);
                            }
                        }
                    }
                }
            }
             #endregion
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

    }

    /// <summary>
    /// Runs the death sequence once. Later calls return immediately, and the battle is told about
    /// the death after the unit's visuals are updated.
    /// </summary>
    public void _onDead()
    {
        try
        {
            if (isDead) return;
            isDead = true;
            IamDead();
            battle.someOneDead(this);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

    }

    /// <summary>
    /// Hides a destroyed unit. Every non-wall building also gets a pooled explosion at its world
    /// position (scaled 2× when isReduceResource is on), its ruins and its destroy sound. The
    /// target this unit held is released so the target no longer counts as attacked.
    /// </summary>
    public void IamDead()
    {
        try
        {
            if (!(this is Wall))
            {
                #region do destroy
                if (this is SBuilding)
                {
                    explosionMovieClip = SCfg.self.explosion2Pool.borrowObject();
                    NGUITools.SetActive(explosionMovieClip.gameObject, true);
                    explosionMovieClip.movieClip.addEventListener(CEvent.ENTER_FRAME, enterFarme);
                    explosionMovieClip.transform.parent = STown.self.transform;
                    explosionMovieClip.transform.position = transform.position;
                    if (SCfg.isReduceResource)
                    {
                        explosionMovieClip.gameObject.transform.localScale = new Vector3(2f, 2f, 0);
                    }else
                        explosionMovieClip.gameObject.transform.localScale = Vector3.one;
                    explosionMovieClip.gameObject.transform.localEulerAngles = Vector3.zero;
                    explosionMovieClip.movieClip.gotoAndPlay(1);
                    SBuilding sBuilding = (SBuilding)this;
                    Database.Effect effect = data.DEffects.getByName(sBuilding.stBuilding.building().DestroyEffect);
                    if (ruinsSprite != null)
                    {
                        NGUITools.SetActive(ruinsSprite.gameObject, true);
                    }
                    if (effect != null)
                    {
                        FPublic.playSound2(effect.Sound);
                    }
                }
                #endregion
            }
            if (mainPanel != null)
            {
                NGUITools.SetActive(mainPanel.gameObject, false);
            }
            if (shadowSprite != null)
            {
                NGUITools.SetActive(shadowSprite.gameObject, false);
            }
            if (progressBar != null)
            {
                progressBar.hide();
            }
            Transform trans = transform.Find("Fence_const");
            if (trans != null)
            {
                NGUITools.SetActive(trans.gameObject, false);
            }
            if (Obstacle != null)
            {
                NGUITools.SetActive(Obstacle, false);
            }

            if (target != null && !target.isDead)
            {
                target.onRelieve();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    bool isLastFrame = false;
    /// <summary>
    /// Detects the end of the explosion. A non-looping clip finishes on its last frame. A looping
    /// clip is flagged on the last frame and finishes when it wraps back to frame 1.
    /// </summary>
    void enterFarme(CEvent e)
    {
        if (explosionMovieClip.movieClip.currentFrame == explosionMovieClip.movieClip.totalFrames)
        {
            if (explosionMovieClip.movieClip.looping)
            {
                isLastFrame = true;
            }
            else
            {
                finishGridAnCallback();
            }
        }
        if (explosionMovieClip.movieClip.currentFrame == 1 && isLastFrame)
        {
            isLastFrame = false;
            finishGridAnCallback();
        }
    }

    /// <summary>
    /// Returns the explosion to its pool and schedules the ruins and shadow to be hidden 5 s later.
    /// </summary>
    void finishGridAnCallback()
    {
        try
        {
            if (explosionMovieClip != null)
            {
                NGUITools.SetActive(explosionMovieClip.gameObject, false);
                SCfg.self.explosion2Pool.returnObject(explosionMovieClip);
                Invoke("hideRuins", 5f);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void hideRuins()
    {
        if (ruinsSprite != null)
        {
            NGUITools.SetActive(ruinsSprite.gameObject, false);
        }
        if (shadowSprite != null)
        {
            NGUITools.SetActive(shadowSprite.gameObject, false);
        }

    }
    public void _onHurt(int hurt)
    {

    }
    public void _onNear()
    {

    }
    public void _onSight()
    {

    }
    public void _onTick()
    {

    }

    /// <summary>
    /// Marks this unit as under attack.
    /// </summary>
    public void _onBeTarget(SFUnit unit)
    {
        isOnAttacking = true;
    }

    /// <summary>
    /// Hides the health bar 5 s after the unit stops being targeted, unless setLifeBar cancels the
    /// hide in the meantime.
    /// </summary>
    public void _onRelieve()
    {
        try
        {
            isOnAttacking = false;
            Invoke("hiedSilder", 5f);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void hiedSilder()
    {
        try
        {
            if (progressBar != null)
            {
                progressBar.hide();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Shows the bar at fraction v and cancels any pending hide, so a unit that keeps taking damage
    /// keeps its bar visible.
    /// </summary>
    public void setLifeBar(float v)
    {
        try
        {
            CancelInvoke("hiedSilder");
            if (progressBar != null)
            {
                progressBar.init(0, v);
                progressBar.show();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Shows progress v with the bar's mode argument set to 1, where setLifeBar uses 0. progressBar
    /// must be set.
    /// </summary>
    public void _setSchedule(float v)
    {
        try
        {
            progressBar.init(1, v);
            progressBar.show();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    //外部客户端同步坐标、移坐标okMove触发
    public void SubmitCoordinate(bool _isSubmit)
    {
        try
        {
            if (this is SBuilding)
            {
                SBuilding sBuilding = (SBuilding)this;
                if (sBuilding != null)
                {
                    // In line mode all selected walls go to the server in one batch. A single
                    // out-of-range wall cancels the whole batch, and the limit uses this unit's
                    // _num for every wall.
                    if (GLVar.state == STown.State.selectLine)
                    {
                        CocService.MoveItems moveItems = new CocService.MoveItems();
                        moveItems.items = new ArrayList();
                        foreach (SMapUnit smu in STown.self.selectWalls)
                        {
                            CocService.MoveItem moveItem = new CocService.MoveItem();
                            sBuilding = (SBuilding)smu;
                            moveItem.client = sBuilding.stBuilding.id;
                            moveItem.x = (int)sBuilding.mapXY.x;
                            moveItem.y = (int)sBuilding.mapXY.y;
                            if (moveItem.x < 0 ||
                            moveItem.y < 0 ||
                            moveItem.x > 40 - tiled._num ||
                            moveItem.y > 40 - tiled._num)
                            {
                                _isSubmit = false;
                            }
                            moveItems.items.Add(moveItem);
                            sBuilding.stBuilding.x = (int)sBuilding.mapXY.x;
                            sBuilding.stBuilding.y = (int)sBuilding.mapXY.y;
                        }
                        if (_isSubmit) { Net.Client().moveBuildings(moveItems); }
                    }
                    else
                    {
                        int x = (int)mapXY.x;
                        int y = (int)mapXY.y;
                        if (x < 0 ||
                            y < 0 ||
                            x > 40 - tiled._num ||
                            y > 40 - tiled._num)
                        {
                            _isSubmit = false;
                        }
                        if (_isSubmit) { Net.Client().moveBuilding(sBuilding.stBuilding.id, x, y); }
                        sBuilding.stBuilding.x = (int)mapXY.x;
                        sBuilding.stBuilding.y = (int)mapXY.y;
                    }

                }
            }
            else if (this is SDeco)
            {
                SDeco sDeco = (SDeco)this;
                if (sDeco != null)
                {
                    int x = (int)mapXY.x;
                    int y = (int)mapXY.y;
                    if (x < 0 ||
                        y < 0 ||
                        x > 40 - tiled._num ||
                        y > 40 - tiled._num)
                    {
                        _isSubmit = false;
                    }
                    if (_isSubmit) { Net.Client().moveDeco(sDeco.stDeco.id, x, y); }
                    sDeco.stDeco.x = (int)mapXY.x;
                    sDeco.stDeco.y = (int)mapXY.y;
                }
            }
            else if (this is STrap)
            {
                STrap sTrap = (STrap)this;
                if (sTrap != null)
                {
                    int x = (int)mapXY.x;
                    int y = (int)mapXY.y;
                    if (x < 0 ||
                        y < 0 ||
                        x > 40 - tiled._num ||
                        y > 40 - tiled._num)
                    {
                        _isSubmit = false;
                    }
                    if (_isSubmit) { Net.Client().moveTrap(sTrap.stTrap.id, x, y); }
                    sTrap.stTrap.x = (int)mapXY.x;
                    sTrap.stTrap.y = (int)mapXY.y;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

    }
    /// <summary>
    /// 点击执行预约
    /// </summary>
    public void executiveAppointment(bool isNewWork = false)
    {
        ArrayList sMapUnits = GLVar.reservationUnits;
        SortObj sort = new SortObj();
        sMapUnits.Sort(sort);
        SMapUnit sMapUnit = (SMapUnit)sMapUnits[0];
        if (sMapUnit != null)
        {
            if (sMapUnit is SBuilding)
            {
                SBuilding sb = (SBuilding)sMapUnit;
                Database.Building building = sb.isUp ? sb.stBuilding.nextLvlBuilding() : sb.stBuilding.building();
                sb.stBuilding.cooldown = Utl.getMillisecond(building.BuildTimeD, building.BuildTimeH, building.BuildTimeM);
                // With isNewWork, a sleeping worker is woken and walks from its own building's
                // door. Otherwise the worker stored on this unit walks from this unit's fence
                // point, and the stored reference is cleared.
                if (isNewWork)
                {
                    SWorker_Building s = SWorker_Building.getSleepWorKer(true);
                    if (s != null)
                    {
                        STown.getSFWorker(s.door.transform, sb, s.sfWorker);
                        s.sleep = false;
                        s._Idle = false;
                    }
                }
                else
                {
                    STown.getSFWorker(fc.fenceConstPoint, sb, sfWorker);
                    sfWorker = null;
                }
                sb.setSchedule();
                sb.stBuilding.isReservation = false;
            }
            if (sMapUnit is SObstacle)
            {
                SObstacle sObstacle = (SObstacle)sMapUnit;
                Database.Obstacle obstacle = sObstacle.stObstacle.obstacle();
                sObstacle.stObstacle.cooldown = obstacle.ClearTimeSeconds * 1000L;
                STown.getSFWorker(fc.fenceConstPoint, sObstacle, sfWorker);
                sfWorker = null;
                sObstacle.setSchedule();
                sObstacle.stObstacle.isReservation = false;
            }
            GLVar.reservationUnits.Remove(sMapUnit);
            GLVar.buildUnits.Add(sMapUnit);
        }
    }
    public void pause()
    {
        pauseOrRegain(false);
    }
    public void regain()
    {
        pauseOrRegain(true);
    }
    /// <summary>
    /// Enables (true) or disables (false) the main animation, every extra figure's animation and
    /// this component together.
    /// </summary>
    public void pauseOrRegain(bool isBool)
    {
        if (sRole != null)
        {
            sRole.movieclip.enabled = isBool;
        }
        foreach (SRole role in sRoles)
        {
            role.movieclip.enabled = isBool;
        }
        enabled = isBool;
    }
}
