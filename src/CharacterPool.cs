/*
 * Keeps one static pool per character kind, plus one for death-animation objects, and routes each
 * borrow and return to the matching pool. borrowObj picks the pool from a display name and returns
 * null for a name it does not know. returnObj picks the pool from the character's is-checks and
 * then calls clean on the character. Die objects have their own borrowDie and returnObj overload.
 * The pools are static, so every caller shares the same pooled instances for as long as the class
 * is loaded.
 */
using UnityEngine;
using Toolkit;

public class CharacterPool
{

    /// <summary>
    /// Each pool is created once, when the class is first used. Each pool holds only its own
    /// concrete type, so an object must always go back to the pool it came from.
    /// </summary>
    static ArcherPool archerPool = new ArcherPool();
    static ArcherQueenPool archerQueenPool = new ArcherQueenPool();
    static BalloonPool balloonPool = new BalloonPool();
    static BarbarianPool barbarianPool = new BarbarianPool();
    static BarbarianKingPool barbarianKingPool = new BarbarianKingPool();
    static DragonPool dragonPool = new DragonPool();
    static GiantPool giantPool = new GiantPool();
    static GoblinPool goblinPool = new GoblinPool();
    static HealerPool healerPool = new HealerPool();
    static PekkaPool pekkaPool = new PekkaPool();
    static WallBreakerPool wallBreakerPool = new WallBreakerPool();
    static WizardPool wizardPool = new WizardPool();
    static DiePool diePool = new DiePool();
    static ArchmagePool archmagePool = new ArchmagePool();
    static GnomeEngineerPool gnomeEngineerPool = new GnomeEngineerPool();

    /// <summary>
    /// The name match is exact and case-sensitive, so spaced names such as "Barbarian King" must be
    /// written exactly. The result is typed as object, so callers cast it to the concrete character
    /// class.
    /// </summary>
    public static object borrowObj(string name)
    {
        object obj = null;
        switch (name)
        {
            case "Archer":
                obj = archerPool.borrowObject();
                break;
            case "Balloon":
                obj = balloonPool.borrowObject();
                break;
            case "Barbarian":
                obj = barbarianPool.borrowObject();
                break;
            case "Dragon":
                obj = dragonPool.borrowObject();
                break;
            case "Giant":
                obj = giantPool.borrowObject();
                break;
            case "Goblin":
                obj = goblinPool.borrowObject();
                break;
            case "Healer":
                obj = healerPool.borrowObject();
                break;
            case "PEKKA":
                obj = pekkaPool.borrowObject();
                break;
            case "WallBreaker":
                obj = wallBreakerPool.borrowObject();
                break;
            case "Wizard":
                obj = wizardPool.borrowObject();
                break;
            case "Barbarian King":
                obj = barbarianKingPool.borrowObject();
                break;
            case "Archer Queen":
                obj = archerQueenPool.borrowObject();
                break;
            case "Archmage":
                obj = archmagePool.borrowObject();
                break;
            case "Gnome Engineer":
                obj = gnomeEngineerPool.borrowObject();
                break;
            // An unknown name returns null instead of throwing, so callers must check the result.
            // "Die" is also unknown here, because death objects come from borrowDie.
            default:
                obj = null;
                break;
        }

        return obj;
    }
    /// <summary>
    /// 归还一个对象
    /// </summary>
    /// <param name="obj"></param>
    public static void returnObj(SFCharacter obj)
    {

        // The first is-check that passes decides the pool, so this order matters if more than one
        // check could be true. A character that matches none of the checks is not pooled, but it
        // is still cleaned below. A null obj throws at this first call.
        if (obj.isArcher())
        {
            archerPool.returnObject((SFArcher)obj);

        }
        else if (obj.isBalloon())
        {
            balloonPool.returnObject((SFBalloon)obj);
        }
        else if (obj.isBarbarian())
        {
            barbarianPool.returnObject((SFBarbarian)obj);
        }
        else if (obj.isDragon())
        {
            dragonPool.returnObject((SFDragon)obj);
        }
        else if (obj.isGiant())
        {
            giantPool.returnObject((SFGiant)obj);
        }
        else if (obj.isGoblin())
        {
            goblinPool.returnObject((SFGoblin)obj);
        }
        else if (obj.isHealer())
        {
            healerPool.returnObject((SFHealer)obj);
        }
        else if (obj.isPekka())
        {
            pekkaPool.returnObject((SFPekka)obj);
        }
        else if (obj.isWallBreaker())
        {
            wallBreakerPool.returnObject((SFWallBreaker)obj);
        }
        else if (obj.isWizard())
        {
            wizardPool.returnObject((SFWizard)obj);
        }
        else if (obj.isKing())
        {
            barbarianKingPool.returnObject((SFBarbarianKing)obj);
        }
        else if (obj.isQueen())
        {
            archerQueenPool.returnObject((SFArcherQueen)obj);
        }
        else if (obj.isGnomeEngineer())
        {
            gnomeEngineerPool.returnObject((SFGnomeEngineer)obj);
        }
        else if(obj.isArchmage())
        {
            archmagePool.returnObject((SFArchmage)obj);
        }

        // clean runs after the object has already gone back to its pool, so the reset happens on
        // an instance the pool already holds.
        obj.clean();
    }

    /// <summary>
    /// Death-animation objects come from their own pool, not through the name switch.
    /// </summary>
    public static SFCharacterDie borrowDie()
    {

        return diePool.borrowObject();
    }

    /// <summary>
    /// C# chooses this overload by the argument's static type, so an SFCharacterDie comes here and
    /// not to the SFCharacter version.
    /// </summary>
    public static void returnObj(SFCharacterDie die)
    {
        diePool.returnObject(die);
    }
}
