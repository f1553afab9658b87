using UnityEngine;

public class Helicopter : MonoBehaviour
{
    /// <summary>
    /// Each child is one skin, and only child skinIdx stays active. An out-of-range index hides
    /// them all.
    /// </summary>
    public void SetSkin(int skinIdx)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i == skinIdx);
        }
    }
}
