/*
 * Pauses the game while it shows the control keys. Start sets timeScale to 0, and the Start button
 * sets it back to 1 and removes this menu.
 */
using UnityEngine;

public class MenuControls : Menu {
	
	public Texture2D credit;
	public Texture2D left;
	public Texture2D right;

	public override void Start () {
		base.Start();
		// With timeScale at 0, physics stops, and LeftRight stops reading touches and stops
		// drawing.
		Time.timeScale=0;
	}

	void Update(){

	}
	
	void OnGUI(){
		base.OnGUI();

		Rect r= new Rect(relWidth*4,relHeight*1.1f,relWidth*2,relHeight);
		GUI.DrawTexture(r,button);
		DrawOutline(r,"Controls: ");
		// White text over the black outline; the reset keeps the shared skin black for other
		// menus.
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(r,"Controls:");
		GUI.skin.label.normal.textColor = Color.black;
		// At 1280x720 this box is at 288, 216 and is 704 by 184.32.
		r= new Rect(relWidth*2.25f,relHeight*3,buttonWidth*2.75f,buttonHeight*2);
		GUI.DrawTexture(r,button);
		DrawOutline(r,"A,D or Left,Right - Rotate left,right\n Q,E - Move left,right\nW,S or Up,Down - Move forward,back\n Shift,Ctrl - Move up,down");
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(r,"A,D or Left,Right - Rotate left,right\n Q,E - Move left,right\nW,S or Up,Down - Move forward,back\n Shift,Ctrl - Move up,down");
		GUI.skin.label.normal.textColor = Color.black;
		r = new Rect(relWidth*4,relHeight*8,buttonWidth,buttonHeight);
		GUI.DrawTexture(r,button);
		DrawOutline(r,"Start");
		if (GUI.Button(r,"Start")){
			Time.timeScale =1;
			Destroy(this);
		}
	}
}
