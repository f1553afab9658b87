/*
 * Each LateUpdate, after text has been set for the frame, moves the icon horizontally to the
 * label's rendered text edge plus offset, according to the label's horizontal alignment.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IconValueSet : MonoBehaviour
{
    public Image icon;
    public TextMeshProUGUI label;
    public float offset;

    void LateUpdate()
    {
        var pos = icon.transform.localPosition;
        var width = label.GetRenderedValues(true).x;

        // The alignment value combines horizontal and vertical flags, so masking keeps the
        // horizontal part; other modes such as justified leave pos.x unchanged.
        var isLeft = ((int)label.alignment & (int)HorizontalAlignmentOptions.Left) > 0;
        var isCenter = ((int)label.alignment & (int)HorizontalAlignmentOptions.Center) > 0;
        var isRight = ((int)label.alignment & (int)HorizontalAlignmentOptions.Right) > 0;
        if (isLeft)
        {
            pos.x = label.transform.localPosition.x + offset;
        }

        if (isCenter)
        {
            // E.g. width 100, label x 0, offset -20: x = -50 - 20 = -70.
            pos.x = label.transform.localPosition.x - width * 0.5f + offset;
        }

        if(isRight)
        {
            pos.x = label.transform.localPosition.x - width + offset;
        }

        icon.transform.localPosition = pos;
    }
}
