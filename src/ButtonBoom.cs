/*
 * Turns a GUITexture into an on-screen button that calls PlayerControler.Instance.InitBoom while
 * the player is alive and no dialog is shown. Its inset is rescaled at start from a 610-pixel
 * design width. Presses arrive both as EasyTouch simple taps on this object and as raw touches
 * polled in Update that begin inside the texture.
 */
using UnityEngine;

public class ButtonBoom : MonoBehaviour {
	
	GUITexture guiTexture;
	Rect size;
	float ratio = 0;
	private float origW = 610;
	private float origH = 610;
	// Use this for initialization
	void Start () {
		guiTexture = GetComponent<GUITexture> ();
		ratio = 3.0f * Screen.width / (4.0f * Screen.height);
		size = guiTexture.pixelInset;
		// Example: on a 1220-pixel-wide screen the factor is 2, so an inset at 10,20 sized 100x50
		// becomes 20,40 sized 200x100.
		float x_ratio = Screen.width / origW;
		float y_ratio = Screen.width / origW;
		size.x *= x_ratio;
		size.y *= y_ratio;
		size.width *= x_ratio;
		size.height *= y_ratio;
		guiTexture.pixelInset = size;
	}

	void OnEnable()
	{
		// Subscribe to simple tap gestures
		EasyTouch.On_SimpleTap += On_SimpleTap;
	}
	
	void OnDisable()
	{
		EasyTouch.On_SimpleTap -= On_SimpleTap;
	}
	
	void On_SimpleTap(Gesture gesture)
	{
		if (gesture.pickObject == this.gameObject) {
			if(GameContext.playerDie == false && GameContext.isShowDialog == false){
				PlayerControler.Instance.InitBoom();
			}
		}
	}
	
	void Update () {
		
		if(Input.touchCount>0||Input.GetMouseButtonUp(0)){
			foreach (var t in Input.touches) {
				if(guiTexture.HitTest(t.position)){
					if(t.phase == TouchPhase.Began){
						if(GameContext.playerDie == false && GameContext.isShowDialog == false){
							PlayerControler.Instance.InitBoom();
						}
					}
					if(t.phase == TouchPhase.Ended){
					}
				}
			}
		}
		
	}
}
