/*
 * Loads level and text tables from the bytes of binary TextAssets and keeps them in static fields,
 * so every instance shares one parsed copy. It also looks up a level by ID or by name. Start
 * parses the level, text and first layout assets if they are not yet cached, then logs their
 * contents.
 */
using UnityEngine;
using Toolkit;
using Data;

public class BytesSample : MonoBehaviour {
    public TextAsset _levels;
    public TextAsset _texts;
    public TextAsset _lev1;
    public TextAsset _lev2;
    public TextAsset _lev3;
    /// <summary>
    /// These fields are static, so the first instance to parse wins, and later instances reuse that
    /// copy even if their assigned assets differ.
    /// </summary>
    private static Levels levels;
    private static Texts texts;
    private static Lev lev1;
    private static Lev lev2;
    private static Lev lev3;

    /// <summary>
    /// Parses on the first call only; every later call returns the cached object.
    /// </summary>
    public Levels getLevels()
    {
        if (levels == null) {
            levels = Levels.readInstance(new B2Input(_levels.bytes));
        }
        return levels;
    }

    /// <summary>
    /// Scans linearly and returns the first Level whose ID matches, or null when none does.
    /// </summary>
    public Level getLevelById(int id)
    {
        var levels = getLevels();
        foreach (Level data in levels.datas) {
            if (data.ID == id) {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same scan, keyed on exact Name equality.
    /// </summary>
    public Level getLevelById(string name)
    {
        var levels = getLevels();
        foreach (Level data in levels.datas) {
            if (data.Name == name) {
                return data;
            }
        }
        return null;
    }

    // Use this for initialization
    void Start () {
        Debug.Log (_levels.bytes.Length);
        if (levels == null) {
            levels = Levels.readInstance(new B2Input(_levels.bytes));
        }
      
        foreach(Level data in levels.datas) {
            
            Debug.Log(data.ID + "    " + data.Name);
        }
        
        Debug.Log (_texts.bytes.Length);
        if (texts == null) {
            texts = Texts.readInstance(new B2Input(_texts.bytes));
        }
      
        foreach(Text data in texts.datas) {
            
            Debug.Log(data.ToString());
        }

        

        if (lev1 == null) {
            lev1 = Lev.readInstance(new B2Input(_lev1.bytes));
        }

        foreach (IntArray data in lev1.datas) {

            Debug.Log(data.ToString());
        }

    }




}
