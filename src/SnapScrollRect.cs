/*
 * Snaps a ScrollRect to an item boundary in the direction of the last drag, animating with
 * DOTween, and publishes the settled item to GameManager. Starting a drag kills any running snap.
 * Releasing computes the target normalized position from the child count and tweens there. It
 * updates CURR_ITEM_INDEX and CURR_OBJECT when the item changes, toggles the edge arrows and
 * raises OnItemCentered.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;

[RequireComponent (typeof(ScrollRect))]
public class SnapScrollRect : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{
    private ScrollRect scrollRect;
    private Tweener tweener;
    /// <summary>
    /// Normalized position of the last snap target; drag direction is judged against this value
    /// rather than against where the drag began.
    /// </summary>
    private float prevScrollValue;

    public float time = 0.5f;
    public Ease ease = Ease.OutExpo;
    /// <summary>
    /// The empty default delegate lets OnEndDrag raise the event without a null check.
    /// </summary>
    public event Action<int> OnItemCentered = delegate {};

    public GameObject leftArrow;
    public GameObject rightArrow;

    /// <summary>
    /// Uses the horizontal position when horizontal scrolling is enabled and the vertical one
    /// otherwise, so the tween drives a single axis.
    /// </summary>
    private float ScrollValue {
        get {
            return scrollRect.horizontal ? scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition;
        }
        set {
            if (scrollRect.horizontal) {
                scrollRect.horizontalNormalizedPosition = value;
            } else {
                scrollRect.verticalNormalizedPosition = value;
            }
        }
    }

    void Start() {
        scrollRect = GetComponent<ScrollRect>();
        prevScrollValue = 0f;
        if(leftArrow != null)
        {
            leftArrow.SetActive (false);
        }
    }

    /// <summary>
    /// Stops an unfinished snap so it no longer moves the content during the new drag.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData) {
        if (tweener != null && tweener.IsActive()){
            tweener.Kill();
        }
    }

    public void OnEndDrag(PointerEventData eventData) {
                
        var count = scrollRect.content.childCount;
        // Items sit at multiples of step. With two or fewer children, step stays 1, so the only
        // targets are 0 and 1.
        var step = 1f;
        if (count > 2) {
            step = 1f / (count - 1);
        }
        float to = 0f;
        // Example with 5 children (step 0.25) and prev 0.5: releasing at 0.6 ceils 2.4 to 3 and
        // snaps to 0.75 (item 3), while releasing at 0.45 floors 1.8 to 1 and snaps to 0.25 (item
        // 1).
        if (ScrollValue <= prevScrollValue) {
            to = Mathf.Clamp01(Mathf.FloorToInt(ScrollValue / step) * step);
        }
        if (ScrollValue > prevScrollValue) {
            to = Mathf.Clamp01(Mathf.CeilToInt(ScrollValue / step) * step);
        }

        tweener = DOTween.To(() => ScrollValue, v => ScrollValue = v, to, time)
                                                .SetEase(ease);

        // Maps the target back to a child index, for example 0.75 * 4 = 3.
        var itemIndex = Mathf.RoundToInt(to * (count - 1));

        // The GameManager updates and showAdmobAd happen only when the settled item changes.
        if(GameManager.Instance.CURR_ITEM_INDEX != itemIndex)
        {
            GameManager.Instance.CURR_ITEM_INDEX = itemIndex;
            GameManager.Instance.CURR_OBJECT = scrollRect.content.GetChild(itemIndex).gameObject;
            GameManager.Instance.showAdmobAd();
        }

        // The left arrow hides on the first item and the right arrow on the last; Start hides the
        // left one because prevScrollValue begins at 0.
        if(leftArrow != null)
        {
            if(GameManager.Instance.CURR_ITEM_INDEX == 0){
                leftArrow.SetActive(false);
            } else{
                if(!leftArrow.activeSelf) { leftArrow.SetActive (true); }
            }
        }

        if(rightArrow != null)
        {
            if(GameManager.Instance.CURR_ITEM_INDEX == count - 1){
                rightArrow.SetActive(false);
            } else {
                if(!rightArrow.activeSelf) { rightArrow.SetActive(true); }
            }
        }
        
        // Raised on every release, even when the index is unchanged.
        OnItemCentered(itemIndex);
        prevScrollValue = to;
    }
}
