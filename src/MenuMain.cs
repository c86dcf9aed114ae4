/*
 * Start screen, which also hides the banner through Utility. The showCredit flag switches between
 * two views. One shows the logo, a small Credits button and the Play, More Games and Play Store
 * stack. The other shows the credit image, attribution buttons that open their pages, and Back.
 */
using UnityEngine;

public class MenuMain : Menu {

	
	private bool showCredit;
	
	private Texture2D credit;
	
	public override void Start () {
		base.Start();
		credit = Resources.Load("Credit",typeof(Texture2D)) as Texture2D;
		util.HideBanner();
	}

	public override void OnGUI(){
		base.OnGUI();
		
		if (util.loading){
			return;
		}

		if (!showCredit){
			GUI.DrawTexture(new Rect(relWidth*1.5f, relHeight*1,relWidth*7,relWidth*1.58f),logo);
		
			GUI.skin.label.fontSize=(int)(0.02f*Screen.width);
			GUI.skin.button.fontSize=(int)(0.02f*Screen.width);
			// A half-size button whose right and bottom edges meet the screen edges.
			Rect r = new Rect(Screen.width-buttonWidth/2,Screen.height-buttonHeight/2,buttonWidth/2,buttonHeight/2);
			GUI.DrawTexture(r,button);
			DrawOutline(r,"Credits");
			if (GUI.Button(r,"Credits")){
				showCredit=true;
			}
			
			// Resets colour and font sizes on the shared skin before the main buttons.
			GUI.skin.label.normal.textColor = UnityEngine.Color.black;
			GUI.skin.label.fontSize=(int)(fontSize*Screen.width);
			GUI.skin.button.fontSize=(int)(fontSize*Screen.width);

			float x = relWidth*2;
			float y = relHeight*4.5f;
			
			r = new Rect(x,y,buttonWidth,buttonHeight);
			
			PlayButton(r);
			
			// These buttons are stacked one spacing apart.
			r.y+=buttonSpacing;
			MoreGamesButton(r);
			
			r.y+=buttonSpacing;
			PlayStoreButton(r);

		}else{

			// Its height comes from width, so the credit image keeps its shape.
			Rect r = new Rect(relWidth*2,relHeight*1,relWidth*6,relWidth*4.19f);
			GUI.DrawTexture(r,credit);
			
			r= new Rect(relWidth*2,relHeight*1.1f,relWidth*6,relHeight);
			GUI.skin.label.alignment=TextAnchor.UpperCenter;
			DrawOutline(r,"Music by:");
			
			GUI.skin.label.normal.textColor = Color.white;
			GUI.Label(r,"Music by:");
			GUI.skin.label.normal.textColor = Color.black;

			// Alignment persists on the shared skin, so it is set back to MiddleCenter after the
			// heading.
			GUI.skin.label.alignment=TextAnchor.MiddleCenter;
			r= new Rect(relWidth*2.25f,relHeight*2.5f,buttonWidth*2.75f,buttonHeight*2);
			GUI.DrawTexture(r,button);
			DrawOutline(r,"Ashton Manor - Kevin MacLeod\nwww.incompetech.com");
			if (GUI.Button(r,"Ashton Manor - Kevin MacLeod\nwww.incompetech.com")){
				Application.OpenURL("http://incompetech.com");
			}
			
			r= new Rect(relWidth*2.25f,relHeight*5f,buttonWidth*2.75f,buttonHeight*2);
			GUI.DrawTexture(r,button);
			DrawOutline(r,"Licensed under Creative Commons: \nBy Attribution 3.0");
			if (GUI.Button(r,"Licensed under Creative Commons: \nBy Attribution 3.0")){
				Application.OpenURL("http://creativecommons.org/licenses/by/3.0/");
			}
			r = new Rect(relWidth*4,relHeight*8,buttonWidth,buttonHeight);
			GUI.DrawTexture(r,button);
			DrawOutline(r,"Back");
			if (GUI.Button(r,"Back")){
				showCredit=false;
			}
			
		}
		
	}

}
