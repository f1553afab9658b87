using UnityEngine;

public class Shark : MonoBehaviour
{
}
