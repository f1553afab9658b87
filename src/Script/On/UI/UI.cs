using TMPro;
using UnityEngine;

public class UI : MonoBehaviour
{
    public LevelSelectUI levelSelectUI;
    public bool isCoverShow = true;
    public RectTransform topBar;
    public LevelLabel levelLabel;
    public TextMeshProUGUI coinLabel;
    public TextMeshProUGUI diamondLabel;
    public RetryBtn retryBtn;
    public SkipBtn skipBtn;
    public HeliSkinPage skinPage;
    public UnlockPage unlockPage;

    void Awake()
    {
        G.ui = this;
    }

    /// <summary>
    /// Also refreshes the skin page's cost and purchase button, so coin changes reach it.
    /// </summary>
    public void RefreshDiamondsAndCoins()
    {
        coinLabel.text = G.record.coinCount.ToString();
        diamondLabel.text = G.record.diamondCount.ToString();
        skinPage.RefreshButtonState();
    }

    public Vector3 UIToWorldPos(Vector3 uiPos)
    {
        return Camera.main.ScreenToWorldPoint(transform.TransformPoint(uiPos));
    }

    public Vector3 WorldToUIPos(Vector3 worldPos)
    {
        Vector2 pos;
        // A null camera suits a Screen Space Overlay canvas. The result is local to this
        // RectTransform, with z 0.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform as RectTransform, Camera.main.WorldToScreenPoint(worldPos), null, out pos);
        return pos;
    }
}
