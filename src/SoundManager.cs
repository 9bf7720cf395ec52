/*
 * Plays one of three assigned clips as a one-shot through audioSource, so sounds may overlap; the
 * source and the clip must be set before the matching call.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public AudioSource audioSource;
	public AudioClip newQuestSound;
	public AudioClip questSound;
	public AudioClip storyPart1CompleteSound;

	public void PlayNewQuestSound()
	{
		audioSource.PlayOneShot (newQuestSound);
	}

	public void PlayQuestSound()
	{
		audioSource.PlayOneShot (questSound);
	}

	public void PlayStoryPart1CompleteSound()
	{
		audioSource.PlayOneShot (storyPart1CompleteSound);
	}
}
