using System;
using UnityEngine;

/// <summary>
/// The reward for liking the game's Facebook page: liking opens the page, and the reward is given
/// once for good.
/// </summary>
public class FacebookLikeReward : MonoBehaviour
{
	private const string PageUrl = "https://www.facebook.com/";

	private Reward _reward;
	private Action _onRewardCollected;

	public void Setup(Reward reward, Action onRewardCollected)
	{
		_reward = reward;
		_onRewardCollected = onRewardCollected;
	}

	public void LikeBikeTrip()
	{
		Application.OpenURL(PageUrl);
		if (!AutoSingleton<PersistenceManager>.Instance.FacebookLikeRewardCollected)
		{
			AutoSingleton<PersistenceManager>.Instance.FacebookLikeRewardCollected = true;
			_reward.Redeem();
			if (_onRewardCollected != null)
			{
				_onRewardCollected();
			}
		}
	}
}
