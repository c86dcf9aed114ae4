/*
 * Shown after a crash. It draws a large outlined yellow Crashed title, then Retry at y, More Games
 * at y+s, Main Menu at y+2s and Play Store at y+3s.
 */
using UnityEngine;

public class MenuGameOver : Menu {

	public override void OnGUI(){
		
		base.OnGUI();
		
		if (util.loading){
			return;
		}

		GUI.skin.button.fontSize=(int)(0.04f*Screen.width);
		GUI.skin.label.fontSize=(int)(0.07f*Screen.width);
		
		float x = relWidth*3;
		float y = util.minY+relHeight*1;
		
		Rect r= new Rect(x,y,relWidth*4,relHeight*1.5f);
	
		DrawOutline(r,"Crashed");
		gS.label.normal.textColor =Color.yellow;
		GUI.Label(r,"Crashed");
		gS.label.normal.textColor =Color.black;

		GUI.skin.label.fontSize=(int)(fontSize*Screen.width);
		GUI.skin.button.fontSize=(int)(fontSize*Screen.width);

		r.x=relWidth*4;
		r.y=util.minY+relHeight*3f;
		
		r.width=buttonWidth;
		r.height=buttonHeight;
		RetryButton(r);
		
		r.y+=buttonSpacing*2;
		MainMenuButton(r);

		r.y-=buttonSpacing;
		MoreGamesButton(r);

		r.y+=buttonSpacing*2;
		PlayStoreButton(r);
	}
}
