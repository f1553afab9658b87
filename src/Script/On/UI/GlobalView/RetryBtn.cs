using UnityEngine;
using UnityEngine.UI;

public class RetryBtn : MonoBehaviour
{
    public bool hideByPurchase;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(RestartManager.Restart);
    }

    /// <summary>
    /// The button stays hidden once a coin purchase has set hideByPurchase.
    /// </summary>
    public void Refresh()
    {
        gameObject.SetActive(!hideByPurchase);
    }
}
