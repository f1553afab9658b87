using UnityEngine;

public class ShowPiece : MonoBehaviour
{
    public Helicopter helicopter;
    public int heliSkinIdx;

    void Awake()
    {
        G.showPiece = this;
    }

    /// <summary>
    /// heliSkinIdx must match the shown skin, because HeliSkinPage.OnItemClick compares against it.
    /// </summary>
    public void SetHeliSkin(int skinIdx)
    {
        heliSkinIdx = skinIdx;
        helicopter.SetSkin(skinIdx);
    }
}
