/*
 * Holds the player's coins, diamonds, skin unlocks, selected skins and free-unlock timestamps,
 * persisted through MyPlayerPrefs. Being a plain class, its Start must be called explicitly to
 * load saved values. Coin and diamond totals combine saved game counts with unsaved level counts,
 * which AddLevelDCToGameDC merges and saves. Skin unlocks are bitmasks checked over nine indices;
 * free unlocks use a one-hour cooldown measured from a stored UTC time.
 */
using System;
using UnityEngine;

public class Record
{
    public int gameCoinCount;
    public int gameDiamondCount;

    /// <summary>
    /// Earned during the current level; no save method here writes them.
    /// </summary>
    public int levelCoinCount;
    public int levelDiamondCount;

    public int rescuerSkin;
    /// <summary>
    /// Bit i set means rescuer skin i is unlocked; the default 1 unlocks only skin 0.
    /// </summary>
    public int unlockRescuerSkin;

    public int heliSkin;
    public int unlockHeliSkin;

    public bool hasOpenSkin;

    /// <summary>
    /// default(DateTime) means no free unlock has been used, so the cooldown has already passed.
    /// </summary>
    public DateTime freeRescurerTime;
    public DateTime freeHeliTime;

    public bool hasReviewed;

    public int coinCount
    {
        get { return gameCoinCount + levelCoinCount; }
    }

    public int diamondCount
    {
        get { return gameDiamondCount + levelDiamondCount; }
    }

    public void Start()
    {
        LoadAll();
    }

    void LoadAll()
    {

        gameDiamondCount = MyPlayerPrefs.GetInt("DiamondCount", 0);
        gameCoinCount = MyPlayerPrefs.GetInt("CoinCount", 0);

        unlockRescuerSkin = MyPlayerPrefs.GetInt("UnlockRescuerSkin", 1);
        rescuerSkin = MyPlayerPrefs.GetInt("RescuerSkin", 0);

        unlockHeliSkin = MyPlayerPrefs.GetInt("UnlockHeliSkin", 1);
        heliSkin = MyPlayerPrefs.GetInt("HeliSkin", 0);

        hasOpenSkin = MyPlayerPrefs.GetInt("HasOpenSkin", 0) == 1;

        // A missing key yields null and the field keeps its value; an unparsable string sets
        // DateTime.MinValue.
        var saveStr = MyPlayerPrefs.GetString("FreeRescurerTime", null);
        if (!string.IsNullOrEmpty(saveStr))
            DateTime.TryParse(saveStr, out freeRescurerTime);

        var tmpStr = MyPlayerPrefs.GetString("FreeHeliTime", null);
        if (!string.IsNullOrEmpty(tmpStr))
            DateTime.TryParse(tmpStr, out freeHeliTime);

        hasReviewed = MyPlayerPrefs.GetInt("HasReviewed", 0) == 1;    
    }

    public void SaveDiamondsAndCoins()
    {
        MyPlayerPrefs.SetInt("DiamondCount", gameDiamondCount);
        MyPlayerPrefs.SetInt("CoinCount", gameCoinCount);
    }

    public void SaveRescuerSkin()
    {
        MyPlayerPrefs.SetInt("UnlockRescuerSkin", unlockRescuerSkin);
        MyPlayerPrefs.SetInt("RescuerSkin", rescuerSkin);
    }

    public void SaveHeliSkin()
    {
        MyPlayerPrefs.SetInt("UnlockHeliSkin", unlockHeliSkin);
        MyPlayerPrefs.SetInt("HeliSkin", heliSkin);
    }

    public void SaveFreeRescuerTime()
    {
        // Written with ToString and read back with DateTime.TryParse in LoadAll.
        MyPlayerPrefs.SetString("FreeRescurerTime", freeRescurerTime.ToString());
    }

    public void SaveFreeHeliTime()
    {
        MyPlayerPrefs.SetString("FreeHeliTime", freeHeliTime.ToString());
    }

    /// <summary>
    /// Index 0 counts as unlocked whatever the mask holds. E.g. mask 5 (binary 101): indices 0 and
    /// 2 are unlocked, 1 is not.
    /// </summary>
    public bool IsUnlockRescuerSkin(int index)
    {
        if (index == 0)
            return true;

        return ((unlockRescuerSkin >> index) & 1) == 1;
    }

    public bool IsUnlockHeliSkin(int index)
    {
        if (index == 0)
            return true;

        return ((unlockHeliSkin >> index) & 1) == 1;
    }

    /// <summary>
    /// Counts indices 0 to 8 only, so mask bits above 8 are ignored; the result is at least 1.
    /// </summary>
    public int GetUnlockRescuerSkinCount()
    {
        int result = 0;
        for (int i = 0; i < 9; i++)
        {
            if (IsUnlockRescuerSkin(i))
                result++;
        }
        if (result < 1)
            result = 1;
        return result;
    }

    public int GetUnlockHeliSkinCount()
    {
        int result = 0;
        for (int i = 0; i < 9; i++)
        {
            if (IsUnlockHeliSkin(i))
                result++;
        }
        if (result < 1)
            result = 1;
        return result;
    }

    /// <summary>
    /// Sets the index's bit and saves at once; unlocking an index twice changes nothing.
    /// </summary>
    public void UnlockRescuerSkin(int index)
    {
        unlockRescuerSkin |= 1 << index;
        SaveRescuerSkin();
    }

    public void UnlockHeliSkin(int index)
    {
        unlockHeliSkin |= 1 << index;
        SaveHeliSkin();
    }

    /// <summary>
    /// Makes level earnings permanent: added to the saved counts, level counts zeroed, then saved.
    /// </summary>
    public void AddLevelDCToGameDC()
    {
        gameDiamondCount += levelDiamondCount;
        gameCoinCount += levelCoinCount;
        ClearLevelDC();
        SaveDiamondsAndCoins();
    }

    public void ClearLevelDC()
    {
        levelDiamondCount = 0;
        levelCoinCount = 0;
    }

    public void SetHasOpenSkin()
    {
        // Prefs are written only on the first change.
        if (!hasOpenSkin)
            MyPlayerPrefs.SetInt("HasOpenSkin", 1);
        hasOpenSkin = true;
    }

    public void ClearDiamondsAndCoins()
    {
        gameDiamondCount = 0;
        gameCoinCount = 0;

        levelDiamondCount = 0;
        levelCoinCount = 0;

        SaveDiamondsAndCoins();
    }

    public void ClearUnlockSkin()
    {
        rescuerSkin = 0;
        unlockRescuerSkin = 1;

        heliSkin = 0;
        unlockHeliSkin = 1;

        SaveRescuerSkin();
        SaveHeliSkin();
    }

    public void ClearHasOpenSkin()
    {
        hasOpenSkin = false;
        MyPlayerPrefs.SetInt("HasOpenSkin", 0);
    }

    public void ClearFreeTime()
    {
        freeRescurerTime = new DateTime();
        freeHeliTime = new DateTime();
        SaveFreeRescuerTime();
        SaveFreeHeliTime();
    }

    /// <summary>
    /// One-hour cooldown from freeRescurerTime. E.g. used 20 minutes ago: remainTime is 40 minutes
    /// and the result false; once available, remainTime is zero or negative.
    /// </summary>
    public bool IsRescuerFreeAvaliable(out TimeSpan remainTime)
    {
        var span = DateTime.UtcNow - freeRescurerTime;
        var totalSpan = new TimeSpan(1, 0, 0);
        remainTime = totalSpan - span;
        return span >= totalSpan;
    }

    public bool IsHeliFreeAvaliable(out TimeSpan remainTime)
    {
        var span = DateTime.UtcNow - freeHeliTime;
        var totalSpan = new TimeSpan(1, 0, 0);
        remainTime = totalSpan - span;
        return span >= totalSpan;
    }

    public void SetHasReviewed(bool _hasReviewed)
    {
        hasReviewed = _hasReviewed;
        MyPlayerPrefs.SetInt("HasReviewed", hasReviewed ? 1 : 0);
    }
}
