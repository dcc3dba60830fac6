/*
 * Plays every UITweener on its GameObject as a group. It restarts them forward whenever the object
 * is enabled and offers manual show, hide and play-forward calls. Init fills the tweener array
 * lazily, so Start, OnEnable and each manual method check the flag first. Completion callbacks
 * come from a coroutine that waits a set time, unless PlayForwardManually is told to use the first
 * tweener's finish event.
 */
using UnityEngine;
using System.Collections;

public class UITweenController : MonoBehaviour
{
    bool _isInitialized;

    UITweener[] _tweeners;

    void Start() {
        if (!_isInitialized) {
            Init();
        }
    }

    void Init() {
        _tweeners = GetComponents<UITweener>();
        _isInitialized = true;
    }

    void OnEnable() {
        if (!_isInitialized) {
            Init();
        }
        // Because this runs on every enable, activating the object from anywhere else also
        // restarts its animation from the start.
        for (int i = 0; i < _tweeners.Length; i++) {
            _tweeners[i].ResetToBeginning();
            _tweeners[i].PlayForward();
        }
    }

    internal void EnableManually(System.Action onStart, System.Action onFinish, float duration = 0)
    {
        // Acts only on an inactive object. When the parents are active, SetActive(true) fires
        // OnEnable, which resets and plays the tweeners before this loop does the same.
        if (gameObject.activeSelf) return;
        gameObject.SetActive(true);
        if (!_isInitialized)
        {
            Init();
        }
        for (int i = 0; i < _tweeners.Length; i++)
        {
            _tweeners[i].ResetToBeginning();
            _tweeners[i].PlayForward();
        }
        // A duration of 0 means use the first tweener's duration; for example, with a 0.3 s
        // tweener, onFinish fires 0.3 s after the call.
        if (duration == 0)
        {
            duration = _tweeners[0].duration;
        }
        onStart();
        StartCoroutine(IEWaitUtilTweenEnd(duration, onFinish));
    }

    internal void DisableManually(System.Action onStart, System.Action onFinish, float duration = 0)
    {
        if (!gameObject.activeSelf) return;
        if (!_isInitialized)
        {
            Init();
        }
        for (int i = 0; i < _tweeners.Length; i++)
        {
            // Reversing without a reset plays back from each tweener's current position, and the
            // object stays active.
            _tweeners[i].PlayReverse();
        }
        if (duration == 0)
        {
            duration = _tweeners[0].duration;
        }
        onStart();

        StartCoroutine(IEWaitUtilTweenEnd(duration, onFinish));
    }

    internal void PlayForwardManually(System.Action onFinish, float duration = 0, bool useCoroutine = true)
    {
        gameObject.SetActive(true);
        if (!_isInitialized)
        {
            Init();
        }
        for (int i = 0; i < _tweeners.Length; i++)
        {
            _tweeners[i].ResetToBeginning();
            _tweeners[i].PlayForward();
        }
        if (duration == 0)
        {
            duration = _tweeners[0].duration;
        }
        if (useCoroutine)
        {
            StartCoroutine(IEWaitUtilTweenEnd(duration, onFinish));
        }
        else
        {
            // On this branch, onFinish is triggered only by the first tweener finishing, and the
            // computed duration is not used.
            _tweeners[0].SetOnFinished(() =>
            {
                onFinish();
            });
        }

    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so a slowed or zero timeScale delays onFinish.
    /// </summary>
    IEnumerator IEWaitUtilTweenEnd(float time, System.Action onFinish) {
        yield return new WaitForSeconds(time);
        onFinish();
    }
}
