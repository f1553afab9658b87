using UnityEngine;

public class SteamArea : MonoBehaviour
{
}
