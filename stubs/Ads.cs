// Stand-ins for the ad SDKs (Unity Ads, Heyzap, AdMob): no ad is ready unless a test says so.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool ready;
		public static bool IsReady() => ready;
		public static void Show() => System.Console.WriteLine("Unity ad shown");
	}
}

namespace Heyzap {
	public static class HZInterstitialAd {
		public static bool available;
		public static bool IsAvailable() => available;
		public static void fetch() { }
		public static void show() => System.Console.WriteLine("Heyzap ad shown");
	}
}

namespace admob {
	public class Admob {
		static Admob instance = new Admob();
		public static Admob Instance() => instance;
		public void removeNativeBanner(string name) => System.Console.WriteLine("Native banner " + name + " removed");
	}
}
