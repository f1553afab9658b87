/*
 * Builds a page of nine helicopter skin slots by cloning one template, lets the player select any
 * unlocked skin, and unlocks one locked skin either for coins or after a rewarded ad. Update sets
 * the purchase, free and timer buttons' visibility each frame from the unlock count, the
 * free-unlock cooldown in G.record and ad readiness sampled in OnEnable. isUnlocking blocks new
 * unlock requests while the draw animation coroutine runs. Each selection or unlock is saved to
 * G.record and applied to G.showPiece and G.level.helicopter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class HeliSkinPage : MonoBehaviour
{
    public GridLayoutGroup skinGrid;
    public SkinItem skinItemTemplate;
    public SkinItem[] skinItems;

    public Button purchaseBtn;
    public TMPro.TextMeshProUGUI purchaseLabel;

    public Button freeBtn;
    Animator freeBtnAnim;

    public GameObject timerBtn;
    public TMPro.TextMeshProUGUI timerLabel;

    /// <summary>
    /// Set by UnlockRandomOne and cleared when its coroutine ends.
    /// </summary>
    public bool isUnlocking;

    /// <summary>
    /// Only assigned in RefreshButtonState.
    /// </summary>
    bool isAllUnlocked;

    void Awake()
    {
        // Nine slots, matching the nine indices Record checks; slot 0 is the template itself.
        skinItems = new SkinItem[9];
        skinItems[0] = skinItemTemplate;
        for (int i = 1; i < skinItems.Length; i++)
        {
            var item = Instantiate<SkinItem>(skinItemTemplate);
            // SetParent keeps the world transform by default, so position and scale are reset for
            // the grid.
            item.transform.SetParent(skinGrid.transform);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            skinItems[i] = item;
        }

        for (int i = 0; i < skinItems.Length; i++)
        {
            var item = skinItems[i];
            item.Setup(SkinType.Heli, i);
            item.Refresh();
            item.onClick += OnItemClick;
        }

        purchaseBtn.onClick.AddListener(() =>
        {
            var cost = GetNeedCoinCost();
            // coinCount includes coins earned in the current level.
            if (!isUnlocking && G.record.coinCount >= cost)
            {
                UnlockRandomOne(false);
            }
        });

        freeBtn.onClick.AddListener(() =>
        {
            if (!isUnlocking)
            {
                Wb.TjManager.Instance.TJCustomEvent("onVideoPlay", "hdyj_AD_rotary");
                // The callback's state is true only on success, which unlocks a skin for free.
                Wb.ADManager.Instance.OpenAd("rotary_mfzs", (bool state) =>
                {
                    if (state)
                    {
                        Debug.Log("皮肤直升机播放成功");
                        OnRewardVideoClosed(true);
                        Wb.TjManager.Instance.TJCustomEvent("onVideoCompleted", "hdyj_AD_rotary");
                    }
                    else
                    {
                        Debug.Log("皮肤直升机播放失败");
                    }
                });
            }
        });

        freeBtnAnim = freeBtn.GetComponent<Animator>();
    }

    /// <summary>
    /// Sampled once per OnEnable, so an ad becoming ready while the page is open is not noticed.
    /// </summary>
    bool isFreeAdReady;

    void Update()
    {
        //按钮控制
        freeBtn.enabled = !isUnlocking;

        bool purchaseBtnActive = !isAllUnlocked;
        bool freeBtnActive = !isAllUnlocked;
        bool timerBtnActive = !isAllUnlocked;

        // During the cooldown the timer shows instead of the free button; the colon is escaped as
        // TimeSpan custom formats require.
        if (!G.record.IsHeliFreeAvaliable(out var remainTime))
        {
            timerLabel.text = remainTime.ToString("mm\\:ss");
            freeBtnActive = false;

        }
        else
        {
            timerBtnActive = false;
            
        }

        purchaseBtn.gameObject.SetActive(purchaseBtnActive);

        // Without a ready ad, neither the free button nor its timer is shown.
        if (isFreeAdReady)
        {
            freeBtn.gameObject.SetActive(freeBtnActive);
            timerBtn.SetActive(timerBtnActive);
        }
        else
        {
            freeBtn.gameObject.SetActive(false);
            timerBtn.SetActive(false);
        }

        // A disabled animator freezes the button at its current scale, so the scale is reset to 1.
        freeBtnAnim.enabled = freeBtn.enabled;
        if (!freeBtnAnim.enabled)
        {
            freeBtn.transform.localScale = Vector3.one;
        }
    }

    void OnRewardVideoClosed(bool result)
    {
        if (result)
        {
            UnlockRandomOne(true);
        }
    }

    /// <summary>
    /// 20 coins per unlocked skin, e.g. 3 unlocked costs 60.
    /// </summary>
    public int GetNeedCoinCost()
    {
        return G.record.GetUnlockHeliSkinCount() * 20;
    }

    public void RefreshButtonState()
    {
        var cost = GetNeedCoinCost();
        purchaseLabel.text = cost.ToString();
        purchaseBtn.enabled = G.record.coinCount >= cost;
        // Once all nine indices are unlocked, the purchase, free and timer buttons are hidden.
        isAllUnlocked = G.record.GetUnlockHeliSkinCount() >= 9;
    }

    void OnEnable()
    {
        G.showPiece.SetHeliSkin(G.record.heliSkin);
        for (int i = 0; i < skinItems.Length; i++)
        {
            var item = skinItems[i];
            item.Refresh();
            item.isSelected = G.record.heliSkin == i;
        }

        isFreeAdReady = Wb.ADManager.Instance.IsAdReady("rotary_mfzs");
        Wb.TjManager.Instance.TJCustomEvent("onVideoShow", "hdyj_AD_rotary");
    }

    /// <summary>
    /// Clicks on locked skins are ignored; clicking the skin already previewed closes the skin
    /// page.
    /// </summary>
    void OnItemClick(int index)
    {
        if (G.record.IsUnlockHeliSkin(index))
        {
            G.record.heliSkin = index;
            G.record.SaveHeliSkin();
            G.level.helicopter.SetSkin(index);
            if (index != G.showPiece.heliSkinIdx)
            {
                G.showPiece.SetHeliSkin(index);
                for (int i = 0; i < skinItems.Length; i++)
                {
                    skinItems[i].isSelected = index == i;
                }
            }
            else
            {
                G.ui.skinPage.gameObject.SetActive(false);
            }
        }
    }

    public void UnlockRandomOne(bool isFree)
    {
        isUnlocking = true;
        StartCoroutine(_UnlockRandomOne(isFree));
    }

    public IEnumerator _UnlockRandomOne(bool isFree)
    {
        // After Shuffle, lockedList[0] is the skin that gets unlocked.
        List<int> lockedList = new List<int>();

        for (int i = 0; i < 9; i++)
        {
            if (!G.record.IsUnlockHeliSkin(i))
            {
                lockedList.Add(i);
            }
        }

        if (lockedList.Count > 0)
        {
            var needMoneyCost = GetNeedCoinCost();

            lockedList.Shuffle();

            // With only one locked skin the draw animation is skipped.
            if (lockedList.Count > 1)
            {
                int[] drawList = new int[20];
                for (int i = 0; i < drawList.Length; i++)
                {
                    // Filled back to front while cycling through lockedList, so the last entry is
                    // lockedList[0] and the highlight stops on the skin that is unlocked. E.g.
                    // locked [a, b, c]: drawList ends ..., c, b, a.
                    drawList[drawList.Length - i - 1] = lockedList[(i % lockedList.Count)];
                }

                for (int i = 0; i < drawList.Length; i++)
                {
                    var idx = drawList[i];
                    for (int j = 0; j < skinItems.Length; j++)
                    {
                        skinItems[j].isHighlighted = j == idx;
                    }
                    // The delay grows from 0.08 s toward 0.3 s (about 0.289 s at the last step),
                    // so the highlight slows down.
                    yield return new WaitForSeconds(Mathf.Lerp(0.08f, 0.3f, ((float)i) / drawList.Length));
                }
            }

            var unlockIdx = lockedList[0];
            G.record.UnlockHeliSkin(unlockIdx);
            skinItems[unlockIdx].Refresh();

            for (int i = 0; i < skinItems.Length; i++)
            {
                var item = skinItems[i];
                item.isHighlighted = false;
                item.isSelected = unlockIdx == i;
            }

            G.ui.unlockPage.ShowUnlock(SkinType.Heli, unlockIdx, false);

            G.showPiece.SetHeliSkin(unlockIdx);
            G.record.heliSkin = unlockIdx;
            G.record.SaveHeliSkin();
            G.level.helicopter.SetSkin(unlockIdx);

            if (!isFree)
            {
                // Level coins are merged first so the cost comes from the combined total, clamped
                // at zero. E.g. game 50, level 30, cost 60: 80, then 20.
                G.record.AddLevelDCToGameDC();
                G.record.gameCoinCount -= needMoneyCost;
                if (G.record.gameCoinCount < 0)
                    G.record.gameCoinCount = 0;
                G.record.SaveDiamondsAndCoins();
                G.ui.RefreshDiamondsAndCoins();

                G.levelManager.PreSaveNextLevelIdx();
                G.ui.retryBtn.hideByPurchase = true;
            }
            else
            {
                // Starts the one-hour free-unlock cooldown.
                G.record.freeHeliTime = DateTime.UtcNow;
                G.record.SaveFreeHeliTime();
                G.ui.RefreshDiamondsAndCoins();
            }
        }
        // Also reached when nothing is locked, in which case no coins are spent.
        isUnlocking = false;
    }
}
