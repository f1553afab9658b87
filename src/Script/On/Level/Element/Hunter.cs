using UnityEngine;

public class Hunter : MonoBehaviour
{
}
