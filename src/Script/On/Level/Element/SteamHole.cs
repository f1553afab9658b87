using UnityEngine;

public class SteamHole : MonoBehaviour
{
}
