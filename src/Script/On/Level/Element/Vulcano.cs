using UnityEngine;

public class Vulcano : MonoBehaviour
{
}
