using UnityEngine;
using UnityEngine.UI;

//This handles the Hue Change UI thing
public class SliderScript : MonoBehaviour {
	//The Material we're changing
	public Material m;
	//The slider we're using
	public Slider s;
	public Slider s2;

	///Just checks if we should deactivate the slider if the Fancy Color Unlock is not available
	void Start () {
		// On levels that are multiples of 3 or 5 the slider is hidden unless the theme is 7 to 10;
		// for example level 15 with theme 2 hides it.
		if (LevelData.levelNumber % 3 == 0 || LevelData.levelNumber % 5 == 0) {
			if(LevelData.themeNumber != 7 && 
				LevelData.themeNumber != 8 && 
				LevelData.themeNumber != 9 && 
				LevelData.themeNumber != 10) {
				s.gameObject.SetActive(false);
			}
		}
	}

	//Unused
	void ChangeColor(){

	}
	//The function that the slider is calling
	public void OnValueChanged(){
		// m is null until something is picked, so moving the slider before that does nothing.
		if(m != null){
			m.SetFloat("_HueShift", s.value);
		}
	}
}
