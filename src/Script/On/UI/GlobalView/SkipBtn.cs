using UnityEngine;

public class SkipBtn : MonoBehaviour
{
    public void Refresh()
    {
        gameObject.SetActive(true);
    }
}
