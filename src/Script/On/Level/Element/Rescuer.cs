using UnityEngine;

public class Rescuer : MonoBehaviour
{
}
