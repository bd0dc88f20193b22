/*
 * Shows one invite reward row; assigning ICRewardData copies its name, lvl and diamonds entries
 * into the labels at once.
 */
using System.Collections;
using UnityEngine;

public class ICRewardItem : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelLevel;
    public UILabel LabelSilver;
	public GameObject SilverIcon;

    private Hashtable icRewardData;

    public Hashtable ICRewardData
    {
        set { 
            this.icRewardData = value;
            // A missing key shows as an empty label, since concatenating null with a string yields
            // the empty string.
            LabelName.text = "" + icRewardData["name"];
            LabelLevel.text = "" + icRewardData["lvl"];
            LabelSilver.text = "" + icRewardData["diamonds"];
        }
    }
}
