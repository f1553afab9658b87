using System.Linq;
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    public Level[] levels;

    internal int[] tutorIDs;
    internal Texture2D[] thumbs;
    internal bool[] hasDuplicateTutorIdx;

    int levelIdx;

    void Awake()
    {
        G.levelManager = this;
    }

    public void Scan()
    {
        tutorIDs = levels.Select(level => level.tutorID).ToArray();
        thumbs = levels.Select(level => level.thumb).ToArray();
        // A level is flagged when another level shares its non-negative tutorID. Each check scans
        // the whole array.
        hasDuplicateTutorIdx = tutorIDs.Select(id => id >= 0 && tutorIDs.Count(other => other == id) > 1).ToArray();
    }

    public int GetCurrentLevelIdx()
    {
        // Level indices are 1-based, so an empty store starts at level 1.
        return MyPlayerPrefs.GetInt("LevelIdx", 1);
    }

    public void PreSaveNextLevelIdx()
    {
        // Saves the following index before the level is left, so the next start opens it.
        MyPlayerPrefs.SetInt("LevelIdx", levelIdx + 1);
    }

    public void LoadLevel(int levelIdx)
    {
        this.levelIdx = levelIdx;
        MyPlayerPrefs.SetInt("LevelIdx", levelIdx);
        if (G.level != null)
        {
            Destroy(G.level.gameObject);
        }
        // The 1-based index wraps past the last level: with 3 levels, index 4 loads levels[0]. An
        // index below 1 gives a negative array index.
        G.level = Instantiate(levels[(levelIdx - 1) % levels.Length]);
        // G.record must already be loaded here.
        G.level.helicopter.SetSkin(G.record.heliSkin);
        G.ui.levelLabel.SetLevelIdx(levelIdx);
    }
}
