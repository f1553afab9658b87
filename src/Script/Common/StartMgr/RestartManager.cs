/*
 * Calls Restart on every active GameObject that has an IRestart component, using the first such
 * component per object; all lookups finish before any Restart runs.
 */
using System.Collections.Generic;
using UnityEngine;

public static class RestartManager
{
    public static void Restart()
    {
        var allObjs = Object.FindObjectsOfType<GameObject>();
        var list = new List<IRestart>();
        foreach (var item in allObjs)
        {
            var restart = item.GetComponent<IRestart>();
            if (restart != null)
                list.Add(restart);
        }
        foreach (var item in list)
        {
            item.Restart();
        }
    }
}
