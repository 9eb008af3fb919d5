/*
 * Plays rewarded videos and credits coins for them. At start it loads an AdMob rewarded video and
 * subscribes to its reward event; a click shows that ad if loaded, else falls back to the Unity
 * Ads "rewardedVideo" placement. Both paths add the reward of the first Purchases entry to the
 * user's coins and save.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class VideoManager : Singleton<VideoManager>
{
	#region Variables inspector
	[Header("SCRIPTABLES")]
	[SerializeField] ScriptableLocal scriptableLocal = null;
	[SerializeField] ScriptableUser scriptableUser = null;
	#endregion

	private RewardBasedVideoAd rewardBasedVideo;

	#region Methods built-in
	void Start()
	{
		RequestRewardBasedVideo();
	}

	private void OnDestroy()
	{
		// Detaches the handler added in RequestRewardBasedVideo, so the shared
		// RewardBasedVideoAd.Instance stops calling into this destroyed object.
		this.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
	}
	#endregion

	#region Methods

	/// <summary>
	/// Método para requisitar o rewarded Video
	/// </summary>
	private void RequestRewardBasedVideo()
	{
		string adUnitId = scriptableLocal.Ad.AdmobVideo;

		this.rewardBasedVideo = RewardBasedVideoAd.Instance;

		this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;

		AdRequest request = new AdRequest.Builder().Build();

		this.rewardBasedVideo.LoadAd(request, adUnitId);
	}

	/// <summary>
	/// Método para reproduzir os videos
	/// </summary>
	public void OnClickRewardedVideo()
	{
		// When neither ad is ready, the click does nothing.
		if (this.rewardBasedVideo.IsLoaded())
		{
			this.rewardBasedVideo.Show();
		}

		else if (Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions
			{
				resultCallback = HandleShowResult
			};

			Advertisement.Show("rewardedVideo", options);
		}
	}

	/// <summary>
	/// Método para recompensar o jogador
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		scriptableUser.Currencies.Coins += scriptableLocal.Purchases[0].Reward;
		scriptableUser.Save();
	}

	/// <summary>
	/// Método para exibir o resultado do vídeo e recompensar o jogador
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			// Only a fully watched Unity ad pays; skipped and failed results just log.
			case ShowResult.Finished:
				scriptableUser.Currencies.Coins += scriptableLocal.Purchases[0].Reward;
				scriptableUser.Save();

				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}
	#endregion
}
