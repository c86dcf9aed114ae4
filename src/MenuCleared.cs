/*
 * Shown after a level is cleared. It draws a title, then Next Level unless this is the last scene
 * in the build, then Main Menu, More Games and Play Store in fixed slots below.
 */
using UnityEngine;

public class MenuCleared : Menu {
	


	public override void OnGUI(){

		base.OnGUI();
		
		if (util.loading){
			return;
		}

		string s;

		float x = relWidth*4;
		float y = util.minY+relHeight*3;
		
		Rect r = new Rect(x,y,buttonWidth,buttonHeight);
		
		// For example, with 11 scenes the one at index 10 has no next level and shows the
		// all-levels title.
		if (Application.loadedLevel<Application.levelCount-1){
			GUI.DrawTexture(r,button);
			
			DrawOutline(r,"Next Level");
			
			if (GUI.Button(r,"Next Level")){
				Destroy(this);
				Utility.instance.LoadLevel(Application.loadedLevel+1);
			}
			r.y+=buttonSpacing*2;
			// The slots are Next Level at y, More Games at y+s, Main Menu at y+2s and Play Store
			// at y+3s.
			MainMenuButton(r);
			s="Cleared Level "+Application.loadedLevel;
			}else{
			// Without Next Level, Main Menu moves up to y. The r.y step keeps More Games and Play
			// Store in their usual slots.
			MainMenuButton(r);
			r.y+=buttonSpacing*2;
			s= "Cleared All Levels";

		}

		GUI.skin.label.fontSize = (int)(0.05f*Screen.width);
		DrawOutline(new Rect(relWidth*1.5f,util.minY+relHeight*1f,relWidth*7,relHeight*1.5f),s);
		// The outline above used the skin's black, so yellow text sits on a black outline. Black
		// is restored because the skin is shared.
		gS.label.normal.textColor =Color.yellow;
		GUI.Label(new Rect(relWidth*1.5f,util.minY+relHeight*1f,relWidth*7,relHeight*1.5f),s);
		gS.label.normal.textColor =Color.black;

		GUI.skin.label.fontSize=(int)(fontSize*Screen.width);
		GUI.skin.button.fontSize=(int)(fontSize*Screen.width);

		r.y-=buttonSpacing;
		MoreGamesButton(r);
		
		r.y+=buttonSpacing*2;
		PlayStoreButton(r);
	}


}
