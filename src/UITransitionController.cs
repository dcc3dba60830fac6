/*
 * Fades a UI overlay between two colours by setting up its TweenColor and having UITweenController
 * play it forward. onFinish is called once time seconds have passed.
 */
using UnityEngine;

public class UITransitionController : Singleton<UITransitionController>
{
    public GameObject solidColorSprite;

    public void FadeTransition(Color from, Color to, float time, System.Action onFinish)
    {
        solidColorSprite.GetComponent<TweenColor>().from = from;
        solidColorSprite.GetComponent<TweenColor>().to = to;
        solidColorSprite.GetComponent<TweenColor>().duration = time;

        solidColorSprite.SetActive(true);
        solidColorSprite.GetComponent<UITweenController>().PlayForwardManually(() =>
        {
            onFinish();
        }, time);
    }
}
