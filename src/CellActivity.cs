/*
 * Shows one activity as a selectable list cell. initCellView fills the title and icon from the
 * activity's record and stores a click callback, and OnClick passes this cell to that callback.
 * changeChooseState flips the selection, and refreshView greys the background while the cell is
 * chosen.
 */
using System;

public class CellActivity : UIEventListener
{
	public UILabel titLab;
	public UISprite bgSpr;
	public UISprite wtSpr;
	public StActivity activity;
	private bool _isChoosed = false;
	public CellActivity()
	{
	}
	
	private void OnEnable()
	{
		refreshView();
	}
	
	private void OnClick()
	{
		if (clickExce != null) {
			clickExce(this);
		}
	}
	
	public bool isChoosed {
		get {
			return _isChoosed;
		}
		set {
			_isChoosed = value;
		}
	}
	
	private CallbackWithParam clickExce;
	public void initCellView(CallbackWithParam ExceFunClick)
	{
		// With no activity the cell hides itself and stores no callback, so clicks do nothing.
		if (activity == null) {
			gameObject.SetActive(false);return;
		}
		Database.Huodong ent = activity.getHD();
		titLab.text = data.DTexts.getStrByTid(ent.TID);
		if (string.Empty.Equals(ent.IOCN)) {
			wtSpr.gameObject.SetActive(false);
		} else {
			UIDataUtil.setUIImgAutoScale(wtSpr, ent.IOCN, 0, 0);
		}
		refreshView();
		clickExce = ExceFunClick;
	}
	
	private void refreshView()
	{
		if (isChoosed) {
			bgSpr.color = Utl.newColor(162, 162, 162);
		} else {
			bgSpr.color = Utl.newColor(255, 255, 255);
		}
	}
	
	public void changeChooseState()
	{
		isChoosed = !isChoosed;
		refreshView();
	}
}
