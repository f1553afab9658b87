using UnityEngine;

public class Cave : MonoBehaviour
{
}
