/*
 * Keeps its object alive across scene loads, starts a coroutine that calls a static Java TryFix
 * method, and loads the SplashScreen scene at once, so the attempts go on after the switch. The
 * coroutine stops when TryFix returns true or throws.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Android8Fix : MonoBehaviour
{

    private int _retryCount = 0;

    void Start()
    {

        // Kept across the scene load below, so that the retries can run.
        DontDestroyOnLoad(gameObject);

        StartCoroutine(BeginFix());

        // Loading the SplashScreen Scene after a fix attempt
        SceneManager.LoadScene("SplashScreen");
    }

    IEnumerator BeginFix()
    {
        // At most five attempts: the count goes from 0 to 4, and each false result adds one and
        // waits a second.
        while (_retryCount < 5)
        {
            try
            {
                if (FixAndroidOCrash())
                {
                    Debug.Log("===== FixAndroidOCrash Success");
                    break;
                }
                else
                {
                    Debug.Log("===== FixAndroidOCrash Do Nothing");
                }
            }
            catch (Exception e)
            {
                // An exception ends the loop; it is logged, not retried.
                Debug.Log("===== FixAndroidOCrash Error ! " + e.ToString());
                break;
            }
            _retryCount++;
            yield return new WaitForSeconds(1f);
        }
    }

    public bool FixAndroidOCrash()
    {
        using (AndroidJavaClass FixHandle = new AndroidJavaClass("com.fuckunity.FixAndroidOCrash"))
        {
            if (Debug.isDebugBuild)
            {
                Debug.Log("===== Testing FixAndroidOCrash");
            }
            if (FixHandle.CallStatic<bool>("TryFix", true))
            {
                return true;
            }
            return false;
        }
    }
}
