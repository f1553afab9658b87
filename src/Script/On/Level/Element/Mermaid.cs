using UnityEngine;

public class Mermaid : MonoBehaviour
{
}
