/*
 * Runs an elixir pump building. initLocalPosition stages a new pump or restores a placed one and
 * resets its resource and plunder fields. isAccelerationEffects reads the pump's stored boost end
 * time and shows a boost effect until it runs out. endAccelerationEffects hides the effect, and
 * both methods refresh production through resourcesTask.
 */
using System;
using UnityEngine;
using Toolkit;


public class SElixir_Pump : SBuilding
{
	public int resources;//工厂里的圣水数量
	public float nowResources;//工厂里的圣水数量
	public int maxResources;//工厂最大容量
	public bool isFull=false;
	public void initLocalPosition ()
	{
		if (initXY == Vector3.zero) {
			int py = 777 - tiled._num * 21;
			transform.localPosition = new Vector3 (0, py, 0);
		} else {
			// In the restore branch the charge panel is returned to Idle and hidden, and the boost
			// effect is hidden, before the shared parts are shown again.
			sfWorker=null;
			if(panelCharge!=null){
				panelCharge.stateType=Panel_Charge.Type.Idle;
				NGUITools.SetActive(panelCharge.gameObject, false);
			}
			if (mainPanel != null) {
				NGUITools.SetActive (mainPanel.gameObject, true);
			}
			if (accelerationEffects != null) {
				NGUITools.SetActive (accelerationEffects.gameObject, false);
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
			// The collected and capacity counts and the plunder values start from zero on each
			// restore.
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
	/*
	 * 加速特效
	 */
	public void isAccelerationEffects ()
	{
		if (accelerationEffects != null && stBuilding != null) {
			StResourceFactory elixir_pump = STown.stUser.getresourceFactorys(stBuilding.id);
			if (elixir_pump != null) {
				long nowTime = DateEx.newDateLong (false);
				long endTime = elixir_pump.speedEnd;
				// time is the boost left in milliseconds. A boost that has ended or has no record
				// changes nothing.
				long time = endTime - nowTime;
				if (time > 0) {
					NGUITools.SetActive (accelerationEffects.gameObject, true);
					// Integer division sets the delay in whole seconds: 2500 ms left ends the
					// effect after 2 s.
					Invoke ("endAccelerationEffects", time / 1000);
					//更新圣水工厂
					resourcesTask ();
				} 
			}
		}
	}
	/*
	 * 结束加速
	 */
	public void endAccelerationEffects ()
	{
		if (accelerationEffects != null) {
			NGUITools.SetActive (accelerationEffects.gameObject, false);
			// Production is refreshed a second time when the boost ends.
			resourcesTask ();
		}
	}
}
