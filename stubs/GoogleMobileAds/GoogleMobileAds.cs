// Stand-in for the Google Mobile Ads plugin: BannerView and InterstitialAd get their clients from
// src's GoogleMobileAdsClientFactory; loading succeeds, showing and hiding print, and an
// interstitial shows once, then must be loaded again.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
	public interface IAdListener {}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest {
		public class Builder {
			public AdRequest Build(){ return new AdRequest(); }
		}
	}

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public class BannerView : IAdListener {
		IGoogleMobileAdsBannerClient client;
		public BannerView(string ad_unit_id, AdSize size, AdPosition position){
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(this);
			client.CreateBannerView(ad_unit_id, size, position);
		}
		public void LoadAd(AdRequest request){ client.LoadAd(request); }
		public void Show(){ client.ShowBannerView(); }
		public void Hide(){ client.HideBannerView(); }
	}

	public class InterstitialAd : IAdListener {
		IGoogleMobileAdsInterstitialClient client;
		public InterstitialAd(string ad_unit_id){
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsInterstitialClient(this);
			client.CreateInterstitialAd(ad_unit_id);
		}
		public void LoadAd(AdRequest request){ client.LoadAd(request); }
		public bool IsLoaded(){ return client.IsLoaded(); }
		public void Show(){ client.ShowInterstitial(); }
	}
}

namespace GoogleMobileAds.Android
{
	using GoogleMobileAds.Api;

	internal class AndroidBannerClient : IGoogleMobileAdsBannerClient {
		string ad_unit_id;
		public AndroidBannerClient(IAdListener listener){}
		public void CreateBannerView(string ad_unit_id, AdSize size, AdPosition position){ this.ad_unit_id = ad_unit_id; }
		public void LoadAd(AdRequest request){ Console.WriteLine("[ads] banner " + ad_unit_id + " loaded"); }
		public void ShowBannerView(){ Console.WriteLine("[ads] banner shown"); }
		public void HideBannerView(){ Console.WriteLine("[ads] banner hidden"); }
		public void DestroyBannerView(){}
	}

	internal class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient {
		string ad_unit_id;
		bool loaded;
		public AndroidInterstitialClient(IAdListener listener){}
		public void CreateInterstitialAd(string ad_unit_id){ this.ad_unit_id = ad_unit_id; }
		public void LoadAd(AdRequest request){
			// Loading is complete as soon as LoadAd returns. The real plugin loads in the
			// background, so IsLoaded stays false until the ad arrives or the load fails.
			loaded = true;
			Console.WriteLine("[ads] interstitial " + ad_unit_id + " loaded");
		}
		public bool IsLoaded(){ return loaded; }
		public void ShowInterstitial(){
			loaded = false;
			Console.WriteLine("[ads] interstitial shown");
		}
		public void DestroyInterstitial(){ loaded = false; }
	}
}
