/*
 * Asset holding prefab and material references, created from the MyData/PrefabData menu entry.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "MyData/PrefabData ")]
public class PrefabData : ScriptableObject
{
    /// <summary>
    /// Fields typed as components accept only objects that carry that component.
    /// </summary>
    public Helicopter helicopter;
    public Tornado tornado;

    public Vulcano vulcano;
    public SteamArea steam;
    public SteamHole steamHole;

    public Rescuer rescuer;
    public Sufferer suffer;
    public Stretcher stretcher;

    public PathRecorder pathRecorder;
    public PathFinder pathFinder;
    public PathDrawer pathDrawer;

    public Goal goal;

    /// <summary>
    /// GameObject fields such as this one accept any object.
    /// </summary>
    public GameObject stone;

    //普通材质
    public Material[] earthMats;
    public Material[] earthMats_winter;

    //GPU 材质
    public Material[] earthMats_gpu;
    public Material[] earthMats_winter_gpu;

    public EarthFX earthFX;

    public Beast beast;
    public GameObject fightingSmoke;
    public GameObject biteSmoke;
    public Spear spear;
    public Hunter hunter;
    public Meat meat;
    public GameObject meatCrumbs;

    public Shark shark;
    public Fruit fruit;
    public Monkey monkey;
    public Star star;
    public Tako tako;
    public Cave cave;
    public Raft raft;
    public Mermaid mermaid;

    public Bomb bomb;
    public Swirl swirl;
}
