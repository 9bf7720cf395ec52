using System;
using UnityEngine;

// Nothing is drawn: a renderer is not rebuilt.
public class FadeInFadeOut : MonoBehaviour
{
	public float fadeTime = 1f;
	public Action OnFadeInComplete;

	public void FadeIn()
	{
		Invoke ("FadeInComplete", fadeTime);
	}

	void FadeInComplete()
	{
		if (OnFadeInComplete != null)
			OnFadeInComplete ();
	}
}
