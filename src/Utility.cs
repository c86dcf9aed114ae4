using UnityEngine;

/// <summary>
/// Lives on the persistent music object: loads scenes with the loading flag set, and shows the ad
/// banner in levels, keeping its height in minY so the end menus start below it.
/// </summary>
public class Utility : MonoBehaviour {

	public static Utility instance;

	public bool loading;
	public float minY;

	void Awake () {
		instance=this;
	}

	public void LoadLevel (string name) {
		loading=true;
		Application.LoadLevel(name);
	}

	public void LoadLevel (int level) {
		loading=true;
		Application.LoadLevel(level);
	}

	void OnLevelWasLoaded (int level) {
		loading=false;
		AdBanner.Show();
		minY=AdBanner.height;
	}

	public void HideBanner () {
		AdBanner.Hide();
		minY=0;
	}
}
