// Stand-in for the AdMob ad service's plugin: it shows no ads, and only records that the game stopped them.
public class AdMob {
	public static bool stopped;

	public static void StopAdMob() { stopped = true; }
}
