/*
 * Shows a named sprite in the icon and activates the panel; hide clears the name and deactivates
 * it.
 */
using UnityEngine;

public class IconPanel : MonoBehaviour
{
    public UISprite icon;
    public UISprite bg;

    public void show(string name)
    {
        string iconName = icon.spriteName;
        if(iconName != name)
        {
            icon.spriteName = name;
        }
        NGUITools.SetActive(gameObject, true);
    }

    public void hide()
    {
        icon.spriteName = string.Empty;
        NGUITools.SetActive(gameObject, false);
    }
}
