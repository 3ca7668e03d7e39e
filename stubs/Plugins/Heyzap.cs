// Stand-in for the Heyzap ad SDK: ads are always fetched at once and "shown" with no display.
namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		/// <summary>
		/// An empty body in this stub, unlike the Heyzap SDK, whose Start sets up its ad service
		/// for the publisher id.
		/// </summary>
		public static void Start(string publisherId, int flags)
		{
		}
	}

	/// <summary>Rewarded video ads; showing one reports show, incentivized_result_complete and hide.</summary>
	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		private static bool s_Available;
		private static AdDisplayListener s_Listener;

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			s_Listener = listener;
		}

		public static void Fetch()
		{
			s_Available = true;
		}

		public static bool IsAvailable()
		{
			return s_Available;
		}

		public static void Show()
		{
			if (!s_Available)
				return;
			s_Available = false;
			if (s_Listener != null)
			{
				s_Listener("show", string.Empty);
				s_Listener("incentivized_result_complete", string.Empty);
				s_Listener("hide", string.Empty);
			}
		}
	}

	public static class HZInterstitialAd
	{
		private static bool s_Available;

		public static void Fetch()
		{
			s_Available = true;
		}

		public static bool IsAvailable()
		{
			return s_Available;
		}

		public static void Show()
		{
			s_Available = false;
		}
	}

	public static class HZBannerAd
	{
		public delegate void AdDisplayListener(string state, string tag);

		private static AdDisplayListener s_Listener;

		public static void SetDisplayListener(AdDisplayListener listener)
		{
			s_Listener = listener;
		}
	}
}
