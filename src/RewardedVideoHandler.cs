/*
 * Activates a button once a rewarded ad is ready, checking on enable and then every _recheckTime
 * seconds, 7 by default; this code only ever activates the button.
 */
using UnityEngine;

public class RewardedVideoHandler : MonoBehaviour {
    [SerializeField] GameObject _button;

    float _counter;
    [SerializeField] float _recheckTime = 7f;

    void OnEnable()
    {
        Check();
    }

    void Update()
    {
        _counter += Time.deltaTime;
        if (_counter > _recheckTime)
        {
            _counter = 0;
            Check();
        }
    }

    void Check()
    {
        if (RewardAdvert.IsReady())
        {
            Enable();
        }
    }

    void Enable()
    {
        if (_button != null)
        {
            _button.SetActive(true);
        }
    }

}
