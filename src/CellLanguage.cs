/*
 * Shows one language choice and passes taps to its callback. Type 0 shows the English localized
 * name and the first flag image; any other type shows the Chinese name and the second image.
 */
using UnityEngine;
using Database;

/**
 * 英雄 变身 选择语言 cell
 */ 


public class CellLanguage : UIEventListener {

	public UILabel languLab;
	public UISprite languSpr;
	private int _languageType = 1;
	private CallbackWithParam exceFunOnClick;


	void OnClick(){
		if(exceFunOnClick != null)
			exceFunOnClick(this);
	}

	public int languageType{
		get{
			return _languageType;
		}set{
			_languageType = value;
		}
	}


	public void initCellLanguageView(int LanguageType,CallbackWithParam exceFunWhenClick){
		languageType = LanguageType;
		exceFunOnClick = exceFunWhenClick;
		refreshLanguage();
	}

	public void refreshLanguage(){
		// Both options read the same text entry and take its EN or CN field.
		Text t = data.DTexts.getByTID("TID_LANGUAGE_LOCALIZED_NAME");
		string name = string.Empty;
		string img = string.Empty;
		switch(languageType){
		case 0:
			name = t.EN;
			img = (string)UIPSet.langImgs[0];
			break;
		default:
			name = t.CN;
			img = (string)UIPSet.langImgs[1];
			break;
		}
		
		languLab.text = name;
		UIDataUtil.setUIImgAutoScale(languSpr,img);
	}

}
