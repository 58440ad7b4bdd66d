using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


/// <summary>
/// Awake takes the ScrollRect from the parent, so the parent must carry one; the attribute only
/// guarantees one on this object.
/// </summary>
[RequireComponent( typeof(ScrollRect))]
public class GridChildrenScaler : MonoBehaviour
{

    GridLayoutGroup gridLayoutGroup;
    RectTransform referenceWidthHeight;
    public int spacingPixels;

    public bool isGrid;
    ScrollRect scrollRect;
    int previeousChildCount;

    public int elementsPerGroupModifier;
    Vector2 elementSize = new Vector2();
    float elementAspect = 1;
    public bool keepAspect = true;
    float initGridPixels = -1;
    bool isRectReenabled;
    public enum ScrollSide { vertical, horizontal }
    public ScrollSide scrl;

    void Awake()
    {
        // The ScrollRect is held off until ReenableScrollRect, so it does not scroll while the
        // content is still being resized.
        scrollRect = transform.parent.GetComponent<ScrollRect>();
        if (scrollRect != null)
        {
            scrollRect.enabled = false;
        }
        else
        {
            Debug.LogError(transform.parent.name);
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Polls once a second for as long as the object is enabled, so added or removed children
    /// resize the content within about a second.
    /// </summary>
    IEnumerator SizeFitter()
    {
        Vector2 size = new Vector2();
        while (true) 
        {
            if (gridLayoutGroup == null)
            {
                gridLayoutGroup = GetComponent<GridLayoutGroup>();
            }
            if (referenceWidthHeight == null)
            {
                referenceWidthHeight = GetComponent<RectTransform>();
            }          

            // With no active children, nothing resizes until at least one child becomes active
            // again.
            int activeChildCount = GetActiveChildCount(transform);

            if (activeChildCount > 0)
            {
                SetMySize();
            }
            else
            {
                while (GetActiveChildCount(transform) <= 0)
                {
                    yield return new WaitForSeconds(1);
                }
            }

            if (isGrid)
            {
                SetNewElementSize();
            }
            yield return new WaitForSeconds(1);
        }
    }

    #region Chaining and Stopping Coroutines
    void StartMe()
    {
        StopMe();
        StartCoroutine("SizeFitter");
    }

    void StopMe()
    {
        StopCoroutine("SizeFitter");
    }
    #endregion

    /// <summary>
    /// Requires gridLayoutGroup to be set, because the size comes from cellSize even when isGrid is
    /// false; SizeFitter gets it either way.
    /// </summary>
    void SetMySize() // this one sets the scrollRect Content size
    {
        int activeChildCount = GetActiveChildCount(transform); // just to find out if the number of active children has changed

        // Returns early only when both the cell width and the active child count match the last
        // resize; a change in either one forces a resize.
        if ((initGridPixels == gridLayoutGroup.cellSize.x) && previeousChildCount ==  activeChildCount) // we dont rescale rectTransform if pixels from grid or child count is the same as before
        {
            return;
        }
        else if(initGridPixels == -1)
        {
            // looks weird but if grid in cell we are messing with grid later, thats why it has -1 initiated and we wait for first Awake
            // this way i always know if any changes have been made
           initGridPixels = gridLayoutGroup.cellSize.x;
        }

       // Anchoring to the top-left corner makes sizeDelta equal the real content size, and zeroing
       // anchoredPosition pins the content to that corner.
       referenceWidthHeight.anchorMin = new Vector2(0, 1);
       referenceWidthHeight.anchorMax = new Vector2(0, 1);

        switch (scrl)
        {
            case ScrollSide.vertical:
                Vector2 newScrollSizeVertical = Vector2.one;

                // we dont want to add empty space at row end and we calculate exactly size needed to shrink to content size

                if (keepAspect)
                {
                    // The grouped length is cast to int before CeilToInt, so the division
                    // truncates. For example, 7 children, cell 100, spacing 10 and 3 per row give
                    // 770/3 = 256, plus 100, so 356.
                    newScrollSizeVertical = new Vector2(referenceWidthHeight.rect.width, Mathf.CeilToInt(activeChildCount * (gridLayoutGroup.cellSize.y + spacingPixels) / elementsPerGroupModifier) + gridLayoutGroup.cellSize.y);
                }
                else
                {
                    // content dosent preserve aspect , keep it simple
                    newScrollSizeVertical = new Vector2(referenceWidthHeight.rect.width,  Mathf.CeilToInt((activeChildCount+1) * (gridLayoutGroup.cellSize.y + spacingPixels) / elementsPerGroupModifier));
                }

                referenceWidthHeight.sizeDelta = newScrollSizeVertical;
                break;
            case ScrollSide.horizontal:
                Vector2 newScrollSizeHorizontal = Vector2.one;

                if (keepAspect)
                {
                    newScrollSizeHorizontal = new Vector2(Mathf.CeilToInt(activeChildCount * (gridLayoutGroup.cellSize.x + spacingPixels) / elementsPerGroupModifier + (gridLayoutGroup.cellSize.x)), referenceWidthHeight.rect.height);
                }
                else
                {
                    newScrollSizeHorizontal = new Vector2(Mathf.CeilToInt((activeChildCount+1) * (gridLayoutGroup.cellSize.x + spacingPixels) / elementsPerGroupModifier), referenceWidthHeight.rect.height);
                }
                referenceWidthHeight.sizeDelta = newScrollSizeHorizontal;

                break;
            default:
                break;
        }
        referenceWidthHeight.anchoredPosition = Vector2.zero;
        // Anchors are converted only after a delay, so the layout can apply the new size first and
        // the offsets are read from it.
        Invoke("InvokeAnchorsOnTarget", 0.3f);

        previeousChildCount = activeChildCount;
        // Recorded after the resize, so an unchanged grid and child count skip the next pass.
        initGridPixels = gridLayoutGroup.cellSize.x;
    }

    void OnEnable()
    {
        // The ScrollRect is re-enabled only once for the life of the component, so enabling the
        // object again does not disable scrolling a second time.
        if (!isRectReenabled)
        {
            scrollRect.enabled = false;
            Invoke("ReenableScrollRect", 1.5f);
        }

        if (isGrid)
        {
            gridLayoutGroup = GetComponent<GridLayoutGroup>();

            elementSize.x = gridLayoutGroup.cellSize.x;
            elementSize.y = gridLayoutGroup.cellSize.y;


        }
        referenceWidthHeight = GetComponent<RectTransform>();
        // With isGrid false, elementSize stays (0,0), so the ratio is NaN and the fallback of
        // 1 is used.
        elementAspect = elementSize.x / elementSize.y;

        // failsafe
        if (float.IsNaN(elementAspect) || float.IsInfinity(elementAspect))
        {
            elementAspect = 1;
        }

        // Started even with no children at enable time: SizeFitter waits until one is active.
        StartMe();
    }


    void OnDisable()
    {
        StopMe();
    }


    /// <summary>
    /// Converts offsets into anchor fractions of the parent and then zeroes the offsets, so the
    /// content keeps its rect and stretches with the parent.
    /// </summary>
    void AnchorsToCorners(RectTransform rect) // sets anchors to content can be corners too, based on offset
    {
        RectTransform child = rect;
        RectTransform parent = child.parent as RectTransform;

        // The first test never fails here, because parent is read from child beforehand.
        if (child == null || parent == null) return;

        Vector2 newAnchorsMin = new Vector2(child.anchorMin.x + child.offsetMin.x / parent.rect.width,
                                            child.anchorMin.y + child.offsetMin.y / parent.rect.height);
        Vector2 newAnchorsMax = new Vector2(child.anchorMax.x + child.offsetMax.x / parent.rect.width,
                                            child.anchorMax.y + child.offsetMax.y / parent.rect.height);

        child.anchorMin = newAnchorsMin;
        child.anchorMax = newAnchorsMax;

        child.offsetMin = child.offsetMax = new Vector2(0, 0);
    }

    /// <summary>
    /// Counts only children active in the hierarchy; inactive children take no room.
    /// </summary>
    int GetActiveChildCount(Transform trans)
    {
        int count = 0;
        for (int c = 0; c < trans.childCount; c++)
		{
           if (trans.GetChild(c).gameObject.activeInHierarchy)
	       {
                count++;
            }
		}
        return count;
    }

    void SetNewElementSize()  // called only if we chose to resize elements dynamically
    {
        switch (scrl)
        {
            case ScrollSide.vertical:
                RectTransform parentRect = referenceWidthHeight.transform.parent.GetComponent<RectTransform>();
                // srollRect width will be child height if scrollRect is on left or right side screen
                // for top and bottom it will be parent width
                float width = parentRect.rect.width / elementsPerGroupModifier;
                // For example, a parent 600 wide with 3 per row and aspect 1.5 gives cells 200 by
                // 133.3.
                float height = width / elementAspect ;
                // A zero elementsPerGroupModifier or a zero-sized parent makes these NaN or
                // infinite, and the cells are then left unchanged.
                if (float.IsNaN(width) || float.IsNaN(height))
                {
                    Debug.LogError("width or height is NaN!");
                    Debug.LogError(width + " " + height);
                    return;
                }
                if (float.IsInfinity(width) || float.IsInfinity(height))
                {
                    Debug.LogError("width or height is infinite!");
                    Debug.LogError(width + " " + height);
                    return;
                }
                    if (keepAspect)
                {
                    gridLayoutGroup.cellSize = new Vector2(width, height);
                }
                else
                {
                    gridLayoutGroup.cellSize = new Vector2(width, (parentRect.rect.height / elementsPerGroupModifier));
                }
                break;
            case ScrollSide.horizontal:
                RectTransform parentRectHorizontal = referenceWidthHeight.transform.parent.GetComponent<RectTransform>();
                // srollRect width will be child height if scrollRect is on left or right side screen
                // for top and bottom it will be parent width
                float heightHorizontal = parentRectHorizontal.rect.height / elementsPerGroupModifier;
                float widthHorizontal = heightHorizontal * elementAspect;
                if (float.IsNaN(widthHorizontal) || float.IsNaN(heightHorizontal))
                {
                    Debug.LogError("width or height is NaN!");
                    Debug.LogError(widthHorizontal + " " + heightHorizontal);
                    return;
                }
                if (float.IsInfinity(widthHorizontal) || float.IsInfinity(heightHorizontal))
                {
                    Debug.LogError("width or height is infinite!");
                    Debug.LogError(widthHorizontal + " " + heightHorizontal);
                    return;
                }
                // This is overwritten by the keepAspect branch just below.
                gridLayoutGroup.cellSize = new Vector2(widthHorizontal, heightHorizontal);
                if (keepAspect)
                {
                    gridLayoutGroup.cellSize = new Vector2(widthHorizontal, heightHorizontal);
                }
                else
                {
                    gridLayoutGroup.cellSize = new Vector2((parentRectHorizontal.rect.width / elementsPerGroupModifier), heightHorizontal);
                }
                break;
            default:
                break;
        }
   
    }

    void InvokeAnchorsOnTarget()
    {
        AnchorsToCorners(referenceWidthHeight);
    }

    /// <summary>
    /// The flag makes this run only once, even when Invoke is queued again.
    /// </summary>
    void ReenableScrollRect()
	{
        if (!isRectReenabled)
        {
            isRectReenabled = true;
            scrollRect.enabled = true;
        }
	}
}
