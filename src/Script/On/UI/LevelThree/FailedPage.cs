/*
 * A component with no members, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailedPage : MonoBehaviour
{
}
