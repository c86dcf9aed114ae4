// Stand-in for an ad network's banner, not the network: it only keeps whether the banner is up
// and its height. Nothing is fetched or drawn.
public static class AdBanner {

	public static bool shown;
	public static int height = 50;

	public static void Show () {
		shown = true;
	}

	public static void Hide () {
		shown = false;
	}
}
