/*
 * Runs world-space screen transitions with LeanTween: an expanding dot, a colour fade over a
 * sprite, and an orthographic camera zoom. Awake hides both sprites, and each transition turns its
 * own sprite back on. Every method reports completion through the caller's onFinish callback.
 */
using UnityEngine;

public class TransitionController : Singleton<TransitionController>
{
    public GameObject solidColorSprite;
    public GameObject blackDotSprite;
    protected override void Awake()
    {
        base.Awake();
        solidColorSprite.SetActive(false);
        blackDotSprite.SetActive(false);
    }

    public void DotTransition(float time, Vector3 position, System.Action onFinish, bool hold = true)
    {
        blackDotSprite.SetActive(true);
        blackDotSprite.transform.position = position;
        blackDotSprite.transform.localScale = Vector2.zero;
        // Grows the dot from zero to 20 times its local size over time seconds.
        LeanTween.scale(blackDotSprite, new Vector2(20, 20), time)
        .setOnComplete(() =>
        {
            onFinish();
            // onFinish runs before visibility is set, so with hold true the dot stays shown until
            // other code hides it.
            blackDotSprite.SetActive(hold);
        });
    }

    public void FadeTransition(Color from, Color to, float time, Vector3 position, System.Action onFinish, bool hold = true)
    {
        solidColorSprite.transform.position = position;
        solidColorSprite.SetActive(true);
        // The start colour is set before tweening so that the fade does not begin from whatever
        // colour the last transition left.
        solidColorSprite.GetComponent<SpriteRenderer>().color = from;
        LeanTween.color(solidColorSprite, to, time).setOnComplete(() =>
        {
            onFinish();
            solidColorSprite.SetActive(hold);
        });
    }

    public void ScaleCamera(Camera cam, float from, float to, float time, System.Action onFinish)
    {
        LeanTween.value(gameObject, from, to, time)
        .setOnUpdate((float val) =>
        {
            // Each step writes the interpolated value straight into orthographicSize, so from and
            // to are camera half-heights in world units.
            cam.orthographicSize = val;
        })
        .setOnComplete(() =>
        {
            onFinish();
        });
    }
}
