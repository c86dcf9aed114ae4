/*
 * Serves as the base for every menu screen. Start loads the skin and textures from Resources and
 * reuses or creates the persistent music object, whose Utility supplies loading state and scene
 * loading. OnGUI recomputes layout units from screen size each frame. It returns early while
 * loading, and subclasses repeat that check because the return does not stop them. Navigation
 * helpers destroy the current menu component, then load a scene or add another menu to the same
 * GameObject.
 */
using UnityEngine;

public abstract class Menu : MonoBehaviour {

	public  GameObject musicP;

	public  GUISkin gS;
	public  Texture2D googlePlayImage;
	public string playStoreLink;
	
	public Texture2D logo;
	
	public Texture2D gameIcon;
	public string gameLink;
	
	public Texture2D button;

	public bool amazon;

	public float fontSize;
	
	public Utility util;


	public int relWidth;
	public int relHeight;
	public float buttonWidth;
	public float buttonHeight;
	public float buttonSpacing;

	
	public virtual void Start(){

		gS = Resources.Load("TP",typeof(GUISkin)) as GUISkin;
		googlePlayImage = Resources.Load("ButtonGPlay",typeof(Texture2D)) as Texture2D;
		logo = Resources.Load("Logo",typeof(Texture2D)) as Texture2D;
		button = Resources.Load("Button",typeof(Texture2D)) as Texture2D;

		playStoreLink= "https://play.google.com/store/apps/details?id=com.ZalneTor.DroneFlyingSim2";
		
		// Instantiate names copies with a (Clone) suffix, so finding this means an earlier scene
		// already created it. DontDestroyOnLoad keeps that single copy across scene loads.
		GameObject go = GameObject.Find("Music(Clone)");
		
		if (go==null){
			musicP = Resources.Load("Music",typeof(GameObject)) as GameObject;
			go = Instantiate(musicP,Vector3.zero,Quaternion.identity) as GameObject;
			DontDestroyOnLoad(go);
		}
		
		util = go.GetComponent<Utility>();

		// The integer Range excludes its maximum, giving 1 to 3. The same number names the icon
		// resource.
		int num = UnityEngine.Random.Range(1,4);
		switch (num){
		case 1:
			gameLink = "market://details?id=com.ZalneTor.GarageParking";
			break;
		case 2:
			gameLink = "market://details?id=com.ZalneTor.RCCarParking2";
			break;
		case 3:
			gameLink = "market://details?id=com.ZalneTor.TrafficSmash";
			break;
		}
		gameIcon = Resources.Load(num+"",typeof(Texture2D)) as Texture2D;

		// This requires a MuteButton on the music object.
		amazon = GameObject.Find("Music(Clone)").GetComponent<MuteButton>().amazonAppStore;

		fontSize = 0.02f;
	}

	public virtual void OnGUI (){
		if (util.loading){
			return;
		}
		GUI.skin =gS;

		// These font sizes change the shared skin asset, so subclasses that enlarge them set them
		// back to fontSize times width.
		GUI.skin.button.fontSize=(int)(fontSize*Screen.width);
		GUI.skin.label.fontSize=(int)(fontSize*Screen.width);

		// At 1280x720, relWidth is 128 and relHeight is 72. Button size is 256 by 92.16, and
		// spacing is 100.8.
		relWidth = (int)(Screen.width*0.1f);
		relHeight = (int)(Screen.height*0.1f);
		
		buttonWidth = relWidth*2;
		buttonHeight = relWidth*0.72f;
		buttonSpacing = relHeight*1.4f;

	}

	public void DrawOutline(Rect r, string text)	{ 
		int width = 1;
		r.x -= width;
		GUI.Label(r, text);
		r.x += width * 2;
		GUI.Label(r, text);	
		r.x -= width;
		r.y -= width;
		GUI.Label(r, text);
		r.y += width * 2;
		GUI.Label(r, text);
	}
	
	public void DrawFreeGame(Rect r){
	}
	
	public void MoreGamesButton(Rect r){
		
		if (!amazon){
			GUI.DrawTexture(r,button);
			DrawOutline(r,"More Games");
			// The button draws its label over the outline drawn just before it. It returns true in
			// the frame the click lands.
			if (GUI.Button(r,"More Games")){
				Application.OpenURL("http://zalnetor.example/");
			}
		}

	}
	
	public void PlayStoreButton(Rect r){
		GUI.DrawTexture(r,googlePlayImage);
		if (GUI.Button(r,"")){
			Application.OpenURL(playStoreLink);	
		}
	}
	
	public void MainMenuButton(Rect r){
		GUI.DrawTexture(r,button);
		DrawOutline(r,"Main Menu");
		if (GUI.Button(r,"Main Menu")){
			// Destroy is deferred to the end of the frame, so this menu disappears as the load
			// begins.
			Destroy(this);
			Utility.instance.LoadLevel("MainMenu");
		}
	}
	
	public void RetryButton(Rect r){
		GUI.DrawTexture(r,button);
		DrawOutline(r,"Retry");
		if (GUI.Button(r,"Retry")){
			Destroy(this);
			Utility.instance.LoadLevel(Application.loadedLevel);
		}
	}
	
	public void PlayButton(Rect r){
		GUI.DrawTexture(r,button);
			DrawOutline(r,"Play");
		if (GUI.Button(r,"Play")){
			Destroy(this);
			gameObject.AddComponent<MenuLevelSelection>();
		}
	}
	
	public void QuitButton(Rect r){
		GUI.DrawTexture(r,button);
			DrawOutline(r,"Quit");
		if (GUI.Button(r,"Quit")){
			Application.Quit();
		}
	}

	public void BackButton(Rect r){
		GUI.DrawTexture(r,button);
		DrawOutline(r,"Back");
		if (GUI.Button(r,"Back")){
			Destroy(this);
			gameObject.AddComponent<MenuMain>();
		}
	}


}
