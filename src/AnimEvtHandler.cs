/*
 * Forwards animation events, which Unity delivers by method name to this component, to the
 * delegates set from code; an event with no delegate assigned is ignored.
 */
using System;
using UnityEngine;

public class AnimEvtHandler : MonoBehaviour
{
	public Animator animator;
	public Action<string> OnPlaySoundEvent;
    public Action<int> OnAnimEvtInt;

	public void PlaySound(string param)
	{
		if (OnPlaySoundEvent != null)
		{
			OnPlaySoundEvent(param);
		}
	}

    public void AnimEvtInt(int param)
    {
        if (OnAnimEvtInt != null)
        {
            OnAnimEvtInt(param);
        }
    }

}
