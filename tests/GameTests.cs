using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty prefs store and a fresh scene, built as the example builds it.
public class GameTests
{
    /// <summary>
    /// Every test starts with empty prefs, a new ad stub with no ad ready, gizmos on and a rebuilt
    /// scene.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Wb.ADManager.Instance = new Wb.ADManager();
        GizmoManager.Show = true;
        Scene.Build();
    }

    /// <summary>
    /// Fails when nothing named name was hit, then runs one frame so handlers take effect.
    /// </summary>
    static void Click(string name)
    {
        Assert.True(Engine.Click(name), name);
        Engine.Frame();
    }

    static HeliSkinPage OpenSkinPage()
    {
        // The first frame runs Start, which loads the record and the saved level.
        Engine.Frame();
        Click("CoverPage");
        Click("SkinBtn");
        return G.ui.skinPage;
    }

    static int ActiveSkin(Helicopter helicopter)
    {
        // Throws unless exactly one of the nine skin children is active.
        return Enumerable.Range(0, 9).Single(i => helicopter.transform.GetChild(i).gameObject.activeSelf);
    }

    /// <summary>
    /// A new Record read back from prefs shows only what was actually saved.
    /// </summary>
    static Record Reload()
    {
        var record = new Record();
        record.Start();
        return record;
    }

    [Fact]
    public void RecordIsLoadedSavedAndCleared()
    {
        // Set before the first frame so Record.Start reads it.
        PlayerPrefs.SetInt("CoinCount", 50);
        Engine.Frame();
        var record = G.record;
        record.levelCoinCount = 10;
        record.AddLevelDCToGameDC();
        record.UnlockHeliSkin(3);
        record.SetHasOpenSkin();
        record.SetHasReviewed(true);
        record.freeHeliTime = DateTime.UtcNow;
        record.SaveFreeHeliTime();

        var loaded = Reload();
        Assert.Equal(60, loaded.coinCount);
        // The starting skin plus skin 3 makes two.
        Assert.Equal(2, loaded.GetUnlockHeliSkinCount());
        Assert.True(loaded.hasOpenSkin && loaded.hasReviewed);
        Assert.False(loaded.IsHeliFreeAvaliable(out var remainTime));
        // A one-hour cooldown has just started.
        Assert.InRange(remainTime.TotalMinutes, 59, 60);

        loaded.ClearDiamondsAndCoins();
        loaded.ClearUnlockSkin();
        loaded.ClearHasOpenSkin();
        loaded.ClearFreeTime();
        var cleared = Reload();
        Assert.Equal(0, cleared.coinCount);
        // Clearing still leaves one skin unlocked.
        Assert.Equal(1, cleared.GetUnlockHeliSkinCount());
        Assert.False(cleared.hasOpenSkin);
        Assert.True(cleared.IsHeliFreeAvaliable(out _));
    }

    [Fact]
    public void PathRecorderSamplesTargetAndRetryClearsIt()
    {
        Engine.Frame();
        var recorder = G.level.gameObject.AddComponent<PathRecorder>();
        recorder.target = new GameObject("Target");
        // Steps of 0.15 stay under disGap 0.2, so only every second position is kept.
        for (int i = 1; i <= 7; i++)
        {
            recorder.target.transform.position = new Vector3(0.15f * i, 0);
            Engine.Frame();
        }

        Assert.Equal(new[] { 0.15f, 0.45f, 0.75f, 1.05f }, recorder.posList.Select(p => MathF.Round(p.x, 2)));
        // Three segments of 0.3 each.
        Assert.Equal(0.9f, recorder.GetTotalLen(), 3);
        // 0.1 into the first segment, starting from 0.15.
        Assert.Equal(0.25f, recorder.GetPos(0.1f, 0).x, 3);
        // A distance past the end stops at the last point.
        Assert.Equal(1.05f, recorder.GetPos(5, 0).x, 3);
        recorder.target.transform.position = new Vector3(1.15f, 0);
        // Back from the target at 1.15: 0.1 to reach 1.05, then 0.1 more gives 0.95. Without the
        // target, 1.05 minus 0.2 gives 0.85.
        Assert.Equal(0.95f, recorder.GetPos(0.2f, 1).x, 3);
        Assert.Equal(0.85f, recorder.GetPos(0.2f, 1, false).x, 3);
        // The temporary target point was removed again.
        Assert.Equal(4, recorder.posList.Count);

        // Without a target, nothing is sampled after the retry.
        recorder.target = null;
        Click("CoverPage");
        Click("RetryBtn");
        Assert.Empty(recorder.posList);
        recorder.AddDefaultPos(new[] { Vector3.zero, new Vector3(0, 3), new Vector3(4, 3) });
        // Segments of 3 and 4.
        Assert.Equal(7, recorder.GetTotalLen(), 3);
    }

    [Theory]
    [InlineData(1, false)]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void CoverTapStartsTheLevel(int levelIdx, bool isSkipShown)
    {
        PlayerPrefs.SetInt("LevelIdx", levelIdx);
        PlayerPrefs.SetInt("CoinCount", 7);
        Engine.Frame();
        Click("CoverPage");
        Assert.False(G.ui.isCoverShow || G.ui.GetComponentInChildren<CoverPage>().gameObject.activeSelf);
        Assert.True(G.ui.topBar.gameObject.activeSelf && G.ui.retryBtn.gameObject.activeSelf);
        Assert.Equal(isSkipShown, G.ui.skipBtn.gameObject.activeSelf);
        Assert.Equal("7", G.ui.coinLabel.text);
    }

    [Fact]
    public void LevelSelectListsTheLevelsAndLoadsThePickedOne()
    {
        Engine.Frame();
        Click("CoverPage");
        Assert.Equal("Lv.1", G.ui.levelLabel.label.text);
        Click("LevelLabel");
        var slots = UnityEngine.Object.FindObjectsOfType<LevelSelectSlot>();
        Assert.Equal(new[] { "1", "2", "3" }, slots.Select(s => s.label.text));
        Assert.Equal(new[] { Color.black, Color.red, Color.red }, slots.Select(s => s.tutorIDLabel.color));
        Assert.Equal(new[] { true, false, false }, slots.Select(s => s.img.gameObject.activeSelf));

        Click("Slot2");
        Assert.Equal("Lv.2", G.ui.levelLabel.label.text);
        Assert.Equal("Level2(Clone)", G.level.gameObject.name);
        Assert.False(G.ui.levelSelectUI.gameObject.activeSelf);
        Assert.Equal(2, G.levelManager.GetCurrentLevelIdx());
    }

    [Fact]
    public void SkinPageShowsLocksAndSelectsOnlyUnlockedSkins()
    {
        // Bits 0 and 4 unlock skins 0 and 4.
        PlayerPrefs.SetInt("UnlockHeliSkin", 1 | 1 << 4);
        var page = OpenSkinPage();
        Assert.Equal(new[] { false, true, true, true, false, true, true, true, true }, page.skinItems.Select(i => i.lockImg.activeSelf));
        // No coins for the 20 cost, and no ad is ready.
        Assert.False(page.purchaseBtn.enabled || page.freeBtn.gameObject.activeSelf);

        // A locked skin ignores the click.
        Click("HeliSkin5");
        Assert.Equal(0, G.record.heliSkin);
        Click("HeliSkin4");
        Assert.Equal(4, G.record.heliSkin);
        Assert.Equal(4, ActiveSkin(G.level.helicopter));
        Assert.Equal(4, G.showPiece.heliSkinIdx);
        Assert.True(page.skinItems[4].isSelected && !page.skinItems[0].isSelected);
        // A second click on the shown skin closes the page.
        Click("HeliSkin4");
        Assert.False(page.gameObject.activeSelf);
    }

    [Fact]
    public void PurchaseUnlocksARandomLockedSkinForCoins()
    {
        // 30 coins cover the cost of 20 and leave 10; the next cost is 40.
        PlayerPrefs.SetInt("CoinCount", 30);
        Wb.ADManager.Instance.adReady = true;
        var page = OpenSkinPage();
        Assert.Equal("20", page.purchaseLabel.text);
        Click("PurchaseBtn");
        // Waits past the draw animation of about 3.7 s.
        Engine.Wait(5);

        var skin = G.record.heliSkin;
        Assert.NotEqual(0, skin);
        Assert.Equal(2, Reload().GetUnlockHeliSkinCount());
        Assert.True(page.skinItems[skin].isSelected && !page.skinItems[skin].lockImg.activeSelf);
        Assert.Equal(skin, ActiveSkin(G.level.helicopter));
        Assert.Equal("heli" + skin, G.ui.unlockPage.skinImg.sprite.name);
        Assert.Equal("10", G.ui.coinLabel.text);
        Assert.Equal("40", page.purchaseLabel.text);
        Assert.Equal(2, G.levelManager.GetCurrentLevelIdx());
        Assert.True(G.ui.retryBtn.hideByPurchase);
        // 10 coins fall short of 40, so the purchase button is disabled.
        Assert.False(Engine.Click("PurchaseBtn"));
        Assert.True(Engine.Click("FreeBtn") && page.freeBtn.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void LastLockedSkinIsBoughtAtOnceAndThenTheButtonsHide()
    {
        PlayerPrefs.SetInt("CoinCount", 160);
        // 255 unlocks skins 0..7, so only skin 8 is left. There is no draw, and the cost is 8
        // times 20.
        PlayerPrefs.SetInt("UnlockHeliSkin", 255);
        var page = OpenSkinPage();
        Click("PurchaseBtn");
        Assert.Equal(8, G.record.heliSkin);
        // With all nine unlocked, the buttons hide.
        Assert.False(page.purchaseBtn.gameObject.activeSelf);
    }

    [Fact]
    public void FreeUnlockThroughTheAdOnceAnHour()
    {
        Wb.ADManager.Instance.adReady = true;
        var page = OpenSkinPage();
        // The free unlock is available, so the timer stays hidden.
        Assert.False(page.timerBtn.activeSelf);
        Click("FreeBtn");
        Engine.Wait(5);

        Assert.Equal(2, G.record.GetUnlockHeliSkinCount());
        Assert.False(G.ui.retryBtn.hideByPurchase);
        Assert.False(page.freeBtn.gameObject.activeSelf);
        // A cooldown that has just started shows 59 minutes.
        Assert.StartsWith("59:", page.timerLabel.text);
    }

    [Fact]
    public void HelpSignPointsByDirectionAndGoesOut()
    {
        Engine.Frame();
        var sign = G.ui.GetComponentInChildren<HelpMeSign>();
        for (int i = 0; i < 4; i++)
        {
            // Directions (1,1), (1,-1), (-1,1) and (-1,-1) select children 0 to 3.
            sign.SetDir(i < 2 ? 1 : -1, i % 2 == 0 ? 1 : -1);
            Assert.Equal(i, Array.FindIndex(sign.childs, c => c.activeSelf));
        }
        // The sign is still in place at 0.7 s, out by 0.9 s and destroyed by 3 s.
        Engine.Wait(0.7f);
        Assert.False(sign.isOut);
        Assert.Equal(new Vector3(100, 200), sign.transform.localPosition);
        Engine.Wait(0.2f);
        Assert.True(sign.isOut);
        Engine.Wait(2.1f);
        Assert.True(sign == null);
    }

    [Fact]
    public void HelpSignGoesOutWhenPaintingStartsAndGoesWithTheLevel()
    {
        Engine.Frame();
        var sign = G.ui.GetComponentInChildren<HelpMeSign>();
        // Pressing while the cover is shown does not start painting.
        Input.mouseDown = true;
        Engine.Frame();
        Assert.False(sign.isOut);
        Input.mouseDown = false;
        Click("CoverPage");
        Input.mouseDown = true;
        Engine.Wait(0.1f);
        Assert.True(sign.isOut);

        // Destroying the level also destroys the sign.
        UnityEngine.Object.Destroy(G.level.gameObject);
        Engine.Wait(0.1f);
        Assert.True(sign == null);
    }

    [Fact]
    public void FingerFollowsTheMouseOrTheTouch()
    {
        Engine.Frame();
        var finger = G.ui.GetComponentInChildren<FingerUI>();
        var image = finger.GetComponentInChildren<UnityEngine.UI.Image>();
        Input.mousePosition = new Vector3(100, 200);
        Input.mouseDown = true;
        Engine.Frame();
        Assert.True(image.enabled);
        Assert.Equal(new Vector3(100, 200), finger.transform.position);
        Application.isMobilePlatform = true;
        Input.mousePosition = new Vector3(300, 400);
        Engine.Frame();
        Assert.Equal(new Vector3(300, 400), finger.transform.position);
        Input.mouseDown = false;
        Engine.Frame();
        Assert.False(image.enabled);
    }

    [Theory]
    [InlineData(TextAlignmentOptions.Left, -30)]
    [InlineData(TextAlignmentOptions.Center, -57)]
    [InlineData(TextAlignmentOptions.Right, -84)]
    public void IconIsPlacedBesideTheRenderedText(TextAlignmentOptions alignment, float x)
    {
        Engine.Frame();
        Click("CoverPage");
        var counter = G.ui.coinLabel.GetComponentInParent<IconValueSet>();
        counter.label.text = "123";
        counter.label.alignment = alignment;
        Engine.Frame();
        Assert.Equal(x, counter.icon.transform.localPosition.x);
    }

    [Fact]
    public void DisabledPurchaseButtonShowsTheDisabledSprites()
    {
        var page = OpenSkinPage();
        var icon = page.purchaseBtn.GetComponentInChildren<CustomDisableImg>().GetComponent<UnityEngine.UI.Image>();
        Assert.Equal("purchase_disabled coin_disabled", page.purchaseBtn.image.sprite.name + " " + icon.sprite.name);
        // 20 coins meet the cost of 20, so the normal sprites return.
        G.record.gameCoinCount = 20;
        G.ui.RefreshDiamondsAndCoins();
        Engine.Frame();
        Assert.Equal("purchase coin", page.purchaseBtn.image.sprite.name + " " + icon.sprite.name);
    }

    [Fact]
    public void ScreenShotHidesGizmosOnceAtATime()
    {
        Engine.Frame();
        G.screenCapture.TakeScreenShot();
        Assert.False(GizmoManager.Show);
        GizmoManager.Show = true;
        G.screenCapture.TakeScreenShot();
        Assert.True(GizmoManager.Show);
    }

    [Fact]
    public void StartLoadsTheRecordAndTheCurrentLevelWithTheChosenSkin()
    {
        // Set before the first frame so Start loads level 3 with skin 5.
        PlayerPrefs.SetInt("LevelIdx", 3);
        PlayerPrefs.SetInt("HeliSkin", 5);
        Engine.Frame();
        Assert.Equal("Level3(Clone)", G.level.gameObject.name);
        Assert.Equal(5, ActiveSkin(G.level.helicopter));
        Assert.Equal("Lv.3", G.ui.levelLabel.label.text);
        Assert.True(G.ui.isCoverShow && !G.ui.topBar.gameObject.activeSelf);
    }
}
