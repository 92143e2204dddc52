using UnityEngine;

/// <summary>
/// A Transform handed out by a method, so it can be looked up again on every call.
/// </summary>
public interface IMethodTransform {
	Transform GetTransform();
}
