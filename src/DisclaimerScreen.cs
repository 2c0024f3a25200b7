/*
 * After a one-second delay, fades its CanvasGroup in over one second, holds it for one second,
 * then fades it out over one second and loads the SplashScreen scene, about four seconds in all.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;
[RequireComponent(typeof(CanvasGroup))]
public class DisclaimerScreen : MonoBehaviour
{
    CanvasGroup canvasGroup;

    void Awake()
    {
        // Cached in Awake so that Start can tween it.
        canvasGroup = GetComponent<CanvasGroup>();
    }

    private void Start()
    {
        // fade in
        canvasGroup.DOFade(1.0f, 1.0f).OnComplete(() =>
        {
            StartCoroutine(DisclaimerDelay(1f));
        }).SetDelay(1f);
    }

    private IEnumerator DisclaimerDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        // fade out
        canvasGroup.DOFade(0.0f, 1.0f).OnComplete(() => { LoadScene("SplashScreen"); });
    }
    private void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
