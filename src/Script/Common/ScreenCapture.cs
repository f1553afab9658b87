/*
 * Registers itself as G.screenCapture; TakeScreenShot starts its coroutine only while isCapturing
 * is false, and that coroutine turns gizmos off and waits for the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenCapture : MonoBehaviour
{
    public bool isCapturing;
    public RenderTexture renderTexture;
    public Texture2D screenShot;

    void Awake()
    {
        G.screenCapture = this;
    }

    public void TakeScreenShot()
    {
        if (!isCapturing)
        {
            isCapturing = true;
            StartCoroutine(_TakeScreenShot());
        }
    }

    public IEnumerator _TakeScreenShot()
    {
        var tmp = GizmoManager.Show;
        GizmoManager.Show = false;
        yield return new WaitForEndOfFrame();
    }
}
