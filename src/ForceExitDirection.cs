using UnityEngine;

/// <summary>
/// On an exit: the angle the exit cursor's arrow takes over it, whatever the exit's position.
/// </summary>
public class ForceExitDirection : MonoBehaviour {
	public float ForceAngle;
}
