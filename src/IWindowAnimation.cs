using System;
using UnityEngine;

public interface IWindowAnimation
{
    event Action onAnimationStart;
    event Action onAnimationEnd;

    /// <summary>
    /// Each call takes its own completion callback; the events notify other listeners.
    /// </summary>
    void DoAppearAnimation(GameObject target, Action onCompleteCallback);
	void DoDisappearAnimation(GameObject target, Action onCompleteCallback);
	void PlayAnimation(string animationName, Action onCompleteCallback);
}
