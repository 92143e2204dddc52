using UnityEngine;

/// <summary>
/// Something that notices a position and goes there, like a guard hearing a noise. AddPosition
/// returns false when the request is refused. The shorter calls leave out the noise owner and
/// walk position, stop on the call and use no juice.
/// </summary>
public interface INotice {
	bool AddPosition(Transform owner, Vector3 position, bool perfectPlacement, INoiseOwner iNoiseOwner = null,
		Transform walkPosition = null, bool stopOnCall = true, bool useJuice = false);
}
