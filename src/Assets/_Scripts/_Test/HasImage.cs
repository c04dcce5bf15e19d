/*
 * A component whose only content is a boolean flag set in the inspector.
 */
using UnityEngine;

public class HasImage : MonoBehaviour {
	public bool HasAnImage = false;
}
