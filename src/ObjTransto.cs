/*
 * Converts server-side CocService records into the client's St* model objects and lists, and
 * merges some of them into shared client state. The toUser overloads fan out into one converter
 * per section of a player's data, and each section is written onto the same StUser. Most list
 * converters skip null or filtered elements and return an empty list on missing input; a few
 * return null or pass the service's own list through. Several methods also update shared state:
 * running maximum ids in GLVar, and the chat and note storage in StorageStruct.my. The mail
 * converters also update the StUser they are given.
 */
using System;
using System.Collections;
using Toolkit;
public class ObjTransto
{
	/// <summary>
	/// Every member is static, so this constructor is never needed to use the converters.
	/// </summary>
	public ObjTransto()
	{
	}
    /// <summary>
    /// Shortest entry point. It forwards to the thirteen-argument overload with no offered clan
    /// troops, no offered heroes and no attack report. As a result r2.stAttackReport ends up null.
    /// </summary>
    public static StUser toUser(CocService.NUser nUser, CocService.NBuildings buildings, CocService.NResourceFactorys resourceFactorys, CocService.NTraps traps, CocService.NObstacles obstacles, CocService.NDecos decos, CocService.NHeros heros, CocService.NAlliance alliance, CocService.NAllianceCharacters allianceCharacters, StUser r2)
    {
        // The return value is ignored because every overload writes into r2 and returns that same
        // object.
        toUser(nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, alliance, allianceCharacters, null, null, null, r2);
        return r2;
    }
    /// <summary>
    /// Builds a full user together with an attack report. The report is converted first inside the
    /// main overload, and then the offered clan troops and heroes are layered onto it. Sections
    /// with no parameter here are passed as null, so they are reset rather than kept from r2.
    /// </summary>
    public static StUser toUser(CocService.NUser nUser, CocService.NBuildings buildings, CocService.NResourceFactorys resourceFactorys, CocService.NTraps traps, CocService.NObstacles obstacles, CocService.NDecos decos, CocService.NHeros heros, CocService.NAlliance alliance, CocService.NAllianceCharacters allianceCharacters, CocService.NAllianceCharacters offerClanCharacters, CocService.NHeros offerHeros, CocService.NAttackReport report, StUser r2)
    {
        // The report must exist before the two calls below. Both of them return null and change
        // nothing when r2.stAttackReport is null.
        toUser(nUser, buildings, resourceFactorys, null, traps, obstacles, decos, null, heros, null, null, alliance, allianceCharacters, null, null, null, null, null, report, null, null, r2);
        r2.stAttackReport = toStAttackReport(r2.stAttackReport, offerClanCharacters);

        // Runs after the clan step only because both steps work on the same report. Heroes are
        // matched against the report's existing hero attack entries, not against clanCharacters.
        r2.stAttackReport = toStAttackReport(r2.stAttackReport, offerHeros);
        return r2;
    }
    /// <summary>
    /// Overload for a village view that has troops and their levels but no factories, traps, spells
    /// or report. All of those are passed as null, so on r2 they become empty lists, or null for
    /// spell factories, the laboratory and the attack report.
    /// </summary>
    public static StUser toUser(CocService.NUser nUser, CocService.NBuildings nBuildings, CocService.NObstacles nObstacles, CocService.NDecos decos, CocService.NCharacters characters, CocService.NCharacterLvls characterLvls, CocService.NAlliance alliance, CocService.NAllianceCharacters allianceCharacters, CocService.NHeros heros, StUser r2)
    {
        toUser(nUser, nBuildings, null, null, null, nObstacles, decos, characters, heros, null, null, alliance, allianceCharacters, characterLvls, null, null, null, null, null, null, null, r2);
        return r2;
    }
    /// <summary>
    /// Central converter. It copies scalar user fields and then overwrites every section field of
    /// r2 from its matching input. A null input does not preserve old data: most sections become an
    /// empty list, alliance becomes an empty StAlliance, and spellfactorys, laboratoryfactory and
    /// stAttackReport become null. The attackMails parameter is accepted but nothing here reads it;
    /// mails go through toStAttackMails instead.
    /// </summary>
    public static StUser toUser(CocService.NUser nUser, CocService.NBuildings buildings, CocService.NResourceFactorys resourceFactorys, CocService.NCharacterFactorys characterFactorys, CocService.NTraps traps, CocService.NObstacles obstacles, CocService.NDecos decos, CocService.NCharacters characters, CocService.NHeros heros, CocService.NSpells spells, CocService.NAttackMails attackMails, CocService.NAlliance alliance, CocService.NAllianceCharacters allianceCharacters, CocService.NCharacterLvls characterLvls, CocService.NSpellLvls spllLvls, CocService.NSpellfactorys spellfactorys, CocService.NLaboratoryfactory laboratoryfactory, CocService.NShields shields, CocService.NAttackReport nReport, CocService.NNpcs npcs, CocService.NTasks tasks, StUser r2)
    {
        // Scalar fields are copied first. A null nUser leaves them as they already were, unlike
        // the section fields below.
        toStUser(nUser, r2);
        r2.buildings = toStBuildings(buildings);
        r2.resourceFactorys = toStResourceFactorys(resourceFactorys);
        r2.traps = toStTraps(traps);
        r2.characterFactorys = toStCharacterFactorys(characterFactorys);
        r2.obstacles = toStObstacles(obstacles);
        r2.decos = toStDecos(decos);
        r2.characters = toStCharacters(characters);
        r2.heros = toStHeroes(heros);
        r2.spells = toStSpells(spells);
        r2.alliance = toStAlliance(alliance);
        // toStAllianceCharacters always starts a new list, so passing the current
        // r2.allianceCharacters does not merge old entries with new ones.
        r2.allianceCharacters = toStAllianceCharacters(r2.allianceCharacters, allianceCharacters);
        r2.characterLvls = toStCharacterLvls(characterLvls);
        r2.spellLvls = toStSpellLvls(spllLvls);
        r2.spellfactorys = toStSpellFactorys(spellfactorys);
        r2.laboratoryfactory = toStLaboratoryfactory(laboratoryfactory);
        // Uses the single-argument overload, which builds a new StAttackReport or returns null.
        // Any clan troops or heroes from an earlier call are therefore dropped here.
        r2.stAttackReport = toStAttackReport(nReport);
        r2.shields = toStShields(shields);
        r2.npcs = toNPCs(npcs);
        r2.tasks = toTasks(tasks);
        return r2;
    }
    /// <summary>
    /// Copies only the level, resource, currency, chat-ban and free-use counters. It can refresh
    /// these values without touching identity or settings fields. A null nUser returns r2
    /// untouched.
    /// </summary>
    public static StUser toStUserAttr(CocService.NUser nUser, StUser r2)
    {
        if (nUser == null)
        {
            return r2;
        }
        r2.lvl = nUser.lvl;
        r2.exp = nUser.exp;
        r2.gold = nUser.gold;
        r2.elixir = nUser.elixir;
        r2.darkElixir = nUser.darkElixir;
        r2.diamond = nUser.diamond;
        r2.points = nUser.points;
        r2.shield = nUser.shield;
        r2.medal = nUser.medal;
        r2.pretreatmentCount = nUser.canReseveCount;
        r2.gagEndDateClan = nUser.gagEndDateAlliance;
        r2.gagEndDatePri = nUser.gagEndDatePrivate;
        r2.gagEndDatePub = nUser.gagEndDateGlobal;
        r2.freeSkillCount = nUser.freeSkillCount;//免费的技能试炼次数
        r2.freeHeroEndTime = nUser.freeHeroEndTime;
        return r2;
    }
    /// <summary>
    /// Copies the full scalar profile: toStUserAttr's fields first, then identity, settings,
    /// timestamps and counters. Several names differ between the two sides, for example guide
    /// becomes newbie and canReseveCount becomes pretreatmentCount.
    /// </summary>
    public static StUser toStUser(CocService.NUser nUser, StUser r2)
    {
        if (nUser == null)
        {
            return r2;             	
        }
        // toStUserAttr returns the same r2 it receives, so reassigning here does not swap in a
        // different object.
        r2 = toStUserAttr(nUser, r2);
        r2.id = nUser.id;
        r2.uuid = nUser.uuid;
        r2.name = nUser.name;
        r2.language = nUser.language;
        r2.music = nUser.music;
        r2.soundEffect = nUser.soundEffect;
        r2.newbie = nUser.guide;
        r2.maxBuildId = nUser.maxBuildId;
        r2.sysTime = nUser.systemTime;
        r2.lastAttackReportId = nUser.lastAttackReportId;
        r2.lastBuildSpellDate = nUser.lastBuildSpellDate;
        r2.lastNpc = nUser.lastNpcId;
        r2.lastLoadingTime = nUser.previousLoginDate;
        r2.speedBegin = nUser.spellQuickenBeginDate;
        r2.speedEnd = nUser.spellQuickenEndDate;
        r2.randomName = nUser.randomName;
        r2.obsTime = nUser.lastBuildObstaclesDate;
        r2.lastClanRequetTroopTime = nUser.lastNeedHelpDate;
        r2.topClanCountdown = nUser.topAllianceTime;
        r2.invitationCode = nUser.invitationCode;
        r2.liveDiamond = nUser.lastLoginDiamond;
        r2.isTipLostBing = nUser.is_Tip_buckle_Bing;
        return r2;
    }
    /// <summary>
    /// Converts every building and skips null entries. A null wrapper, null list or empty list all
    /// give a new empty list, never null.
    /// </summary>
    public static ArrayList toStBuildings(CocService.NBuildings buildings)
    {
        ArrayList list = new ArrayList();
        if (buildings == null || buildings.buildings == null || buildings.buildings.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NBuilding item in buildings.buildings)
        {
            StBuilding objstr = toStBuilding(item);
            if (objstr == null)
            {
                continue;
            }
            list.Add(objstr);
        }
        return list;
    }
    /// <summary>
    /// Copies position, level and timers. cooldown comes from upgradeTm, and isNew always starts
    /// false.
    /// </summary>
    public static StBuilding toStBuilding(CocService.NBuilding b)
    {
        if (b == null)
        {
            return null;
        }
        StBuilding obj = new StBuilding();
        obj.id = b.id;
        obj.buildingId = b.bid;
        obj.userId = b.uid;
        obj.lvl = b.lvl;
        obj.x = b.x;
        obj.y = b.y;
        obj.cooldown = b.upgradeTm;
        obj.isNew = false;
        obj.broken = b.broken;
        obj.isReservation = b.isReseve;
        obj.reservateCreateTime = b.beginReseveDate;
        // isNew is set only for a level-1 building that is reserved or still counting down. For
        // example, lvl 1 with cooldown 30 gives true, lvl 2 with cooldown 30 gives false, and lvl
        // 1 with cooldown 0 and no reservation gives false.
        if (obj.isReservation || obj.cooldown > 0)
        {
            if (obj.lvl == 1)
            {
                obj.isNew = true;
            }
        }

        return obj;
    }
    public static ArrayList toStResourceFactorys(CocService.NResourceFactorys factorys)
    {
        ArrayList list = new ArrayList();
        if (factorys == null || factorys.resourceFactorys == null || factorys.resourceFactorys.Count <= 0)
        {
            return list;
        }
        // Uses an indexed loop with an explicit cast, because resourceFactorys is an untyped
        // collection. An element of another type would fail at the cast.
        for (int i = 0; i < factorys.resourceFactorys.Count; i++)
        {
            CocService.NResourceFactory rf = (CocService.NResourceFactory)factorys.resourceFactorys[i];
            StResourceFactory objstr = toStResourceFactory(rf);
            if (objstr == null)
            {
                continue;
            }
            list.Add(objstr);
        }
        return list;
    }

    /// <summary>
    /// Copies only the harvest, upgrade and speed-up timestamps keyed by clientId. The quicken
    /// dates are mapped to speedBegin and speedEnd.
    /// </summary>
    public static StResourceFactory toStResourceFactory(CocService.NResourceFactory v)
    {
        if (v == null)
        {
            return null;
        }
        StResourceFactory obj = new StResourceFactory()
        {
            clientId = v.clientId,
            lastHarvestDate = v.lastHarvestDate,
            lastUpgradeDate = v.lastUpgradeDate,
            upgradeCompleteDate = v.upgradeCompleteDate,
            speedBegin = v.quickenBeginDate,
            speedEnd = v.quickenEndDate
        };
        return obj;
    }
    public static ArrayList toStCharacterFactorys(CocService.NCharacterFactorys factorys)
    {
        ArrayList list = new ArrayList();
        if (factorys == null || factorys.characterFactorys == null || factorys.characterFactorys.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NCharacterFactory item in factorys.characterFactorys)
        {
            StCharacterFactory objstr = toStCharacterFactory(item);
            if (objstr == null)
            {
                continue;
            }
            list.Add(objstr);
        }
        return list;
    }
    /// <summary>
    /// Copies the factory's timers and its queue. When the queue is null or empty, items is not
    /// assigned here.
    /// </summary>
    public static StCharacterFactory toStCharacterFactory(CocService.NCharacterFactory v)
    {
        if (v == null)
        {
            return null;
        }
        StCharacterFactory obj = new StCharacterFactory();
        obj.cooldown = v.cooldown;
        obj.userBuildingId = v.userBuildingId;
        obj.speedBegin = v.quickenBeginDate;
        obj.speedEnd = v.quickenEndDate;
        if (v.items != null && v.items.Count > 0)
        {
            ArrayList list = new ArrayList();
            foreach (CocService.NCharacterFactoryItem item in v.items)
            {
                StCharacterFactoryItem objitem = toStCharacterFactoryItem(item);
                // Queue entries with a num of zero or less are dropped, so only slots that
                // actually hold units reach the client.
                if (objitem == null || objitem.num <= 0)
                {
                    continue;
                }
                list.Add(objitem);
            }
            obj.items = list;
        }

        return obj;
    }
    public static StCharacterFactoryItem toStCharacterFactoryItem(CocService.NCharacterFactoryItem item)
    {
        if (item == null)
        {
            return null;
        }
        StCharacterFactoryItem objitem = new StCharacterFactoryItem()
        {
            characterGid = item.characterId,
            id = item.id,
            num = item.num
        };
        return objitem;
    }
    /// <summary>
    /// Unlike the other list converters, this one returns null rather than an empty list when there
    /// is nothing to convert. Callers must handle null in r2.spellfactorys.
    /// </summary>
    public static ArrayList toStSpellFactorys(CocService.NSpellfactorys factorys)
    {
        if (factorys == null || factorys.spellfactorys == null || factorys.spellfactorys.Count == 0)
        {
            return null;
        }
        ArrayList list = new ArrayList();
        foreach (CocService.NSpellfactory item in factorys.spellfactorys)
        {
            StSpellFactory objstr = toStSpellFactory(item);
            if (objstr == null)
            {
                continue;
            }
           list.Add(objstr);
        }
        return list;
    }
    public static StSpellFactory toStSpellFactory(CocService.NSpellfactory factory)
    {
        // Entries with num below 1 are treated as empty slots and turned into null, which the list
        // converter then skips.
        if (factory == null || factory.num < 1)
        {
            return null;
        }
        StSpellFactory objstr = new StSpellFactory()
        {
            spellId = factory.spellId,
            num = factory.num
        };
        return objstr;
    }
    /// <summary>
    /// Copies the single laboratory upgrade in progress as object id, object type and completion
    /// date. Null input gives null.
    /// </summary>
    public static StLaboratoryfactory toStLaboratoryfactory(CocService.NLaboratoryfactory factory)
    {
        if (factory == null)
        {
            return null;
        }
        StLaboratoryfactory objstr = new StLaboratoryfactory()
        {
            objectId = factory.objectId,
            objectType = factory.objectType,
            upgradeDate = factory.upgradeDate
        };
        return objstr;
    }
    public static ArrayList toStTraps(CocService.NTraps traps)
    {
        ArrayList list = new ArrayList();
        if (traps == null || traps.traps == null || traps.traps.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NTrap item in traps.traps)
        {
            StTrap objstr = toStTrap(item);
            if (objstr == null)
            {
                continue;
            }
            list.Add(objstr);
        }
        return list;
    }
    /// <summary>
    /// Copies identity and position. isNew is always false for traps loaded from the server.
    /// </summary>
    public static StTrap toStTrap(CocService.NTrap v)
    {
        if (v == null)
        {
            return null;
        }
        StTrap obj = new StTrap();
        obj.id = v.id;
        obj.objid = v.trapId;
        obj.userId = v.uid;
        obj.x = v.x;
        obj.y = v.y;
        obj.isNew = false;
        return obj;
    }
    public static ArrayList toStObstacles(CocService.NObstacles obstacles)
    {
        ArrayList list = new ArrayList();
        if (obstacles == null || obstacles.obstacles == null || obstacles.obstacles.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NObstacle item in obstacles.obstacles)
        {
            StObstacle objstr = toStObstacle(item);
            if (objstr == null)
            {
                continue;
            }
            list.Add(objstr);
        }
        return list;
    }
    /// <summary>
    /// Obstacles keep their cooldown, unlike traps and decorations, which carry no timer.
    /// </summary>
    public static StObstacle toStObstacle(CocService.NObstacle v)
    {
        if (v == null)
        {
            return null;
        }
        StObstacle obj = new StObstacle()
        {
            id = v.id,
            objid = v.obstacleId,
            userId = v.uid,
            x = v.x,
            y = v.y,
            cooldown = v.cooldown
        };
        return obj;
    }
    public static ArrayList toStDecos(CocService.NDecos decos)
    {
        ArrayList list = new ArrayList();
        if (decos == null || decos.decos == null || decos.decos.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NDeco item in decos.decos)
        {
            StDeco objstr = toStDeco(item);
            if (objstr == null)
            {
                continue;
            }
            list.Add(objstr);
        }
        return list;
    }
    /// <summary>
    /// Same shape as toStTrap. The decoration id is stored in objid, and isNew is false.
    /// </summary>
    public static StDeco toStDeco(CocService.NDeco v)
    {
        if (v == null)
        {
            return null;
        }
        StDeco obj = new StDeco();
        obj.id = v.id;
        obj.objid = v.decoId;
        obj.userId = v.uid;
        obj.x = v.x;
        obj.y = v.y;
        obj.isNew = false;
        return obj;
    }
    public static ArrayList toStCharacters(CocService.NCharacters characters)
    {
        ArrayList list = new ArrayList();
        if (characters == null || characters.characters == null || characters.characters.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NCharacter item in characters.characters)
        {
            StCharacter objstr = toStCharacter(item);
            if (objstr == null)
            {
                continue;
            }
            list.Add(objstr);
        }
        return list;
    }
    /// <summary>
    /// Troop stacks with num below 1 return null, so empty stacks never enter r2.characters.
    /// </summary>
    public static StCharacter toStCharacter(CocService.NCharacter v)
    {
        if (v == null || v.num < 1)
        {
            return null;
        }
        StCharacter obj = new StCharacter();
        obj.characterId = v.id;
        obj.userId = v.uid;
        obj.num = v.num;
        obj.lvl = v.lvl;
        return obj;
    }

    /// <summary>
    /// Variant for troops held in the clan castle. These records carry no owner, so userId is set
    /// to 0. The num below 1 filter matches the other overload.
    /// </summary>
    public static StCharacter toStCharacter(CocService.NAllianceCharacter v)
    {
        if (v == null || v.num < 1)
        {
            return null;
        }
        StCharacter obj = new StCharacter();
        obj.characterId = v.characterId;
        obj.userId = 0;
        obj.num = v.num;
        obj.lvl = v.lvl;
        return obj;
    }

    public static ArrayList toStHeroes(CocService.NHeros heros)
    {
        ArrayList list = new ArrayList();
        if (heros == null || heros.heros == null || heros.heros.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NHero item in heros.heros)
        {
            StHero objstr = toStHero(item);
            if (objstr == null)
            {
                continue;
            }
           list.Add(objstr);
        }
        return list;
    }
    /// <summary>
    /// Copies a hero's stats and position, with x and y cast to float. It then sorts its skills
    /// into the two skill slots.
    /// </summary>
    public static StHero toStHero(CocService.NHero v)
    {
        if (v == null)
        {
            return null;
        }
        StHero obj = new StHero();
        obj.id = v.id;
        obj.gid = v.heroId;
        obj.lvl = v.lvl;
        obj.life = v.life;
        obj.isDefense = v.isDefend;
        obj.exp = v.exp;
        obj.x = (float)v.x;
        obj.y = (float)v.y;
        obj.supHHTime = v.supHHTime;
        obj.freeCount = v.freeCount;
        obj.isBuy = v.isBuy;
        // When supHHTime is positive, begTime records the current DateEx.newDateLong(false) value
        // divided by 60000, using integer division. For example, 180000 gives 3. When supHHTime is
        // zero, begTime is left unset.
        if (v.supHHTime > 0)
            obj.begTime = DateEx.newDateLong(false) / 60000;
        foreach (CocService.NHeroSkill item in  v.skills)
        {
           StHeroSkill objitem = toStHeroSkill(item);
           if (objitem == null)
           {
              continue;
           }
           // Only skills whose heroSkill is non-null are kept. A skill with isBorn set goes to
           // skill1 and any other goes to skill2. If several skills map to the same slot, the last
           // one in the list wins.
           if (objitem.heroSkill != null)
           {
               if (objitem.isBorn)
               {
                   obj.skill1 = objitem;
               }
               else
               {
                   obj.skill2 = objitem;
               }
           }
        }
        return obj;
    }
    /// <summary>
    /// Returns null for null input and otherwise copies the skill fields. remainTimes comes from
    /// lastAttackDate and isBorn from isFirst.
    /// </summary>
    public static StHeroSkill toStHeroSkill(CocService.NHeroSkill item)
    {
        StHeroSkill objitem = null;
        if (item != null)
        {
            objitem = new StHeroSkill();
            objitem.id = item.id;
            objitem.gid = item.skillId;
            objitem.remainTimes = item.lastAttackDate;
            objitem.lvl = item.lvl;
            objitem.curExp = item.exp;
            objitem.useCount = item.useCount;
            objitem.isBorn = item.isFirst;
            // begTime is stamped with the same minute-scale value as in toStHero, and only when
            // remainTimes is positive.
            if (objitem.remainTimes > 0)
                objitem.begTime = DateEx.newDateLong(false) / 60000;
        }
        return objitem;
    }

    public static ArrayList toStSpells(CocService.NSpells spells)
    {
        ArrayList list = new ArrayList();
        if (spells == null || spells.spells == null || spells.spells.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NSpell item in spells.spells)
        {
            StSpell objstr = toStSpell(item);
            if (objstr == null)
            {
                continue;
            }
            list.Add(objstr);
        }
        return list;
    }
    public static StSpell toStSpell(CocService.NSpell v)
    {
        if (v == null || v.num < 1)
        {
            return null;
        }
        StSpell obj = new StSpell();
        obj.spellGid = v.id;
        obj.userId = v.uid;
        obj.num = v.num;
        obj.lvl = v.lvl;
        return obj;
    }
    /// <summary>
    /// toStAlliance never returns null. A null item comes back as a blank StAlliance with id not
    /// above 0, so the id check below drops null and id-less entries together.
    /// </summary>
    public static System.Collections.ArrayList toStAlliances(CocService.NAlliances ns)
    {
        ArrayList list = new ArrayList();
        if (ns != null && ns.alliances != null && ns.alliances.Count > 0)
        {
            foreach (CocService.NAlliance item in ns.alliances)
            {
                StAlliance objstr = toStAlliance(item);
                if (objstr.id <= 0)
                {
                    continue;
                }
                list.Add(objstr);
            }
        }
        return list;
    }
    /// <summary>
    /// Null input gives an empty StAlliance instead of null, so r2.alliance is always an object
    /// after toUser.
    /// </summary>
    public static StAlliance toStAlliance(CocService.NAlliance v)
    {
        if (v == null)
        {
            return new StAlliance();
        }
        StAlliance obj = new StAlliance();
        obj.id = v.id;
        obj.name = v.name;
        obj.icon = v.icon;
        obj.desc = v.summary;
        obj.createUserId = v.createUserId;
        obj.allPoints = v.point;
        obj.curMemberNum = v.memberCount;
        obj.godGid = v.god;
        obj.godLvl = v.godLvl;
        obj.refreshTopJoinTime = v.subRecommendTime;
        // endTopJoinTime is the sum of subRecommendTime and the current DateEx.newDateLong(false)
        // value. For example, 5000 with a current value of 1000000 gives 1005000.
        obj.endTopJoinTime = obj.refreshTopJoinTime + DateEx.newDateLong(false);
        obj.refreshGodTime = v.subRefreshGodTime;
        obj.allDevote = 0;
        obj.allianceMembers = new ArrayList();
        // allDevote starts at 0 and adds each member's devote. For example, members with 10, 25
        // and 5 give 40.
        if (v.allianceMembers != null && v.allianceMembers.Count > 0)
        {
            foreach (CocService.NAllianceMember item in v.allianceMembers)
            {
                StAllianceMember objitem = toStAllianceMember(item);
                obj.allDevote += objitem.devote;
                obj.allianceMembers.Add(objitem);
            }
        }
        return obj;
    }
    /// <summary>
    /// Maps one member field for field. gxd becomes devote and subUseTime becomes dayFreeTime.
    /// </summary>
    public static StAllianceMember toStAllianceMember(CocService.NAllianceMember m)
    {
        StAllianceMember obj = new StAllianceMember()
        {
            userId = m.userId,
            createDate = m.createDate,
            donate = m.donate,
            point = m.point,
            receive = m.receive,
            userLvl = m.userLvl,
            userName = m.userName,
            yesterdayPoint = m.yesterdayPoint,
            post = m.post,
            top = m.top,
            previousTop = m.previousTop,
            devote = m.gxd,
            dayFreeTime = m.subUseTime
        };
        return obj;
    }
    /// <summary>
    /// The incoming list is replaced at once, so the result holds only the troops from v. Stacks
    /// with num below 1 are dropped.
    /// </summary>
    public static ArrayList toStAllianceCharacters(ArrayList result, CocService.NAllianceCharacters v)
    {
        result = new ArrayList();
        if (v != null && v.characters != null && v.characters.Count > 0)
        {
            foreach (CocService.NAllianceCharacter item in v.characters)
            {
                StCharacter character = toStCharacter(item);
                if (character == null)
                {
                    continue;
                }
                result.Add(character);
            }
        }
        return result;
    }
    /// <summary>
    /// Rebuilds the join-request list from scratch. While doing so it raises the shared
    /// GLVar.maxJoinClanRequestId to the highest id seen; it is never lowered here.
    /// </summary>
    public static System.Collections.ArrayList toStJoinClanRequests(System.Collections.ArrayList r2, CocService.NJoinAllianceRequests njcr)
    {
        r2 = new ArrayList();
        if (njcr != null && njcr.requests != null)
        {
            foreach (CocService.NJoinAllianceRequest item in njcr.requests)
            {
                StJoinClanRequst joinClanRequest = toJoinClanRequst(item);
                if (joinClanRequest == null)
                {
                    continue;
                }
                // Updating the shared maximum inside the loop means later requests in the same
                // batch are compared against ids already raised by earlier ones.
                if (joinClanRequest.id > GLVar.maxJoinClanRequestId)
                {
                    GLVar.maxJoinClanRequestId = joinClanRequest.id;
                }
                r2.Add(joinClanRequest);
            }
        }
        return r2;
    }
    public static StJoinClanRequst toJoinClanRequst(CocService.NJoinAllianceRequest nj)
    {
        StJoinClanRequst objstr = null;
        if (nj != null)
        {
            objstr = new StJoinClanRequst();
            objstr.id = nj.id;
            objstr.userId = nj.userId;
            objstr.userLvl = nj.lvl;
            objstr.userName = nj.userName;
            objstr.createDate = nj.createDate;
        }
        return objstr;
    }
    /// <summary>
    /// Unlike the join-request converter, this one appends to an existing list and creates one only
    /// when r2 is null. Events already present are not checked for, so converting the same batch
    /// twice duplicates them.
    /// </summary>
    public static ArrayList toStClanEvents(ArrayList r2, CocService.NAllianceEvents nevs)
    {
        if (r2 == null)
        {
            r2 = new ArrayList();
        }
        if (nevs != null && nevs.events != null)
        {
            foreach (CocService.NAllianceEvent item in nevs.events)
            {
                StClanEvent objitem = toStClanEvent(item);
                if (objitem == null)
                {
                    continue;
                }
                // GLVar.maxClanEventId holds the largest event id seen across all calls.
                if (objitem.id > GLVar.maxClanEventId)
                {
                    GLVar.maxClanEventId = objitem.id;
                }
                r2.Add(objitem);
            }
        }
        return r2;
    }
    public static StClanEvent toStClanEvent(CocService.NAllianceEvent ne)
    {
        StClanEvent objstr = null;
        if (ne != null)
        {
            objstr = new StClanEvent();
            objstr.createDate = ne.createDate;
            objstr.eventType = ne.eventType;
            objstr.fromName = ne.fromName;
            objstr.toName = ne.toName;
            objstr.id = ne.id;
        }
        return objstr;
    }
    /// <summary>
    /// Appends troop-request entries to r2, creating it if null. Entries already present by id are
    /// skipped, as are requests that are already full. The shared maximum id is raised only for
    /// entries that are actually added.
    /// </summary>
    public static ArrayList toStClanRequestTroops(ArrayList r2, CocService.NeedHelpRequests nevs)
    {
        if (r2 == null)
        {
            r2 = new ArrayList();
        }
        if (nevs != null && nevs.requests != null)
        {
            foreach (CocService.NeedHelpRequest item in nevs.requests)
            {
                StClanRequestTroop objitem = toStClanRequestTroop(item);
                if (objitem == null)
                {
                    continue;
                }
                bool ishave = isContainStClanRequestTroop(r2, objitem);
                if (ishave)
                {
                    continue;
                }
                if (objitem.id > GLVar.maxClanRequestTroopId)
                {
                    GLVar.maxClanRequestTroopId = objitem.id;
                }
                r2.Add(objitem);
            }
        }
        return r2;
    }
    /// <summary>
    /// usedSpace comes from existingCharacter and maxSpace from needCharacter.
    /// </summary>
    public static StClanRequestTroop toStClanRequestTroop(CocService.NeedHelpRequest ne)
    {
        StClanRequestTroop objstr = null;
        if (ne != null)
        {
            objstr = new StClanRequestTroop();
            objstr.createDate = ne.createDate;
            objstr.usedSpace = ne.existingCharacter;
            objstr.id = ne.id;
            objstr.maxSpace = ne.needCharacter;
            objstr.lvl = ne.lvl;
            objstr.userId = ne.userId;
            objstr.userName = ne.userName;
        }
        return objstr;
    }
    /// <summary>
    /// Returns true when a request should not be added. That covers a full request, where usedSpace
    /// is at least maxSpace, as well as an id already in the list. For example, 20 of 20 returns
    /// true without scanning the list. A null list or null entry returns false.
    /// </summary>
    public static bool isContainStClanRequestTroop(ArrayList list, StClanRequestTroop stcrt)
    {
        bool t = false;
        if (list != null && stcrt != null)
        {
            if (stcrt.usedSpace >= stcrt.maxSpace)
            {
                t = true;
            }
            else
            {
                foreach (StClanRequestTroop item in list)
                {
                    if (item.id == stcrt.id)
                    {
                        t = true;
                        break;
                    }
                }
            }
        }
        return t;
    }
    /// <summary>
    /// Copies each troop id and level pair in order.
    /// </summary>
    public static ArrayList toStCharacterLvls(CocService.NCharacterLvls v)
    {
        ArrayList list = new ArrayList();
        if (v == null || v.characterLvls == null || v.characterLvls.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NCharacterLvl item in v.characterLvls)
        {
            StCharacterLvl objstr = new StCharacterLvl();
            objstr.characterId = item.characterId;
            objstr.lvl = item.lvl;
            list.Add(objstr);
        }
        return list;
    }
    /// <summary>
    /// Copies each spell id and level pair, the same way toStCharacterLvls does for troops.
    /// </summary>
    public static ArrayList toStSpellLvls(CocService.NSpellLvls v)
    {
        ArrayList list = new ArrayList();
        if (v == null || v.spellLvls == null || v.spellLvls.Count <= 0)
        {
            return list;
        }
        foreach (CocService.NSpellLvl item in v.spellLvls)
        {
            StSpellLvl objstr = new StSpellLvl();
            objstr.spellId = item.spellId;
            objstr.lvl = item.lvl;
            list.Add(objstr);
        }
        return list;
    }
    /// <summary>
    /// Builds a new report with its id, total duration and attack steps. attackPoints is always a
    /// non-null list even when the report has no steps.
    /// </summary>
    public static StAttackReport toStAttackReport(CocService.NAttackReport report)
    {
        if (report == null)
        {
            return null;
        }
        StAttackReport obj = new StAttackReport();
        obj.id = report.id;
        obj.attackSumTime = report.sumMs;
        obj.attackPoints = new ArrayList();

        if (report.attackPoints != null && report.attackPoints.Count > 0)
        {
            foreach (CocService.NAttackPoint item in report.attackPoints)
            {
                StAttackArmy objitem = toStAttackArmy(item);
                if (objitem == null)
                {
                    continue;
                }

                obj.attackPoints.Add(objitem);
            }
        }
        return obj;
    }

    /// <summary>
    /// Each attack point becomes one deployment with num fixed at 1, its delay in milliseconds and
    /// its float position.
    /// </summary>
    public static StAttackArmy toStAttackArmy(CocService.NAttackPoint nap)
    {
        if (nap == null)
        {
            return null;
        }
        StAttackArmy objstr = new StAttackArmy();
        objstr.gid = nap.objId;
        objstr.lazyTimeMs = nap.lazyTimeMs;
        objstr.num = 1;
        objstr.lvl = nap.lvl;
        objstr.x = (float)nap.x;
        objstr.y = (float)nap.y;
        // The objType value picks the data type and any static lookup. Troops and spells get their
        // level data from DCharacters or DSpells. Heroes get no lookup here, because
        // toStAttackReport with offered heroes attaches the StHero later. Any other objType leaves
        // dataType and the lookups unset.
        switch (nap.objType)
        {
            case 1://兵
                objstr.dataType = UIDataUtil.DataType.Army;
                objstr.dc = data.DCharacters.getByGidAndLvl(nap.objId, nap.lvl);
                break;
            case 2://法术
                objstr.dataType = UIDataUtil.DataType.Magic;
                objstr.ds = data.DSpells.getByGidAndLvl(nap.objId, nap.lvl);
                break;
            case 4://大神
                objstr.dataType = UIDataUtil.DataType.Hero;
                break;
        }
        return objstr;
    }
    /// <summary>
    /// Adds the defending clan-castle troops to an existing report as Army entries with zero delay.
    /// clanCharacters is reset only when the input has troops; otherwise any earlier list stays as
    /// it was.
    /// </summary>
    public static StAttackReport toStAttackReport(StAttackReport r2, CocService.NAllianceCharacters clanChas)
    {
        if (r2 == null)
        {
            return null;
        }
        if (clanChas != null && clanChas.characters != null && clanChas.characters.Count > 0)
        {
            r2.clanCharacters = new ArrayList();
            foreach (CocService.NAllianceCharacter nch in clanChas.characters)
            {
                if (nch.num > 0)
                {
                    StAttackArmy stacha = new StAttackArmy();
                    stacha.dataType = UIDataUtil.DataType.Army;
                    stacha.gid = nch.characterId;
                    stacha.lvl = nch.lvl;
                    stacha.num = nch.num;
                    stacha.dc = data.DCharacters.getByGidAndLvl(nch.characterId, nch.lvl);
                    stacha.lazyTimeMs = 0;
                    r2.clanCharacters.Add(stacha);
                }
            }
        }
        return r2;
    }

    /// <summary>
    /// Attaches each offered hero's StHero to the report's hero entry with the same heroId, found
    /// with getStArmyBy. A hero with no matching entry is ignored, and no new entries are added.
    /// </summary>
    public static StAttackReport toStAttackReport(StAttackReport r2, CocService.NHeros offerHeros)
    {
        if (r2 == null)
        {
            return null;
        }
        if (offerHeros != null && offerHeros.heros != null && offerHeros.heros.Count > 0)
        {
            foreach (CocService.NHero nch in offerHeros.heros)
            {
                StHero h = toStHero(nch);
                if (h == null)
                {
                    continue;
                }
                StAttackArmy stacha = r2.getStArmyBy(UIDataUtil.DataType.Hero, nch.heroId);
                if (stacha != null)
                {
                    stacha.sthero = h;
                }
            }
        }
        return r2;
    }

    /// <summary>
    /// Hands back the service's own shields list object instead of building a converted copy.
    /// Changes to the result therefore change the source too. Null input gives a new empty list.
    /// </summary>
    public static ArrayList toStShields(CocService.NShields nShields)
    {
        if (nShields != null && nShields.shields != null)
        {
            return nShields.shields;
        }
        return new ArrayList();
    }
    /// <summary>
    /// Returns the topUsers list from the alliance ranking wrapper as it is, or an empty list.
    /// </summary>
    public static ArrayList toClanTops(CocService.NTopAlliances nTClan)
    {
        if (nTClan != null && nTClan.topUsers != null)
        {
            return nTClan.topUsers;
        }
        return new ArrayList();
    }
    public static ArrayList toPlayerTops(CocService.NTopUsers nTUsers)
    {
        if (nTUsers != null && nTUsers.topUsers != null)
        {
            return nTUsers.topUsers;
        }
        return new ArrayList();
    }
    public static ArrayList toPMoneyTops(CocService.NTopOrderUsers nTopOUsers)
    {
        if (nTopOUsers != null && nTopOUsers.topOrderUsers != null)
        {
            return nTopOUsers.topOrderUsers;
        }
        return new ArrayList();
    }

    /// <summary>
    /// Returns the raw NChat list without filtering or touching stored chat state, unlike
    /// toNewChats.
    /// </summary>
    public static ArrayList toChats(CocService.NChats chats)
    {
        if (chats != null && chats.chats != null)
        {
            return chats.chats;
        }
        return new ArrayList();
    }
    /// <summary>
    /// Merges a batch of chats into StorageStruct.my and queues a note for each new chat that
    /// should be announced. It returns the whole stored chat list, not just this batch.
    /// </summary>
    public static ArrayList toNewChats(CocService.NChats chats)
    {
        if (chats != null && chats.chats != null)
        {
            // This snapshot is taken before the loop, so every clan chat in the batch is compared
            // against the maximum as it was before the batch.
            int lastMaxClanChatId = GLVar.maxClanChatId;
            for (int i = 0; i < chats.chats.Count; i++)
            {
                CocService.NChat chat1 = (CocService.NChat)chats.chats[i];
                bool isFlashNote = false;
                bool isContent = StorageStruct.my.isContentChat(chat1);
                switch (chat1.topic)
                {
                    case 3://联盟聊天信息
                        if (chat1.id > GLVar.maxClanChatId)
                        {
                            GLVar.maxClanChatId = chat1.id;
                        }
                        // A clan chat is announced only when an earlier maximum existed, meaning
                        // it was not 0, and the running maximum has grown past it. With a snapshot
                        // of 10 and ids 12 then 11, both are announced. On the first load the
                        // snapshot is 0, so none are.
                        isFlashNote = lastMaxClanChatId != 0 && lastMaxClanChatId < GLVar.maxClanChatId;
                        break;
                    default:
                        // Chats on any other topic are always marked for a note, provided they are
                        // new.
                        isFlashNote = true;
                        break;
                }
                // Chats already held by StorageStruct.my are neither stored again nor announced.
                if (!isContent)
                {
                    if (isFlashNote)
                    {
                        string info = string.Empty;
                        // The note puts the sender's name inside a bracketed color tag, followed
                        // by the message text.
                        info = "[FFFD00]" + chat1.fromUserName + ":[-] "
                            + chat1.content;
                        StorageStruct.my.noteInfos.Enqueue(info);
                    }
                    StorageStruct.my.addNewChat(chat1);
                }
            }
        }

        return StorageStruct.my.chats;
    }
    /// <summary>
    /// Passes the service's NPC list object through unchanged, or returns a new empty list.
    /// </summary>
    public static ArrayList toNPCs(CocService.NNpcs npcs)
    {
        if (npcs != null && npcs.npcs != null)
        {
            return npcs.npcs;
        }
        return new ArrayList();
    }
    /// <summary>
    /// Converts each task and skips null ones. The result is a fresh list, empty for any missing
    /// input.
    /// </summary>
    public static ArrayList toTasks(CocService.NTasks nTasks)
    {
        ArrayList list = new ArrayList();
        if (nTasks != null && nTasks.tasks != null && nTasks.tasks.Count > 0)
        {
            foreach (CocService.NTask ntask in nTasks.tasks)
            {
                StUserTask objitem = toStUserTask(ntask);
                if (objitem == null)
                {
                    continue;
                }
                list.Add(objitem);
            }
        }
        return list;
    }
    /// <summary>
    /// schedule becomes rate, achievementId becomes taskId and complate becomes isFinish.
    /// </summary>
    public static StUserTask toStUserTask(CocService.NTask nt)
    {
        StUserTask objstr = null;
        if (nt != null)
        {
            objstr = new StUserTask();
            objstr.rate = nt.schedule;
            objstr.taskId = nt.achievementId;
            objstr.isFinish = nt.complate;
        }
        return objstr;
    }
    /// <summary>
    /// Keeps two views of attack mails on tUser. attackMails is cumulative across calls and is
    /// filled through addAttackMail. pageAttackMails holds only this batch, or is set to null when
    /// the batch is empty. Returns the cumulative list; tUser must not be null.
    /// </summary>
    public static ArrayList toStAttackMails(StUser tUser, CocService.NAttackMails v)
    {
        if (tUser.attackMails == null)
        {
            tUser.attackMails = new ArrayList();
        }
        if (v == null || v.attackMails == null || v.attackMails.Count <= 0)
        {
            tUser.pageAttackMails = null;
            return tUser.attackMails;
        }
        tUser.pageAttackMails = new ArrayList();
        foreach (CocService.NAttackMail item in v.attackMails)
        {
            StAttackMail objstr = toStAttackMail(item);
            if (objstr == null)
            {
                continue;
            }
            tUser.addAttackMail(objstr);
            tUser.pageAttackMails.Add(objstr);
        }
        return tUser.attackMails;
    }

    /// <summary>
    /// Rebuilds the record of attacks on this player, but only when mails arrived. Empty input
    /// returns the existing beFigthed unchanged, which may be null.
    /// </summary>
    public static StUserBeFighted toBeFightedData(StUser tUser, CocService.NAttackMails v)
    {
        if (v == null || v.attackMails == null || v.attackMails.Count <= 0)
        {
            return tUser.beFigthed;
        }
        tUser.beFigthed = new StUserBeFighted();
        tUser.beFigthed.lst = new ArrayList();
        foreach (CocService.NAttackMail item in v.attackMails)
        {
            StAttackMail objstr = toStAttackMail(item);
            if (objstr == null)
            {
                continue;
            }
            tUser.beFigthed.lst.Add(objstr);
            // allPoint adds up robPoint over the batch, starting from the new object's initial
            // value. For example, mails with 5 and 12 add 17.
            tUser.beFigthed.allPoint +=  objstr.robPoint;
        }
        return tUser.beFigthed;
    }
    /// <summary>
    /// Copies one mail's header, loot, stars, enemy clan and revenge flag, then converts its troop
    /// list. attackMailCharacters is always a non-null list.
    /// </summary>
    public static StAttackMail toStAttackMail(CocService.NAttackMail v)
    {
        if (v == null)
        {
            return null;
        }
        StAttackMail obj = new StAttackMail();
        obj.emid = v.id;
        obj.attackReportId = v.attackReportId;
        obj.enemyUserId = v.enemyUserId;
        obj.enemyLvl = v.enemyUserLvl;
        obj.enemyUserName = v.enemyUserName;
        obj.robGold = v.robGold;
        obj.robElixir = v.robElixir;
        obj.robDarkElixir = v.robDarkElixir;
        obj.robPoint = v.robPoint;
        obj.createTime = v.createTime;
        obj.starNum = v.star;
        obj.enemyPoint = v.point;
        obj.clanId = v.allianceId;
        obj.clanIcon = v.allianceIcon;
        obj.clanName = v.allianceName;
        obj.isShowRevenge = v.canRevenge;
        obj.attackMailCharacters = new ArrayList();
        if (v.attackMailCharacters != null && v.attackMailCharacters.Count > 0)
        {
            foreach (CocService.NAttackMailObject item in v.attackMailCharacters)
            {
                StAttackMailCharacter objitem = toStAttackMailCharacter(item);
                if (objitem == null)
                {
                    continue;
                }
                obj.attackMailCharacters.Add(objitem);
            }
        }
        return obj;
    }
    /// <summary>
    /// Keeps objType so the mail can separate troops from other deployed kinds. num and lvl are
    /// copied as they are.
    /// </summary>
    public static StAttackMailCharacter toStAttackMailCharacter(CocService.NAttackMailObject v)
    {
        if (v == null)
        {
            return null;
        }
        StAttackMailCharacter obj = new StAttackMailCharacter()
        {
            gid = v.objId,
            num = v.num,
            lvl = v.lvl,
            objType = v.objType
        };
        return obj;
    }

    /// <summary>
    /// Player mails are not converted. The raw NMail objects go to tUser.addPlayerMail, and
    /// pagePlayerMails is set to the same list object the service sent. Returns the cumulative
    /// playerMails list.
    /// </summary>
    public static ArrayList toUserMails(StUser tUser, CocService.NMails mails)
    {
        if (tUser.playerMails == null)
        {
            tUser.playerMails = new ArrayList();
        }
        if (mails != null && mails.mails != null)
        {
            foreach (CocService.NMail item in mails.mails)
            {
                tUser.addPlayerMail(item);
            }
            tUser.pagePlayerMails = mails.mails;
        }
        else
        {
            // With no mails in the input, the page view is cleared but the cumulative list is
            // kept.
            tUser.pagePlayerMails = null;
        }
        return tUser.playerMails;
    }
    /// <summary>
    /// Converts each activity and skips null ones. A missing list gives an empty result.
    /// </summary>
    public static ArrayList toStActivitys(CocService.NActivitys activitys)
    {
        ArrayList list = new ArrayList();
        if (activitys != null && activitys.activities != null)
        {
            foreach (CocService.NActivity item in activitys.activities)
            {
                StActivity objstr = toStActivity(item);
                if (objstr == null)
                {
                    continue;
                }
                list.Add(objstr);
            }
        }
        return list;
    }
    public static StActivity toStActivity(CocService.NActivity activity)
    {
        StActivity objstr = null;
        if (activity != null)
        {
            objstr = new StActivity();
            objstr.id = activity.id;
            objstr.activityId = activity.activityId;
            objstr.canComplete = activity.canComplete;
            objstr.complete = activity.complete;
            objstr.maxCount = activity.canCompleteCount;
            objstr.curCount = activity.completeCount;
            // remainCount is derived as maxCount minus curCount with no clamping. For example, 5
            // and 2 give 3, while a curCount above maxCount gives a negative value.
            objstr.remainCount = objstr.maxCount - objstr.curCount;
            objstr.day = activity.day;
            objstr.sub = activity.sub;
            // The activity's data payload is kept as an unparsed string in jsonStr.
            objstr.jsonStr = activity.data;
        }
        return objstr;
    }
    /// <summary>
    /// Each notification becomes a Hashtable with the keys orderId, diamond and id, not a typed
    /// object. Readers must use those exact key strings.
    /// </summary>
    public static ArrayList toOrderNotifys(CocService.NOrderNotifys notifys)
    {
        ArrayList list = new ArrayList();
        if (notifys != null && notifys.notifys != null)
        {
            foreach (CocService.NOrderNotify item in notifys.notifys)
            {
                Hashtable hash = new Hashtable();
                hash.Add("orderId", item.orderId);
                hash.Add("diamond", item.diamond);
                hash.Add("id", item.id);
                list.Add(hash);
            }
        }
        return list;
    }
}
