/*
 * Turns a ScrollRect into a virtual joystick. Dragging moves the content, and its offset is
 * doubled, then clamped to a circle whose radius is 12% of this rect's width.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Controller_PlayerA : ScrollRect
{

    protected float radius;


    /// <summary>
    /// スタート
    /// </summary>
    protected override void Start()
    {
        base.Start();
        radius = (transform as RectTransform).sizeDelta.x * 0.12f;//←半径計算
    }

    /// <summary>
    /// Recomputes from the current width instead of returning the value cached in Start.
    /// </summary>
    public float get_radius ()
    {
        return (transform as RectTransform).sizeDelta.x * 0.12f;
    }

    /// <summary>
    /// 移動
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
 
        Vector3 delta = content.anchoredPosition * 2;

        //ベクトルの大きさが半径より大きい場合、補正
        if (delta.magnitude > radius)
        {
            // For example, with radius 30 a doubled offset of (40, 30), length 50, becomes (24,
            // 18).
            delta = delta.normalized * radius;
        }
        SetContentAnchoredPosition(delta);
    }


}
