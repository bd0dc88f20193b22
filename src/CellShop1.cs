/*
 * Shows one shop category tab. initView stores the tag and a no-argument callback, then sets the
 * localized title and icon for that tag. A click is ignored unless UIPGuide.self.isOnClick accepts
 * this object, and only then runs the callback.
 */
using UnityEngine;
using System;

public class CellShop1 : UIEventListener {

    public UILabel titLab;
    public UISprite wpSpr;

    private UIPShop.TagType _curType;
    private CallbackNoneParam onclickBack;

    /// <summary>
    /// Setting curType directly changes only the stored tag. The title and icon change only through
    /// initView.
    /// </summary>
    public UIPShop.TagType curType {
        get { return _curType; }
        set{_curType = value;}
    }

	void OnClick () {
        // While the guide rejects this object, the callback does not run even when one is set.
        if (!UIPGuide.self.isOnClick(this.gameObject)) {
            return;
        }

        if (onclickBack != null) {
            onclickBack();
        }
	}

    public void initView(UIPShop.TagType type, CallbackNoneParam callback) {
        String imgStr = string.Empty;
        this.curType = type;
        this.onclickBack = callback;

        switch (this.curType) {
            case UIPShop.TagType.Res:
                titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_RESOURCE_BUILDINGS");
                imgStr = "shangcheng_shop_resources";
                break;
            case UIPShop.TagType.Deco:
                titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_DECOS");
                imgStr = "shangcheng_shop_decorations";
                break;
            case UIPShop.TagType.Army:
                titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_ARMY_BUILDINGS");
                imgStr = "shangcheng_shop_army";
                break;
            case UIPShop.TagType.Def:
                titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_DEFENSE_BUILDINGS");
                imgStr = "shangcheng_shop_defenses";
                break;
            case UIPShop.TagType.Shield:
                titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_SHIELD");
                imgStr = "shangcheng_shop_shidld";
                break;

            // The treasure tag and any unlisted tag both fall back to the treasure title and icon.
            case UIPShop.TagType.Trea:
            default:
                titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_TREASURE");
                imgStr = "shangcheng_shop_treasure";
                break;
        }

        // After the icon is set, it is placed back at the cell origin with z -0.2.
        UIDataUtil.setUIImgLessenBy(wpSpr, imgStr);
        wpSpr.transform.localPosition = new Vector3(0, 0, -0.2f);

    }

}
