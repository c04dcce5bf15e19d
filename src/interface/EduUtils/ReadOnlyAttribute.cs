using UnityEngine;

// Marks a field shown read-only in the inspector.
public class ReadOnlyAttribute : PropertyAttribute {
}
