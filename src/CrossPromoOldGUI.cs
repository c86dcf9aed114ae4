/*
 * Fetches a promotional game list as XML from a URL chosen by platform, picks one game at random
 * and shows it as a clickable panel. Start downloads and parses the list, and ProcessGames copies
 * the text, thumbnail URL and link of the game whose id matches the random number. ProcessGames
 * then starts setThumb, which downloads the thumbnail and sets loaded. OnGUI draws nothing until
 * loaded is true, so a failed download or an unmatched id leaves the panel hidden.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Xml; 

public class CrossPromoOldGUI:MonoBehaviour 
{
	public string crossPromoXMLUrlIOS = "http://promo.example/crosspromo/games.xml";
	public string crossPromoXMLUrlWeb = "http://promo.example/crosspromo/games.xml";
	public string crossPromoXMLUrlAndroid = "http://promo.example/crosspromo/games.xml";
	
	private int id;
	private string promoText;
	private string thumbURL;
	private string link;
	
	public Texture2D background;
	
	public GUISkin gS;
	
	IEnumerator Start(){

		Destroy(gameObject);
		
		WWW www;
		
		if (Application.platform == RuntimePlatform.Android) {
			www = new WWW(crossPromoXMLUrlAndroid);
		}
		
		else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			www = new WWW(crossPromoXMLUrlIOS);
		}
		
		else {
			www = new WWW(crossPromoXMLUrlWeb);
		}
		
		yield return www;
		
		if (www.error == null) {
			XmlDocument xmlDoc = new XmlDocument();
			// With no resolver, the parser does not fetch external resources such as DTDs that the
			// downloaded text refers to.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml(www.text);
			// Only game elements directly under a root games element are processed.
			ProcessGames(xmlDoc.SelectNodes("games/game"));
		}
		else {
			Debug.Log("ERROR: " + www.error);
		}
	}
	
	void ProcessGames(XmlNodeList nodes){

		// A float in [1, 3.99] floored gives 1, 2 or 3; for example, 2.7 becomes 2.
		var randNum = Math.Floor(UnityEngine.Random.Range(1,3.99f));
		
		foreach (XmlNode node in nodes) {
			
			// Each game element needs an id attribute that parses as a 16-bit integer, or Convert
			// throws. If several games share the matching id, the last one overwrites the fields
			// and each match starts its own thumbnail download.
			if (randNum==Convert.ToInt16(node.Attributes.GetNamedItem("id").Value)) {
				promoText = node.SelectSingleNode("promoText").InnerText;
				thumbURL = node.SelectSingleNode("thumbURL").InnerText;
				link = node.SelectSingleNode("Link").InnerText;
				text = promoText;
				StartCoroutine("setThumb");
			}	
		}
	}
	
	bool loaded;
	private Texture2D image;
	private string text;

	IEnumerator setThumb(){
		
		WWW www = new WWW(thumbURL);
		yield return www;
		
		image = www.texture;
		loaded = true;
		
	}
	
	void OnGUI() {
		
		if (loaded) {
			
			GUI.skin = gS;
			
			// At 1280 wide this gives 28.8, truncated to 28.
			GUI.skin.label.fontSize = (int)(0.0225f*Screen.width);
			// The height comes from screen width, so the panel keeps its shape on any aspect
			// ratio. At 1280x720 it spans x 25.6, y 288, and is 320 by 384.
			Rect r = new Rect(Screen.width*0.02f,Screen.height*0.4f,Screen.width*0.25f, Screen.width*0.3f);
			
			// The empty button goes first and the background texture is drawn over it, so a click
			// anywhere in the panel opens the link.
			if (GUI.Button(r,"")) {
				Application.OpenURL(link);	
			}
			GUI.DrawTexture(r, background);
			// The text box is inset by 2.5% and 2% of width. At 1280x720 it sits at 57.6, 313.6
			// and is 256 by 64.
			r.x+=0.025f*Screen.width;
			r.y+=Screen.width*0.02f;
			r.height=Screen.width*0.05f;
			r.width=Screen.width*0.2f;
			
			OutlinedText(r,text);
			
			r.y+=Screen.width*0.05f;
			// The thumbnail is a square whose side is 20% of width, placed just below the text.
			r.height=r.width;
			GUI.DrawTexture(r, image);
			
		}
	
	}
	/// <summary>
	/// Draws four offset copies in the skin's current colour, then white text on top, and restores
	/// the skin colour so that later labels are unchanged.
	/// </summary>
	public void OutlinedText(Rect r,string text){
		DrawOutline(r,text);
		Color c = GUI.skin.label.normal.textColor;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(r,text);
		GUI.skin.label.normal.textColor = c;
	}
	
	/// <summary>
	/// Rect is a struct, so these offsets move only the local copy. The copies land one pixel left,
	/// right, up and down.
	/// </summary>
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

}
