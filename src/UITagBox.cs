/*
 * A checkbox used as a tab: clicking it can only check it, never uncheck it. It can also find a
 * tab by name among the children of its radio button root. getTagByName looks only at direct
 * children of the given object.
 */
using UnityEngine;

/// <summary>
/// Checkbox used as a tab: clicking only turns it on. Tabs under the same radio button root can be looked up by name.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Tag Box")]
public class UITagBox : UICheckbox
{
    void OnClick()
    {
        // A click on a tab that is already checked does nothing, so a click never unchecks a tab.
        if (enabled && !isChecked)
        {
            isChecked = !isChecked;
        }
    }

    /// <summary>
    /// Lets code trigger the same check-only click that the UI click does.
    /// </summary>
    public void clickThisTagBox()
    {
        OnClick();
    }

    public string getObjectName()
    {
       return gameObject.name;
    }
    public UITagBox getTagInSameGroupByName(string nameStr) 
    {
       UITagBox controller = null;
       // With no radio button root, there is no group to search, so the result is null.
       if (radioButtonRoot != null)
       {
          controller = getTagByName(radioButtonRoot.gameObject,nameStr);
       }
    return controller;
    }
    /// <summary>
    /// Only direct children are searched, not deeper descendants. The name match ignores case, and
    /// the first child with both a UITagBox and a matching name wins. The result is null if
    /// sameGroup is null or nothing matches.
    /// </summary>
    public static UITagBox getTagByName(GameObject sameGroup,string nameStr)
    {
        UITagBox controller = null;
        if (sameGroup != null)
        {
            int count = sameGroup.transform.GetChildCount();
            for (int i = 0; i < count; i++)
            {
                Transform childTra = sameGroup.transform.GetChild(i);
                UITagBox box = childTra.GetComponent<UITagBox>();
                if (box != null)
                {
                    if (childTra.name.Equals(nameStr, System.StringComparison.OrdinalIgnoreCase))
                    {
                        controller = box;
                        break;
                    }
                }
            }
        }
        return controller;
    }
}
