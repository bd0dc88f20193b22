/*
 * Wraps a unit's stats from either a Database.Character or a Database.Hero and gathers
 * per-direction frame offsets from an animation object. Every stat property reads data first,
 * falls back to hero, and returns 0, false or an empty string when both are null. Hero values for
 * damage, attack speed and move speed are adjusted by the public bonus fields, while data values
 * are returned unchanged, so the bonuses have no effect once data is set. None of the properties
 * cache; each read goes back to the current data or hero.
 */
using UnityEngine;
using System.Collections;

public class SubCharacter
{
    public string pbFilePath = string.Empty;
    /// <summary>
    /// Each table maps a converted direction to a table of frame id to offset, in the shape
    /// cfgGravity builds.
    /// </summary>
    public Hashtable idleGravity = new Hashtable();
    public Hashtable runGravity = new Hashtable();
    public Hashtable fight1Gravity = new Hashtable();
    public Hashtable fight2Gravity = new Hashtable();
    public Hashtable cheerGravity = new Hashtable();
    public Hashtable deathGravity = new Hashtable();

    /// <summary>
    /// Backing field for data; when set, it takes precedence over hero in every stat property.
    /// </summary>
    private Database.Character _data;

    public Database.Character data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
        }
    }

    /// <summary>
    /// Used by the stat properties only while data is null.
    /// </summary>
    public Database.Hero hero;
    /// <summary>
    /// Source animation object for getGravity; while it is null, getGravity adds nothing.
    /// </summary>
    private AniObject.TObject mTobj = null;

    /// <summary>
    /// 英雄伤害 百分比加成
    /// </summary>
    public float DamageAddition = 0.0f;

    /// <summary>
    /// 英雄攻击速度 百分比加成
    /// </summary>
    public float AttackSpeedAddition = 0.0f;

    /// <summary>
    /// 英雄移动速度 百分比加成
    /// </summary>
    public float speedAddition = 0.0f;

    /// <summary>
    /// Replaces map with a new table and fills it for directions 4, 0, 2, 3 and 1 in that order,
    /// each stored under its Utl.chgDirect key.
    /// </summary>
    private void cfgGravity(int act, out Hashtable map)
    {
        // The out parameter always receives a fresh table, even when mTobj is null and no
        // directions are added.
        map = new Hashtable();
        getGravity(act, 4, map);//0
        getGravity(act, 0, map);//8
        getGravity(act, 2, map);//2
        getGravity(act, 3, map);//6
        getGravity(act, 1, map);//4
    }

    private void getGravity(int act, int dir, Hashtable map)
    {
        // With no animation object, the direction key is left absent rather than mapped to an
        // empty table.
        if (this.mTobj == null)
        {
            return;
        }
        // act indexes mTobj.actions; a null action gives an empty table for this direction.
        var tact = (AniObject.TAction)this.mTobj.actions[act];
        AniObject.TFrame fm;
        Hashtable p = new Hashtable();
        for (int f = 0; tact != null && f < tact.frames.Count; f++)
        {
            fm = (AniObject.TFrame)tact.frames[f];
            // Keeps only frames facing dir; a repeated frame id keeps the later frame's centre.
            if (fm != null && fm.direct == dir)
            {
                p[fm.fid] = new Vector2(fm.cx, fm.cy);
            }
        }
        // Stored under the converted direction, so lookups must use Utl.chgDirect values, not the
        // raw dir.
        map[Utl.chgDirect(dir)] = p;
    }

    /// <summary>
    /// see   Character.Damage
    /// </summary>
    public float Damage
    {
        get
        {
            if (this.data != null)
            {
                // Character damage is returned as stored; DamageAddition is not applied here.
                return this.data.Damage;
            }
            else
                if (this.hero != null)
                {
                    // Hero damage scales up by DamageAddition: 100 with 0.2 gives 100 * 1.2 = 120.
                    return this.hero.Damage * (1.0f + DamageAddition);
                }
            return 0;
        }
    }

    public bool isFlying
    {
        // Uses the same data-then-hero order; false when neither is set.
        get
        {
            if (this.data != null)
            {
                return this.data.IsFlying;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.IsFlying;
                }
            return false;
        }
    }

    public int id
    {
        // 0 when neither source is set, the same fallback as gid and the other numeric stats.
        get
        {
            if (this.data != null)
            {
                return this.data.ID;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.ID;
                }
            return 0;
        }
    }

    public int gid
    {
        get
        {
            if (this.data != null)
            {
                return this.data.GID;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.GID;
                }
            return 0;
        }
    }

    /// <summary>
    /// Reads Lvl from data but LV from hero.
    /// </summary>
    public int lev
    {
        get
        {
            if (this.data != null)
            {
                return this.data.Lvl;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.LV;
                }
            return 0;
        }
    }

    public string Name
    {
        get
        {
            if (this.data != null)
            {
                return this.data.Name;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.Name;
                }
            // Name and the other string stats give an empty string, not null, when no source is
            // set.
            return string.Empty;
        }
    }

    /// <summary>
    /// 血量
    /// </summary>
    public int Hitpoints
    {
        get
        {
            if (this.data != null)
            {
                return this.data.Hitpoints;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.Hitpoints;
                }
            return 0;
        }
    }
    /// <summary>
    /// 攻击射程
    /// </summary>
    public int AttackRange
    {
        get
        {
            if (this.data != null)
            {
                return this.data.AttackRange;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.AttackRange;
                }
            return 0;
        }
    }

    public string Projectile
    {
        get
        {
            if (this.data != null)
            {
                return this.data.Projectile;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.Projectile;
                }
            return string.Empty;
        }
    }


    public float AttackSpeed
    {
        get
        {
            if (this.data != null)
            {
                // Character attack speed is returned as stored, ignoring AttackSpeedAddition.
                return this.data.AttackSpeed;
            }
            else
                if (this.hero != null)
                {
                    // Hero attack speed is multiplied by (1 - AttackSpeedAddition), so a bonus
                    // lowers it: 1.5 with 0.2 gives 1.2, and an addition of 1 gives 0.
                    return this.hero.AttackSpeed * (1.0f - AttackSpeedAddition);
                }
            return 0;
        }
    }

    public string AttackEffect
    {
        get
        {
            if (this.data != null)
            {
                return this.data.AttackEffect;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.AttackEffect;
                }
            return string.Empty;
        }
    }

    public int DamageRadius
    {
        get
        {
            if (this.data != null)
            {
                return this.data.DamageRadius;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.DamageRadius;
                }
            return 0;
        }
    }

    public string PreferedTargetBuilding
    {
        get
        {
            if (this.data != null)
            {
                return this.data.PreferedTargetBuilding;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.PreferedTargetBuilding;
                }
            return string.Empty;
        }
    }

    public int PreferedTargetDamageMod
    {
        get
        {
            if (this.data != null)
            {
                return this.data.PreferedTargetDamageMod;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.PreferedTargetDamageMod;
                }
            return 0;
        }
    }
    public string DieEffect
    {
        get
        {
            if (this.data != null)
            {
                return this.data.DieEffect;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.DieEffect;
                }
            return string.Empty;
        }
    }
    /// <summary>
    /// 移动速度
    /// </summary>
    public float Speed
    {
        get
        {
            if (this.data != null)
            {
                // Character speed ignores speedAddition.
                return this.data.Speed;
            }
            else
                if (this.hero != null)
                {
                    // Hero speed rises with speedAddition: 50 with 0.1 gives 55.
                    return this.hero.Speed * (1.0f + speedAddition);
                }
            return 0;
        }
    }

    public int HousingSpace
    {
        get
        {
            if (this.data != null)
            {
                return this.data.HousingSpace;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.HousingSpace;
                }
            return 0;
        }
    }

    public string DeployEffect
    {
        get
        {
            if (this.data != null)
            {
                return this.data.DeployEffect;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.DeployEffect;
                }
            return string.Empty;
        }
    }

    public bool GroundTargets
    {
        // With neither source set, GroundTargets and AirTargets both report false.
        get
        {
            if (this.data != null)
            {
                return this.data.GroundTargets;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.GroundTargets;
                }
            return false;
        }
    }

    public bool AirTargets
    {
        get
        {
            if (this.data != null)
            {
                return this.data.AirTargets;
            }
            else
                if (this.hero != null)
                {
                    return this.hero.AirTargets;
                }
            return false;
        }
    }



}
