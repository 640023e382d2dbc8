// Stand-in for the ad service: there is no ad network here, so Show records and prints that an ad
// was shown.
using System;

public static class Ads {
	public static int shown;

	public static void Show() {
		shown++;
		Console.WriteLine("[ad shown]");
	}
}
