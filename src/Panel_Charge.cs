/*
 * Tracks and shows a charge indicator state; each show method records the state, tints the
 * background and activates the object.
 */
using UnityEngine;

public class Panel_Charge : MonoBehaviour
{
    public enum Type
    {
        Idle,//无
        Charge,//升级或建造(有金币、圣水)
        ChargeFill,//升级或建造(金币、圣水 不够)
        StorageFill,//储存已满
    }
    public UISprite icon;
    public UISprite background;
    /// <summary>
    /// Starts as Idle and returns to it only through hideCharge.
    /// </summary>
    public Type stateType = Type.Idle;
    
    public void showCharge()
    {
        this.stateType = Type.Charge;
        background.color = Utl.newColor(255 , 255 , 255);
        NGUITools.SetActive(gameObject, true);
    }
    public void showChargeFill()
    {
        this.stateType = Type.ChargeFill;
        background.color = Utl.newColor(242 , 81 , 81);
        NGUITools.SetActive(gameObject, true);
    }
    public void showStorageFill()
    {
        this.stateType = Type.StorageFill;
        background.color = Utl.newColor(133 , 131 , 131);
        NGUITools.SetActive(gameObject, true);
    }

    /// <summary>
    /// Only resets the state and hides the object; the background tint stays as last set.
    /// </summary>
    public void hideCharge()
    {
        this.stateType = Type.Idle;
        NGUITools.SetActive(gameObject, false);
    }
}
