using UnityEngine;

/// <summary>
/// Sharing to WeChat, with a diamond reward for the first share of each day.
/// </summary>
public static class GlobalUtils {
	public static int _share_reward= 20;

	public static void ShareToWechat(bool timeline){
		WechatSDK.Share(timeline);
		if(CanGetDiamondByShare()){
			DataControl.Instance.AddDiamond(_share_reward);
			PlayerPrefs.SetString("share_day", Today());
			OptionControl.Instance.RefreshShareRedDot();
		}
	}

	public static bool CanGetDiamondByShare(){
		return PlayerPrefs.GetString("share_day")!=Today();
	}

	private static string Today(){
		return System.DateTime.Today.ToString("yyyy-MM-dd");
	}
}
