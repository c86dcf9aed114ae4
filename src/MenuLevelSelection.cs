/*
 * Shows ten level buttons, unlocked up to one past the stored level, with a row of Play Store,
 * Back and More Games below. Each button loads the scene named Level plus its number.
 */
using UnityEngine;

public class MenuLevelSelection : Menu {

	public Texture2D lockedLevel; 
	public Texture2D level; 

	public override void Start () {
		base.Start();
		lockedLevel = Resources.Load("LockedLevel",typeof(Texture2D)) as Texture2D;
		level = Resources.Load("Level",typeof(Texture2D)) as Texture2D;
	}


	public override void OnGUI(){
		
		base.OnGUI();
		
		if (util.loading){
			return;
		}

		GUI.skin.label.fontSize=(int)(0.045f*Screen.width);
		
		// Truncated to int; at 1280 wide this is 364.
		int relXP = (int)(relWidth*2.85f);
		int relYP = relHeight;
		// An unset key gives 0, so only level 1 is open. A stored 3 opens levels 1 to 4.
		int maxUnlocked = PlayerPrefs.GetInt("level")+1;
		
		Rect r = new Rect(relXP,relYP,relWidth,relWidth);
		GUI.skin.button.fontSize=(int)(0.045f*Screen.width);
		
		for (int i=1;i<=10;i++){
			
			if (i==1||maxUnlocked>=i){
				GUI.DrawTexture(r,level);
				DrawOutline(r,""+i);
				if (GUI.Button(r,""+i)){
					Utility.instance.LoadLevel("Level "+i);
				}
			}else{
				GUI.DrawTexture(r,lockedLevel);
				
				// Disabled GUI controls are greyed out and ignore clicks, so this LoadLevel does
				// not run while the level is locked.
				GUI.enabled = false;
				DrawOutline(r,""+i);
				if (GUI.Button(r,""+i)){
					Utility.instance.LoadLevel("Level "+i);
				}
				// Re-enables GUI for the controls that follow.
				GUI.enabled = true;
			}
			r.x+=(int)(relWidth*1.1f);
			// Wraps to a new row once x reaches 70% of the width. At 1280 wide: 364, 504, 644,
			// 784, then 924 wraps, which gives rows of four.
			if (r.x>=relWidth*7){
				r.x=relXP;
				// Ten buttons in rows of four fill rows at y equal to 1, 3 and 5 times relHeight,
				// all above the bottom row.
				r.y+=relHeight*2;
			}
			
		}

		GUI.skin.label.fontSize=(int)(fontSize*Screen.width);
		GUI.skin.button.fontSize=(int)(fontSize*Screen.width);
		
		// The bottom buttons start at 20%, 40% and 60% of width, at 73% of height.
		r.x=relWidth*2f;
		r.y=relHeight*7.3f;
		
		r.width=buttonWidth;
		r.height=buttonHeight;
		
		PlayStoreButton(r);

		r.x+=relWidth*2;
		BackButton(r);

		r.x+=relWidth*2;
		MoreGamesButton(r);

	}
}
