using System;

/// <summary>
/// Marks a serialized field that the normal inspector does not show; it is still saved.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class HideInNormalInspector : Attribute {
}
