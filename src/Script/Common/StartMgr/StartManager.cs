using UnityEngine;

public class StartManager : MonoBehaviour
{
    /// <summary>
    /// The record must exist and be started before LoadLevel, because LoadLevel reads
    /// G.record.heliSkin.
    /// </summary>
    void Start()
    {
        G.record = new Record();
        G.record.Start();
        G.levelManager.LoadLevel(G.levelManager.GetCurrentLevelIdx());
    }
}
