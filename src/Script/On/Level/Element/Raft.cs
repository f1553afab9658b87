using UnityEngine;

public class Raft : MonoBehaviour
{
}
