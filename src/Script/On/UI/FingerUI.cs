/*
 * Shows a pointer image that follows the first touch on mobile, or the mouse while its left button
 * is held, and hides it otherwise. The screen point is converted into the UI canvas's local space
 * and then back to world space so the image sits under the pointer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FingerUI : MonoBehaviour
{
    Image img;
    Canvas canvas;

    void Awake()
    {
        img = GetComponentInChildren<Image>();
    }

    void Start()
    {
        canvas = G.ui.GetComponent<Canvas>();
    }

    void Update()
    {
        bool isOn = false;
        Vector3 mPos = Vector3.zero;
        if (Application.isMobilePlatform)
        {
            if (Input.touchCount > 0)
            {
                var touch = Input.GetTouch(0);
                isOn = true;
                mPos = touch.position;
            }
        }
        else
        {
            isOn = Input.GetMouseButton(0);
            mPos = Input.mousePosition;
        }

        if (isOn)
        {
            Vector2 pos;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, mPos, canvas.worldCamera, out pos);
            transform.position = canvas.transform.TransformPoint(pos);
            img.enabled = true;
        }
        else
        {
            img.enabled = false;
        }
    }
}
