/*
 * Fills a ranking row from a hashtable with lvl, name and top entries, plus a reward map keyed by
 * rank text. The background uses a highlight color when the name matches the local player.
 * Otherwise it uses one color for levels above 99 and another for the rest.
 */
using System.Collections;
using UnityEngine;

public class UICActiveLevelInit : UIEventListener
{
    public UILabel id;
    public UILabel name;
    public UILabel number;
    public UISprite background;

    private Color _myColor = Utl.newColor(232, 227, 145);
    private Color _lvlHund = Utl.newColor(232, 194, 145);
    private Color _lvlLow = Utl.newColor(188, 188, 188);
   
    public void initCellView(Hashtable map, Hashtable numMap)
    {
        string lvlStr = "" + map["lvl"];
        // The lvl entry must parse as an int.
        int lvl = int.Parse(lvlStr);
        string uName = "" + map["name"];

        if (lvl > 99)
        {
            if (StorageStruct.my.name == uName)
            {
                background.color = _myColor;
            }
            else
            {
                background.color = _lvlHund;
            }
        }
        else
        {
            if (StorageStruct.my.name == uName)
            {
                background.color = _myColor;
            }
            else
            {
                background.color = _lvlLow;
            }
        }
        string top = "" + map["top"];
        id.text = top;
        name.text = uName + "（lvl：" + lvl + "）";
        // The reward is looked up by the rank string, e.g. "3".
        number.text = data.DTexts.getStrByTid("TID_MISSION_REWARD") + numMap[top];
    }
}
