/*
 * Orc attack activity panel: shows the description and builds one OrcsItem per entry of the
 * activity's JSON content. The attack lock is shared per activity. Rows start unlocked and then
 * take the isAttack flag from the activity's jsonMap. EnterFight, sent up by a row, locks that row
 * and sets the flag.
 */
using System.Collections;
using UnityEngine;

public class UIAOrcsAttack : UIPBase
{
    public UILabel LabelDESC;

    public GameObject OrcsItemPrefab;
    public BoxCollider ScrollCollider;
    public UITable OrcsTable;

    private StActivity stActivity;

    public override bool isAddBoxCollider()
    {
        return false;
    }

    public override bool isAddScaleEffect()
    {
        return false;
    }

    public void ShowOrcsAttack(StActivity aData)
    {
        stActivity = aData;
        Database.Huodong hddb = aData.getHD();
        this.LabelDESC.text = data.DTexts.getStrByTid(hddb.Texts);

        ArrayList jsonOrcsLst = (ArrayList)Toolkit.JSON.JsonDecode(hddb.content);

        UIScrollList.reListForTable(OrcsTable, OrcsItemPrefab, jsonOrcsLst, typeof(OrcsItem), this.initCellView);

        // Scrolling is enabled only for more than three entries, e.g. 4.
        ScrollCollider.enabled = jsonOrcsLst.Count > 3 ? true : false;
    }

    private void initCellView(GameObject obj, object o)
    {
        OrcsItem cs = obj.GetComponent<OrcsItem>();
        Hashtable map = (Hashtable)o;
        cs.OrcsItemData = map;
        cs.IsLocked = false;

        Hashtable jsonMap = stActivity.jsonMap;

        if (jsonMap != null && jsonMap.ContainsKey("isAttack"))
        {
            cs.IsLocked = (bool)jsonMap["isAttack"];
        }
        
    }

    void EnterFight(OrcsItem oi)
    {
        oi.IsLocked = true;
        Hashtable map = new Hashtable();
        map.Add("isAttack", true);
        // Replaces the whole jsonMap with a new one holding only isAttack.
        this.stActivity.jsonMap = map;
    }

    

}
