// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): AdSize, AdRequest with its
// Builder, InterstitialAd and AdFailedToLoadEventArgs, as far as the game refers to them.
using System;

namespace GoogleMobileAds.Api {
	public class AdSize {
		public static readonly AdSize Banner = new AdSize(320, 50);

		int width, height;

		AdSize(int width, int height) {
			this.width = width;
			this.height = height;
		}

		public override string ToString() {
			return width + "x" + height;
		}
	}

	public class AdRequest {
		AdRequest() { }

		public class Builder {
			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd { }

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}
}
