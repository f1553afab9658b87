using System.Collections.Generic;
using UnityEngine;

public class LevelSelectUI : MonoBehaviour
{
    public LevelSelectSlot slotTemplate;
    List<LevelSelectSlot> slots = new List<LevelSelectSlot>();

    /// <summary>
    /// Rebuilds every slot from the arrays filled by LevelManager.Scan, which must have run first.
    /// </summary>
    public void Refresh()
    {
        foreach (var slot in slots)
        {
            Destroy(slot.gameObject);
        }
        slots.Clear();

        var levelManager = G.levelManager;
        for (int i = 0; i < levelManager.tutorIDs.Length; i++)
        {
            var slot = Instantiate(slotTemplate);
            slot.gameObject.name = "Slot" + (i + 1);
            slot.transform.SetParent(transform);
            // Slot numbers are 1-based to match LoadLevel. The names Slot1, Slot2… are what clicks
            // use.
            slot.Set(this, i + 1, levelManager.tutorIDs[i], levelManager.thumbs[i], levelManager.hasDuplicateTutorIdx[i]);
            slots.Add(slot);
        }
    }

    /// <summary>
    /// idx is 1-based and saved as the current level.
    /// </summary>
    public void OnButtonClick(int idx)
    {
        G.levelManager.LoadLevel(idx);
        gameObject.SetActive(false);
    }
}
