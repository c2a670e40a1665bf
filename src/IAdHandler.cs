/*
 * Contract for showing an ad and reporting its outcome through a string callback.
 */
using UnityEngine;
using System;

public interface IAdHandler {
    void Show(Action<string> onAdCompleted);
}
