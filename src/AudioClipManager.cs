using UnityEngine;

/// <summary>
/// Plays clip 0, the music, or clip 1, the click.
/// </summary>
public class AudioClipManager : MonoBehaviour
{
	public static AudioClipManager Instance;
	public AudioSource source;
	public AudioClip[] clips;

	void Awake ()
	{
		Instance = this;
	}

	public void Play (int index)
	{
		source.PlayOneShot (clips [index]);
	}
}
