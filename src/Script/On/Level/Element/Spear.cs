using UnityEngine;

public class Spear : MonoBehaviour
{
}
