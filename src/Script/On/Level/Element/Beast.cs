using UnityEngine;

public class Beast : MonoBehaviour
{
}
