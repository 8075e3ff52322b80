using UnityEngine;

/// <summary>
/// Marks the spot inside a rocket where the knight sits.
/// </summary>
public class LocalVIP : MonoBehaviour
{
}
