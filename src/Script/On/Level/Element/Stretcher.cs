using UnityEngine;

public class Stretcher : MonoBehaviour
{
}
