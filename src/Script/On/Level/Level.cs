using UnityEngine;

public class Level : MonoBehaviour
{
    public Helicopter helicopter;
    /// <summary>
    /// A negative tutorID means none. LevelManager.Scan never flags negatives as duplicates.
    /// </summary>
    public int tutorID = -1;
    public Texture2D thumb;
}
