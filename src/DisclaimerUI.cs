/*
 * Sets the assigned CanvasGroup's alpha directly, with no tween.
 */
using UnityEngine;

public class DisclaimerUI : MonoBehaviour
{
    [SerializeField]
    public CanvasGroup DisclaimerCanvas;

    public void ToggleCanvasAlpha(float value)
    {
        DisclaimerCanvas.alpha = value;
    }
}
