// Stand-in for the ad service (GoogleMobileAds and the ad manager package), not its code: it shows
// nothing and prints what would show. It keeps the count of interstitial tries; no reward video is
// loaded unless a test's own call loads one.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }
}

public class AdManager : MonoBehaviour
{
	public static AdManager Instance { get; private set; }

	internal int tryShowInsertAdTimes;
	internal readonly InsertTypeAdHub insertTypeAdHub = new InsertTypeAdHub();
	internal readonly LocalAd localAd = new LocalAd();

	void Awake()
	{
		if (Instance == null)
			Instance = this;
		insertTypeAdHub.manager = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}
}

public static class AdManagerExtensionAdMob
{
	public static void ShowAdmobBanner(this AdManager manager, AdPosition position)
	{
		Console.WriteLine("[Ad] banner shown at " + position);
	}

	public static void CloseAdmobBanner(this AdManager manager)
	{
		Console.WriteLine("[Ad] banner closed");
	}
}

public static class AdManagerExtensionNormalInsertAds
{
	public static int GetTryShowInsertAdTimes(this AdManager manager) { return manager.tryShowInsertAdTimes; }

	public static void IncTryShowInsertAdTimes(this AdManager manager) { manager.tryShowInsertAdTimes++; }

	/// <summary>Counts the try and shows the interstitial.</summary>
	public static void ShowNormalInsertAd(this AdManager manager, int a, int b)
	{
		manager.IncTryShowInsertAdTimes();
		Console.WriteLine("[Ad] interstitial shown, try " + manager.tryShowInsertAdTimes);
	}
}

public static class AdManagerExtensionLocalAd
{
	public static LocalAd GetLocalAd(this AdManager manager) { return manager.localAd; }
}

public static class AdManagerExtensionInsertTypeAdHub
{
	public static InsertTypeAdHub GetInsertTypeAdHub(this AdManager manager)
	{
		return manager == null ? null : manager.insertTypeAdHub;
	}
}

/// <summary>The game's own in-house ad, always at hand.</summary>
public class LocalAd
{
	public bool PlayAd(bool force)
	{
		Console.WriteLine("[Ad] local ad shown");
		return true;
	}
}

public class InsertTypeAdHub
{
	public delegate void OnVideoAdEvent(InsertTypeAdHub sender, object adSender);
	public event OnVideoAdEvent onVideoAdReadyToPlay;
	public event OnVideoAdEvent onVideoAdRewarded;
	public event OnVideoAdEvent onVideoAdClosed;

	internal AdManager manager;
	bool watchedToEnd;

	public bool IsVideoLoaded { get; private set; }

	/// <summary>Test control: a reward video loads; played, it rewards only when watched to the end.</summary>
	public void LoadRewardVideo(bool watchedToEnd)
	{
		IsVideoLoaded = true;
		this.watchedToEnd = watchedToEnd;
		if (onVideoAdReadyToPlay != null)
			onVideoAdReadyToPlay(this, null);
	}

	/// <summary>On a later frame the video rewards (when watched to the end), then closes.</summary>
	public bool PlayRewardAdVideo()
	{
		if (!IsVideoLoaded)
			return false;
		IsVideoLoaded = false;
		Console.WriteLine("[Ad] reward video playing");
		Host.After(0, manager, () =>
		{
			if (watchedToEnd && onVideoAdRewarded != null)
				onVideoAdRewarded(this, null);
			if (onVideoAdClosed != null)
				onVideoAdClosed(this, null);
		});
		return true;
	}
}
