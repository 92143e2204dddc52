using UnityEngine;

/// <summary>
/// A push lasts pushTime seconds and moves speed units per second.
/// </summary>
[System.Serializable]
public class PushSettings {
	public float pushTime;
	public float speed;
}
