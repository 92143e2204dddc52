/*
 * A SmartAudioSource subtype with no added members, so ambient sources can be found by type.
 */
using UnityEngine;

public class AmbientAudioSource : SmartAudioSource {
}
