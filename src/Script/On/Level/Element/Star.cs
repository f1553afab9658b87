using UnityEngine;

public class Star : MonoBehaviour
{
}
