using UnityEngine;

public class Monkey : MonoBehaviour
{
}
