/*
 * Sizes this object's UISprite, else its UITexture, else its local scale, once in Awake so it
 * covers the screen in UI units, with _width and _height as percentages.
 */
using UnityEngine;

public class fcUIFullScreenSize : MonoBehaviour {
	public int _width = 100;
	public int _height = 100;
	void Awake () {
		float calc_width = fcUIManager.UI_SCREEN_WIDTH / Screen.width;
		float calc_height = fcUIManager.UI_SCREEN_HEIGHT / Screen.height;
		
		if (_width != 0)
		{
			calc_width *= (float)_width * 0.01f;
		}
		if (_height != 0)
		{
			calc_height *= (float)_height * 0.01f;
		}
		
		// The larger factor wins so both axes are covered: factors 2 and 3 give 3, sizing a 640 by
		// 360 screen to 1920 by 1080. A percentage of 0 acts like 100.
		float ratio = calc_width > calc_height ? calc_width : calc_height;
		int size_width = (int)(Screen.width * ratio);
		int size_height = (int)(Screen.height * ratio);
		
		UISprite sprite = gameObject.GetComponent<UISprite>();
		if (sprite != null)
		{
			sprite.SetDimensions(size_width, size_height);
			return;	
		}

		UITexture target = gameObject.GetComponent<UITexture>();
		if (target != null)
		{
			target.SetDimensions(size_width, size_height);
			return;	
		}
		
		gameObject.transform.localScale = new Vector3(size_width, size_height, 1) ;

	}
}
