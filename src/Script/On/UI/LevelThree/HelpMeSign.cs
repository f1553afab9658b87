/*
 * Shows a help sign that stays over a fixed world point: Start converts its initial UI position to
 * world space, and each Update maps that point back to UI. It plays its Out animation and destroys
 * itself after 0.8 s or once painting starts, whichever comes first; isOut ensures this happens
 * once.
 */
using System.Collections;
using UnityEngine;

public class HelpMeSign : MonoBehaviour
{
    public GameObject[] childs;
    private Animator anim;

    public bool isOut;

    private Vector3 targetWorldPos;

    void Awake()
    {
        anim = GetComponentInChildren<Animator>();
    }

    IEnumerator Start()
    {
        targetWorldPos = G.ui.UIToWorldPos(transform.localPosition);

        yield return new WaitForSeconds(0.8f);
        if (!isOut)
        {
            isOut = true;
            Out();
        }
    }

    /// <summary>
    /// Zero counts as non-negative; e.g. dirH -1 and dirV 0 select child 2.
    /// </summary>
    public void SetDir(int dirH, int dirV)
    {
        int idx;

        if (dirH >= 0 && dirV >= 0)
        {
            idx = 0;
        }
        else if (dirH >= 0 && dirV < 0)
        {
            idx = 1;
        }
        else if (dirH < 0 && dirV >= 0)
        {
            idx = 2;
        }
        else
        {
            idx = 3;
        }

        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].SetActive(i == idx);
        }
    }

    void Update()
    {
        // The sign is destroyed as soon as no level exists.
        if (G.level == null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            if (!isOut && G.paint.hasStartPaint) //救援画线 不显示求救了
            {
                isOut = true;
                Out();
            }
            transform.localPosition = G.ui.WorldToUIPos(targetWorldPos);
        }
    }


    public void Out()
    {
        StartCoroutine(_Out());
    }

    IEnumerator _Out()
    {
        anim.SetTrigger("Out");
        yield return new WaitForSeconds(2);
        Destroy(this.gameObject);
    }
}
