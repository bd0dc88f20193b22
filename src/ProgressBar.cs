/*
 * Wraps an NGUI slider so callers can set its fill value and colour mode and toggle its
 * visibility.
 */
using UnityEngine;
using Database;

public class ProgressBar : MonoBehaviour {

	public UISlider slider;
	public UISliderColors sliderColors;
	public UISlicedSprite slicedSprite;

	public void init(int i,float f) {
		if(slider==null||sliderColors==null||slicedSprite==null) {
			return;
		}
		if(!slider.enabled) {
			slider.enabled=true;
		}
		// Mode 0 lets the slider colours drive the tint and mode 1 fixes it green; other values
		// keep the current tint.
		switch(i) {
		case 0:
			if(!sliderColors.enabled) {
				sliderColors.enabled=true;
			}
			break;
		case 1:
			if(sliderColors.enabled) {
				sliderColors.enabled=false;
			}
			if(slicedSprite.color!=Color.green) {
				slicedSprite.color=Color.green;
			}
			break;
		}
		slider.sliderValue=f;
	}

	public void show() {
		if(!this.gameObject.activeSelf) {
			this.gameObject.SetActive(true);
		}
	}

	public void hide() {
		if(this.gameObject.activeSelf) {
			this.gameObject.SetActive(false);
		}
	}
}
