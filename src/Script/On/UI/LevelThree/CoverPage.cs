/*
 * Clicking the cover's button hides it, shows the top bar, refreshes the retry button, the skip
 * button except on levels 1 and 2, and the currency display, then logs and reports the level start
 * to analytics.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoverPage : MonoBehaviour
{
    public Button button;

    void Awake()
    {
        button.onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            G.ui.isCoverShow = false;
            G.ui.topBar.gameObject.SetActive(true);
            G.ui.retryBtn.Refresh();
            var curIdx = G.levelManager.GetCurrentLevelIdx();
            if (curIdx != 1 && curIdx != 2)
                G.ui.skipBtn.Refresh();
            G.ui.RefreshDiamondsAndCoins();
            Debug.Log("开始游戏" + G.levelManager.GetCurrentLevelIdx());
            UmengAnalytics.instance.LevelEnter(G.levelManager.GetCurrentLevelIdx());
        });
    }
}
