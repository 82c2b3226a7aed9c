/*
 * A hold-to-repeat button for UnityEngine.UI. Pointer down sets a held flag and a timestamp and
 * fires onPress once. Once the hold lasts longer than interval, Update fires onPress again on
 * every frame. It can also fade an image's alpha from normalAlpha toward maxAlpha while held.
 * Releasing, or dragging off while held, clears the flag and raises onRelease.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class RepeatButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public UnityEvent onPress = new UnityEvent();
    public UnityEvent onRelease = new UnityEvent();
    public Image image;
    public bool imagePressEffect = false;
    public float imagePressEffectDuration = 3.0f;
    public float normalAlpha = 0.1f;
    public float maxAlpha = 1.0f;
    public float interval = 0.1f;
    private Color color;
    public bool invokeOnce = false;
    private bool hadInvoke = false;
    private bool isPointerDown = false;
    private float recordTime = 0;

    /// <summary>
    /// Caches the image's starting color so that only its alpha changes later. If image is null
    /// here, color keeps its default value.
    /// </summary>
    void Start()
    {
        if(image != null)
            color = image.color;
    }

    void Update()
    {
        if (imagePressEffect) 
        {
            if (image != null) {
                if (isPointerDown) 
                {
                    // Lerp clamps t to 0..1. With a duration of 3 and a hold of 1.5 s, alpha is
                    // 0.1 + 0.9 × 0.5 = 0.55.
                    color.a = Mathf.Lerp (normalAlpha, maxAlpha, (Time.time - recordTime) / imagePressEffectDuration);
                } 
                else
                {
                    color.a = normalAlpha;
                }
                image.color = color;
            }
        }
        // With invokeOnce set, OnPointerDown has already set hadInvoke, so only that first onPress
        // fires while held. The alpha effect above still updates because it runs before this
        // return.
        if (invokeOnce && hadInvoke)
            return;

        // recordTime is never reset during a hold, so once interval has passed this fires on every
        // frame rather than once per interval.
        if (isPointerDown && Time.time - recordTime > interval) 
        {
            onPress.Invoke();
            hadInvoke = true;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
        recordTime = Time.time;
        hadInvoke = true;
        onPress.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerDown = false;
        hadInvoke = false;
        onRelease.Invoke();
    }

    /// <summary>
    /// Dragging off the button ends the hold and raises onRelease, just as a release does. Leaving
    /// it with no hold raises nothing.
    /// </summary>
    public void OnPointerExit (PointerEventData eventData)
    {
        if (!isPointerDown)
            return;
        isPointerDown = false;
        hadInvoke = false;
        onRelease.Invoke ();
    }
}
