using UnityEngine;

public class Tornado : MonoBehaviour
{
}
