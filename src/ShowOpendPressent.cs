/*
 * Show fires OnShow, running whatever listeners the scene assigns to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShowOpendPressent : MonoBehaviour {
    public UnityEvent OnShow;

    public void Show()
    {
        if (OnShow != null)
        {
            OnShow.Invoke();
        }
    }
}
