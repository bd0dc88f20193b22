/*
 * Holds references to a prompt's label and background sprite.
 */
using UnityEngine;
 
public class PromptPanelScript : MonoBehaviour
{
	public UILabel label;
	public UISprite background;
}
