using UnityEngine;

public class PathFinder : MonoBehaviour
{
}
