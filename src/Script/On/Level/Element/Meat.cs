using UnityEngine;

public class Meat : MonoBehaviour
{
}
