/*
 * Gives a GameObject one pointer listener whose optional callbacks receive that object on click,
 * down and up. Get reuses an existing listener or adds one, so repeated calls share one component
 * and its delegates. Each override first runs the base EventTrigger handling for matching trigger
 * entries, then calls the callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击/按下/抬起 事件监听
/// </summary>
public class Eve_TriggerListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;

    /// <summary>
    /// 取得物件的监听(没有则添加)
    /// </summary>
    public static Eve_TriggerListener Get(GameObject go)
    {
        Eve_TriggerListener listener = go.GetComponent<Eve_TriggerListener>();
        if (listener == null) listener = go.AddComponent<Eve_TriggerListener>();
        return listener;
    }
    public static Eve_TriggerListener Get(Transform tf)
    {
        return Get(tf.gameObject);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        // The callback gets the object this listener sits on, which may be a parent of the object
        // actually pressed.
        if (onClick != null) onClick(gameObject);
    }
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (onDown != null) onDown(gameObject);
    }
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (onUp != null) onUp(gameObject);
    }
}
