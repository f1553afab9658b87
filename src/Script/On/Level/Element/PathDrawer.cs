using UnityEngine;

public class PathDrawer : MonoBehaviour
{
}
