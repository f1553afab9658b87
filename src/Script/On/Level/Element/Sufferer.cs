using UnityEngine;

public class Sufferer : MonoBehaviour
{
}
