using UnityEngine;

public class Swirl : MonoBehaviour
{
}
