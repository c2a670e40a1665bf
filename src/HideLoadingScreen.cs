/*
 * Hides the shared loading screen on start, if one exists.
 */
using UnityEngine;

public class HideLoadingScreen : MonoBehaviour
{
    void Start()
    {
        if (LoadingScreen.Instance != null)
        {
            LoadingScreen.Instance.HideLoadingScreen();
        }
       
    }
}
