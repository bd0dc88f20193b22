/*
 * Shows a spinning loading panel while a request is pending. initLoadingView opens it only if it
 * is hidden, and Update spins the sprite. closeRLoadView, or a 50-second timer started when the
 * panel opens, hides it again.
 */
using UnityEngine;

public class UIPRequestLoading : UIPBase {
  
  public UISprite loadSpr;

  public UIPRequestLoading() {
    self = this;
  }
  
  public static UIPRequestLoading self;

  private void OnClick() {
    
  }

  private float angle;

  public override void initSelfView() {
    base.initSelfView();
    // Cancels any earlier timer first, so the panel waits the full 50 seconds from this open.
    CancelInvoke();
    Invoke("invokeCloseView",50);
  }

  private void Update() {
    base.Update();
     loadSpr.transform.Rotate(Vector3.back, 200*UnityEngine.Time.deltaTime);
  }

  public void initLoadingView() {
    if (!gameObject.activeSelf) {
        NPanelManager.showPanel(self);
    }
  }

  private void invokeCloseView() {
    closeRLoadView();
  } 

  public void closeRLoadView() {
    
    if (gameObject.activeSelf) {
        CancelInvoke();
        NPanelManager.hidePanel(self);
    }
  }
}
