using UnityEngine;

/// <summary>
/// Empty component with no members or behaviour.
/// </summary>
public class LaneSetter : MonoBehaviour {
}
