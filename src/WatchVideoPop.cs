using UnityEngine;

/// <summary>
/// The double-coins popup, opened after a video's coins are paid.
/// </summary>
public class WatchVideoPop : MonoBehaviour
{
	public static WatchVideoPop Instance;

	void Awake ()
	{
		Instance = this;
	}

	public void watchDoubleVideo ()
	{
		GirlGameConfigs.mee.showAnyRewardedVideo (GTARewardType.videoRewardCoinsDouble);
	}

	public void CloseMe ()
	{
		gameObject.SetActive (false);
	}
}
