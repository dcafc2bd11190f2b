/*
 * Keeps the running level's controller in mee; resumeWithVideo requests a rewarded video, and
 * playagainfreeresume reloads the active scene by its name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The controller of a level scene.
/// </summary>
public class SceneConrtoller : MonoBehaviour
{
	public static SceneConrtoller mee;

	void Awake ()
	{
		mee = this;
	}

	public void resumeWithVideo ()
	{
		GirlGameConfigs.mee.showAnyRewardedVideo (GTARewardType.fullhealthresume);
	}

	public void playagainfreeresume ()
	{
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
}
