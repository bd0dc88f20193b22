/*
 * Static slots shared across the program: the player's StUser, a target that starts null, an
 * attack loot record and an army list that also starts null.
 */
using System.Collections;
using Database;

public class StorageStruct
{

    public StorageStruct()
    {
    }

    public static StUser my = new StUser();

    public static StUser targert = null;

    public static StAttack attLoot = new StAttack();
    public static ArrayList lostArmyList = null;
}
