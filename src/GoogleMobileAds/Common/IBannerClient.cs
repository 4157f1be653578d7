/*
 * Defines the banner operations a platform client implements: create a view for an ad unit, size
 * and screen position, load it with a request, then show, hide or destroy it, while five events
 * report load, failure, opening, closing and leaving the app.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IBannerClient
    {
        // 배너 로드하기 전에 이벤트 핸들러 등록을 하자.
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        // 보이기
        void ShowBannerView();

        // 숨기기
        void HideBannerView();

        void DestroyBannerView();
    }
}
