/*
 * Records a travelled path as a polyline: each frame it samples the target's position and appends
 * it once the target is more than disGap from the last point, keeping each segment's length
 * alongside. GetPos measures a distance along this polyline and returns the point there, walking
 * forward from the first point or backward from the latest end. Restart, through IRestart, and
 * Clear empty both lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class PathRecorder : MonoBehaviour , IRestart
{
    /// <summary>
    /// Recorded points in travel order; whenever non-empty it holds exactly one more entry than
    /// lenList.
    /// </summary>
    internal List<Vector3> posList = new List<Vector3>();
    /// <summary>
    /// lenList[i] is the distance from posList[i] to posList[i + 1].
    /// </summary>
    internal List<float> lenList = new List<float>();

    //2023 03 31 统一记录点间隔，方便计算
    public const float disGap = 0.2f;

    internal GameObject target;

    public void Restart()
    {
        Clear();
    }

    public void Clear()
    {
        posList.Clear();
        lenList.Clear();
    }

    /// <summary>
    /// Appends a preset route; posArr needs at least one point, and its first point gets no length
    /// because it only starts the path.
    /// </summary>
    public void AddDefaultPos(Vector3[] posArr)
    {
        //先添加默认位置
        posList.Add(posArr[0]);

        for (int i = 1; i < posArr.Length; i++)
        {
            posList.Add(posArr[i]);
            lenList.Add(Vector3.Distance(posArr[i-1],posArr[i]));
            if (posList.Count != lenList.Count+1)
            {
                Debug.Log("Error");
            }
        }
    }

    private void Update()
    {
        // Without a target nothing is recorded.
        if (!target)
            return;
        var currPos = target.transform.position;

        // The first sample only seeds the path and adds no segment.
        if(posList.Count==0)
            posList.Add(currPos);

        var lastPos = posList[posList.Count - 1];

        var dis = Vector3.Distance(currPos, lastPos);

        // Only moves longer than disGap add a point, so standing still or small jitter does not
        // grow the lists.
        if (dis > disGap)
        {
            posList.Add(currPos);
            lenList.Add(dis);

            if (posList.Count != lenList.Count+1)
            {
                Debug.Log("Error");
            }
        }
    }

    /// <summary>
    /// from == 0 walks dis forward from the first point; any other value walks dis backward from
    /// the end, optionally starting at the target's live position. E.g. lengths [1, 2] and dis 1.5
    /// forward: 1 &lt; 1.5 leaves 0.5, then the point 0.5 along the second segment.
    /// </summary>
    public Vector3 GetPos(float dis,int from,bool containTarget = true)
    {
        // At least one recorded segment is needed, counted before the target is appended.
        if (posList.Count < 2)
        {
            return Vector3.zero;
        }

        if (from == 0)  // 2023 10 28 起始位置合理性
        {
            float segmentLen;
            for (int i = 1; i < posList.Count; i++)
            {
                segmentLen = lenList[i - 1];

                if (segmentLen < dis)
                {
                    dis -= segmentLen;
                }
                else
                {
                    return Vector3.MoveTowards(posList[i - 1], posList[i], dis);
                }
            }
            // 小怪没有地方走了
            return posList[posList.Count-1];
        }
        else
        {
            if (containTarget)
            {
                // The live position is appended only for this backward walk and removed again
                // below, so the recorded path is unchanged afterwards.
                posList.Add(target.transform.position);
                lenList.Add(Vector3.Distance(posList[posList.Count - 2],posList[posList.Count-1]));

                if (posList.Count != lenList.Count+1)
                {
                    Debug.Log("Error");
                }
            }

            // If dis is longer than the whole path, its first point is returned.
            Vector3 startPos = posList[0];
            float segmentLen;
            for (int i = posList.Count; i >= 2; i--)
            {
                segmentLen = lenList[i - 2];

                if (segmentLen < dis)
                {
                    dis -= segmentLen;
                }
                else
                {
                    startPos = Vector3.MoveTowards(posList[i - 1], posList[i - 2], dis);
                    break;
                }
            }

            if (containTarget)
            {
                posList.RemoveAt(posList.Count - 1);
                lenList.RemoveAt(lenList.Count-1);
            }

            return startPos;
        }
    }

    /// <summary>
    /// The length of the whole recorded path.
    /// </summary>
    public float GetTotalLen()
    {
        var totalLen = 0.0f;
        foreach (var item in lenList)
        {
            totalLen += item;
        }
        return totalLen;
    }

    void OnDrawGizmos()
    {
        if(posList!=null)
            foreach (var item in posList)
            {
                Gizmos.DrawSphere(item,0.1f);
            }
    }

}
