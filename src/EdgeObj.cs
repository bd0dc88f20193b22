/*
 * Component holding a Panel_Edge.Type and an integer num.
 */
using UnityEngine;

public class EdgeObj : MonoBehaviour
{
	public Panel_Edge.Type type;
	public int num;
}
