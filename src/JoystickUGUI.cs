/*
 * Turns presses and drags on a background image into a direction vector of length at most one,
 * moves the first child's image as a knob to match, and clears both on release. The vector is one
 * static field, so every instance writes the same value, which callers read through
 * GetJoystickPositions. The drag math relies on the pivot that MakeMeScaleable sets in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoystickUGUI : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    Image bgImg;
    Image joystickImg;
    static Vector3 inputVector;

    void Start()
    {
        bgImg = GetComponent<Image>();
        joystickImg = transform.GetChild(0).GetComponent<Image>();
        MakeMeScaleable();
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }
    public virtual void OnPointerUp(PointerEventData ped)
    {
        inputVector = Vector3.zero;
        joystickImg.rectTransform.anchoredPosition = Vector2.zero;
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImg.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            // calculate distance from joystick inner circle
            pos.x = (pos.x / bgImg.rectTransform.sizeDelta.x);
            pos.y = (pos.y / bgImg.rectTransform.sizeDelta.y);
            // With the pivot at bottom-right, local x runs from minus width to zero and y from
            // zero to height, so both map to minus one to one; on a 100-pixel square, local (-50,
            // 50) gives (0, 0, 0).
            inputVector = new Vector3(pos.x * 2 + 1, 0, pos.y * 2 - 1);
            inputVector = (inputVector.magnitude > 1.0f) ? inputVector.normalized : inputVector;
            // move joystick knob
            joystickImg.rectTransform.anchoredPosition = new Vector2(inputVector.x * (bgImg.rectTransform.sizeDelta.x / 3), inputVector.z * (bgImg.rectTransform.sizeDelta.y / 3));
        }
    }

    public static Vector3 GetJoystickPositions()
    {
        return inputVector;
    }

    /// <summary>
    /// Makes rect trasnform scaleable despite pixel sized elements.
    /// </summary>
    void MakeMeScaleable()
    {
        RectTransform rT = GetComponent<RectTransform>();
        RectTransform childRT = transform.GetChild(0).GetComponent<RectTransform>();

        Vector2 jSize = rT.rect.size;
        Vector2 jiSize = childRT.rect.size;

        // if you want to use aspect 
        AspectRatioFitter jImgAR = this.gameObject.AddComponent<AspectRatioFitter>();
        jImgAR.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
        jImgAR.aspectRatio = 1.0f;

        rT.pivot = new Vector2(1f, 0f);
        rT.anchorMin = Vector2.zero;
        rT.anchorMax = Vector2.zero;
        rT.sizeDelta = jSize;
        // Right-bottom pivot placed 1.1 widths across puts the left and bottom edges a tenth of
        // the size inside the parent's corner.
        rT.anchoredPosition = new Vector2(jSize.x * 1.1f, jSize.y*0.1f);

        childRT.anchorMin = new Vector2(0.5f, 0.5f);
        childRT.anchorMax = new Vector2(0.5f, 0.5f);
        childRT.sizeDelta = jiSize;
    }
}
