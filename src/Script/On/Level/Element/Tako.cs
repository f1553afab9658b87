using UnityEngine;

public class Tako : MonoBehaviour
{
}
