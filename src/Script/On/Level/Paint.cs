using UnityEngine;

public class Paint : MonoBehaviour
{
    public bool hasStartPaint;

    void Awake()
    {
        G.paint = this;
    }

    void Update()
    {
        // Input while the cover is shown does not count as starting to paint.
        if (!G.ui.isCoverShow && (Input.GetMouseButton(0) || Input.touchCount > 0))
        {
            hasStartPaint = true;
        }
    }
}
