/*
 * Positions an elixir storage building. A new one is staged above the map by its tile count. A
 * placed one has its parts shown again, its fence child removed and its resource and plunder
 * fields reset.
 */
using UnityEngine;

public class SElixir_Storage : SBuilding
{
	public int resources;//工厂里的金钱数量
	public float nowResources;//工厂里的金钱数量
	public int maxResources;//工厂最大容量
	public bool isFull=false;

	public void initLocalPosition ()
	{
		if (initXY == Vector3.zero) {
			// For instance, _num 4 gives 777 - 84 = 693.
			int py = 777 - tiled._num * 21;
			transform.localPosition = new Vector3 (0, py, 0);
		} else {
			sfWorker=null;
			if (mainPanel != null) {
				NGUITools.SetActive (mainPanel.gameObject, true);
			}
			if (shadowSprite != null) {					
				NGUITools.SetActive (shadowSprite.gameObject, true);
			}
			if (progressBar != null) {					
				progressBar.hide ();
			}
			Transform Fence_const = transform.Find ("Fence_const");
			if (Fence_const != null) {
				Destroy (Fence_const.gameObject);
			}
			if (Obstacle != null) {
				NGUITools.SetActive (Obstacle, true);
			}
			if (ruinsSprite != null) {
				NGUITools.SetActive (ruinsSprite.gameObject, false);
			}
			transform.localPosition = initXY;
			isClick = true;
			isDrag = true;
			// Capacity and plunder values are cleared here and are not read from data.
			this.resources=0;
			this.nowResources=0;
			this.maxResources=0;
			this.isFull=false;
			this.gold2=0;
			this.elixir2=0;
			this.showGold=true;
			this.showElixir=true;
			this.plunderType=1;
		}
		NGUITools.SetActive (gameObject, true);
		mapXY = Vector2.zero;
	}
}
