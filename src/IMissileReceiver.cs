using UnityEngine;

/// <summary>
/// Something a missile can hit; ImpactSound picks the sound played at the hit, None for none.
/// </summary>
public interface IMissileReceiver {
	ImpactSoundClip ImpactSound { get; }

	void GetHit();
}
