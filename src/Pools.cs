/*
 * Keeps one pool per prefab so units, buildings and effects are reused instead of being made each
 * time. borrowObject first reuses a hidden copy from the free stack. Only when none is left does
 * it load the prefab from Resources, fill in missing parts through addParts, lay out the points of
 * a unit's area panel and record the copy. returnObject hides a copy and stacks it for the next
 * borrow, and Clear forces every recorded copy back into that state. Each subclass at the end only
 * fixes the component type and the prefab path.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out copies of one prefab and takes them back for reuse. A returned object is hidden and
/// lent again before a new copy is made; Clear takes back every copy ever lent.
/// </summary>
public class ObjectPool<T> where T : Component
{
	/// <summary>
	/// The parts a unit's prefab holds as child objects and links in these fields: shadow, turf,
	/// progress bar, arrows, range, collect bubble, prompt, ruins, training icon, animation.
	/// </summary>
	static readonly string[] parts = { "arrow", "shadowSprite", "turfSprite", "progressBar", "areaPanel", "panelCharge",
		"promptPanel", "ruinsSprite", "icon", "shadow", "role", "sprite_shade" };

	/// <summary>
	/// Resources path, read only when a borrow has to make a new copy, so a wrong path shows up
	/// there and not in the constructor.
	/// </summary>
	private string prefabPath;
	/// <summary>
	/// Every copy this pool has made, whether borrowed or free; Clear uses it to take back copies
	/// that are still out.
	/// </summary>
	private List<T> all = new List<T>();
	/// <summary>
	/// Copies waiting to be lent again, all inactive; returnObject keeps each copy in it at most
	/// once.
	/// </summary>
	private Stack<T> free = new Stack<T>();

	public ObjectPool(string prefabPath)
	{
		this.prefabPath = prefabPath;
	}

	public T borrowObject()
	{
		// T is constrained to Component, so this uses Unity's null test: a copy destroyed while
		// waiting counts as null, is dropped, and the loop tries the next one.
		while (free.Count > 0) {
			T o = free.Pop();
			if (o != null) {
				o.gameObject.SetActive(true);
				return o;
			}
		}
		// Only reached when no live free copy is left.
		GameObject go = (GameObject)Object.Instantiate(Resources.Load(prefabPath, typeof(GameObject)));
		T t = go.GetComponent<T>();
		// Runs before the area-panel check: a unit whose prefab lacks an areaPanel child gets an
		// empty one here, and the points are then added to it.
		addParts(t);
		SMapUnit unit = t as SMapUnit;
		// A panel that already has children keeps them, and a reused copy never comes this far, so
		// the points are laid out once per copy.
		if (unit != null && unit.areaPanel != null && unit.areaPanel.transform.childCount == 0) {
			// The area panel holds the points round the footprint where attackers stand: along the sides of
			// its diamond (a cell spans 54 by 42 on the map), half a cell apart, so an attacker's next
			// points (FPublic.getArrivePoint) lie within its reach of the one it stands at.
			int n = unit.tiled != null ? unit.tiled._num : 1;
			// Each side of the diamond gets 2n points, 8n in all. With n = 1, point0 sits at
			// corner (27, 0), point1 halfway to (0, 21) at (13.5, 10.5), point2 on that corner,
			// and so on round to point7 at (13.5, -10.5).
			for (int i = 0; i < 8 * n; i++) {
				// Side i / (2n) runs from corner k to corner k + 1; for the last side k + 1 is 4,
				// which corner maps back onto corner 0.
				Vector3 a = corner(i / (2 * n), n), b = corner(i / (2 * n) + 1, n);
				GameObject point = new GameObject("point" + i);
				point.transform.parent = unit.areaPanel.transform;
				// The fraction (i % (2n)) / (2n) steps 0, 1/(2n), and so on below 1, so each
				// corner gets one point and no side end is placed twice.
				point.transform.localPosition = Vector3.Lerp(a, b, (i % (2 * n)) / (2f * n));
			}
		}
		// Only new copies are recorded; reused ones are already in the list.
		all.Add(t);
		return t;
	}

	/// <summary>
	/// Corner k of the footprint diamond scaled by n: k = 0, 1, 2, 3 give (27n, 0), (0, 21n),
	/// (-27n, 0), (0, -21n). Rounding the cosine and sine clears float error, so a value meant as 0
	/// is exactly 0.
	/// </summary>
	static Vector3 corner(int k, int n)
	{
		return new Vector3(Mathf.Round(Mathf.Cos(k * Mathf.PI / 2f)) * 27f * n, Mathf.Round(Mathf.Sin(k * Mathf.PI / 2f)) * 21f * n, 0f);
	}

	/// <summary>Gives a unit the prefab parts it lacks, each on a child named after its field.</summary>
	public static void addParts(Component t)
	{
		foreach (string name in parts) {
			// GetField with a name alone finds public fields only, so a part a type lacks or keeps
			// private is skipped.
			System.Reflection.FieldInfo f = t.GetType().GetField(name);
			// The test goes through UnityEngine.Object, so a field holding a destroyed part counts
			// as empty and gets a new one.
			if (f != null && f.GetValue(t) as Object == null) {
				GameObject part = new GameObject(name);
				part.transform.parent = t.transform;
				part.transform.localPosition = Vector3.zero;
				// The added component has the field's own declared type.
				f.SetValue(t, part.AddComponent(f.FieldType));
			}
		}
	}

	public void returnObject(T o)
	{
		// A null copy or one already free is ignored, so returning a copy twice cannot get it lent
		// twice later.
		if (o != null && !free.Contains(o)) {
			o.gameObject.SetActive(false);
			free.Push(o);
		}
	}

	public void Clear()
	{
		// Copies destroyed elsewhere are dropped first, so the list does not keep dead entries.
		all.RemoveAll(o => o == null);
		// Emptied before the loop, so each live copy is pushed exactly once and destroyed entries
		// in the stack go too; copies callers still hold are hidden and made free as well.
		free.Clear();
		foreach (T o in all) {
			returnObject(o);
		}
	}
}

/// <summary>
/// Each pool below only names the component type and the prefab path, and takes all its behaviour
/// from ObjectPool.
/// </summary>
public class AirDefensePool : ObjectPool<SAir_Defense>
{
	public AirDefensePool() : base("buildings/Prefab/Air_Defense") { }
}

public class AllianceCastlePool : ObjectPool<SAlliance_Castle>
{
	public AllianceCastlePool() : base("buildings/Prefab/Alliance_Castle") { }
}

public class ArcherTowerPool : ObjectPool<SArcher_Tower>
{
	public ArcherTowerPool() : base("buildings/Prefab/Archer_Tower") { }
}

public class BarrackPool : ObjectPool<SBarrack>
{
	public BarrackPool() : base("buildings/Prefab/Barrack") { }
}

public class BowPool : ObjectPool<SBow>
{
	public BowPool() : base("buildings/Prefab/Bow") { }
}

public class CannonPool : ObjectPool<SCannon>
{
	public CannonPool() : base("buildings/Prefab/Cannon") { }
}

public class CommunicationsMastPool : ObjectPool<CommunicationsMast>
{
	public CommunicationsMastPool() : base("buildings/Prefab/Communications_mast") { }
}

public class ElixirPumpPool : ObjectPool<SElixir_Pump>
{
	public ElixirPumpPool() : base("buildings/Prefab/Elixir_Pump") { }
}

public class ElixirStoragePool : ObjectPool<SElixir_Storage>
{
	public ElixirStoragePool() : base("buildings/Prefab/Elixir_Storage") { }
}

public class GoblinHutPool : ObjectPool<GoblinHut>
{
	public GoblinHutPool() : base("buildings/Prefab/Goblin_Hut") { }
}

/// <summary>
/// Shares the GoblinHut component type with GoblinHutPool but loads another prefab, so the two
/// pools keep separate copies.
/// </summary>
public class GoblinMainPool : ObjectPool<GoblinHut>
{
	public GoblinMainPool() : base("buildings/Prefab/Goblin_Main") { }
}

public class GoldMinePool : ObjectPool<SGold_Mine>
{
	public GoldMinePool() : base("buildings/Prefab/Gold_Mine") { }
}

public class GoldStoragePool : ObjectPool<SGold_Storage>
{
	public GoldStoragePool() : base("buildings/Prefab/Gold_Storage") { }
}

public class LaboratoryPool : ObjectPool<SLaboratory>
{
	public LaboratoryPool() : base("buildings/Prefab/Laboratory") { }
}

public class MortarPool : ObjectPool<SMortar>
{
	public MortarPool() : base("buildings/Prefab/Mortar") { }
}

public class SpellForgePool : ObjectPool<SSpell_Forge>
{
	public SpellForgePool() : base("buildings/Prefab/Spell_Forge") { }
}

public class TeslaTowerPool : ObjectPool<STesla_Tower>
{
	public TeslaTowerPool() : base("buildings/Prefab/Tesla_Tower") { }
}

public class TownHallPool : ObjectPool<STown_Hall>
{
	public TownHallPool() : base("buildings/Prefab/Town_Hall") { }
}

public class TroopHousingPool : ObjectPool<STroop_Housing>
{
	public TroopHousingPool() : base("buildings/Prefab/Troop_Housing") { }
}

public class WizardTowerPool : ObjectPool<SWizard_Tower>
{
	public WizardTowerPool() : base("buildings/Prefab/Wizard_Tower") { }
}

public class WorkerBuildingPool : ObjectPool<SWorker_Building>
{
	public WorkerBuildingPool() : base("buildings/Prefab/Worker_Building") { }
}

public class WallPool : ObjectPool<Wall>
{
	public WallPool() : base("buildings/Prefab/Wall") { }
}

public class TombStonePool : ObjectPool<STombStone>
{
	public TombStonePool() : base("obstacies/Prefab/TombStone") { }
}

public class EdgePool : ObjectPool<EdgeObj>
{
	public EdgePool() : base("ui/prefab/Edge") { }
}

public class BulletPool : ObjectPool<FBullet>
{
	public BulletPool() : base("fight/Bullet") { }
}

public class Explosion2Pool : ObjectPool<MovieClipBehaviour>
{
	public Explosion2Pool() : base("fight/Explosion2") { }
}

public class ArcherPool : ObjectPool<SFArcher>
{
	public ArcherPool() : base("characters/Archer") { }
}

public class ArcherQueenPool : ObjectPool<SFArcherQueen>
{
	public ArcherQueenPool() : base("characters/ArcherQueen") { }
}

public class ArchmagePool : ObjectPool<SFArchmage>
{
	public ArchmagePool() : base("characters/Archmage") { }
}

public class BalloonPool : ObjectPool<SFBalloon>
{
	public BalloonPool() : base("characters/Balloon") { }
}

public class BarbarianKingPool : ObjectPool<SFBarbarianKing>
{
	public BarbarianKingPool() : base("characters/BarbarianKing") { }
}

public class BarbarianPool : ObjectPool<SFBarbarian>
{
	public BarbarianPool() : base("characters/Barbarian") { }
}

public class DragonPool : ObjectPool<SFDragon>
{
	public DragonPool() : base("characters/Dragon") { }
}

public class GiantPool : ObjectPool<SFGiant>
{
	public GiantPool() : base("characters/Giant") { }
}

public class GnomeEngineerPool : ObjectPool<SFGnomeEngineer>
{
	public GnomeEngineerPool() : base("characters/GnomeEngineer") { }
}

public class GoblinPool : ObjectPool<SFGoblin>
{
	public GoblinPool() : base("characters/Goblin") { }
}

public class HealerPool : ObjectPool<SFHealer>
{
	public HealerPool() : base("characters/Healer") { }
}

public class PekkaPool : ObjectPool<SFPekka>
{
	public PekkaPool() : base("characters/PEKKA") { }
}

public class WallBreakerPool : ObjectPool<SFWallBreaker>
{
	public WallBreakerPool() : base("characters/WallBreaker") { }
}

public class WizardPool : ObjectPool<SFWizard>
{
	public WizardPool() : base("characters/Wizard") { }
}

public class DiePool : ObjectPool<SFCharacterDie>
{
	public DiePool() : base("characters/Die") { }
}

public class EffectBalloonPool : ObjectPool<EffectBalloon>
{
	public EffectBalloonPool() : base("fight/EffectBalloon") { }
}

public class EffectDragon_hitPool : ObjectPool<EffectDragon_hit>
{
	public EffectDragon_hitPool() : base("fight/EffectDragon_hit") { }
}

public class EffectExplosion_1Pool : ObjectPool<EffectExplosion_1>
{
	public EffectExplosion_1Pool() : base("fight/EffectExplosion_1") { }
}

public class EffectHitPool : ObjectPool<EffectHit>
{
	public EffectHitPool() : base("fight/EffectHit") { }
}

public class EffectIceRanPool : ObjectPool<EffectIceRan>
{
	public EffectIceRanPool() : base("fight/EffectIceRan") { }
}

public class EffectKingHitPool : ObjectPool<EffectKingHit>
{
	public EffectKingHitPool() : base("fight/EffectKingHit") { }
}

public class EffectSmoke_s1Pool : ObjectPool<EffectSmoke_s1>
{
	public EffectSmoke_s1Pool() : base("fight/EffectSmoke_s1") { }
}

public class EffectSmoke_s3Pool : ObjectPool<EffectSmoke_s3>
{
	public EffectSmoke_s3Pool() : base("fight/EffectSmoke_s3") { }
}

public class EffectSmoke_s4Pool : ObjectPool<EffectSmoke_s4>
{
	public EffectSmoke_s4Pool() : base("fight/EffectSmoke_s4") { }
}

public class EffectZhuangjiPool : ObjectPool<EffectZhuangji>
{
	public EffectZhuangjiPool() : base("fight/EffectZhuangji") { }
}

public class EffectHeadler_ringsPool : ObjectPool<EffectHealer_rings>
{
	public EffectHeadler_ringsPool() : base("fight/EffectHealer_rings") { }
}
