using UnityEngine;

public class EarthFX : MonoBehaviour
{
}
