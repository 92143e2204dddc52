/*
 * Concrete speech bubble type that has its own singleton instance.
 */
using UnityEngine;

public class SpeechBubbleContainer0 : SpeechBubble<SpeechBubbleContainer0>
{
}
