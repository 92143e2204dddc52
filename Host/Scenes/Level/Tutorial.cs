// The dispatch tutorial, where the table says "tutorial": the turquoise ninja's speech bubble and
// the first container's bubble over the HUD (each a legacy show and hide clip, its text and the
// LocalizedTextDebug beside it, off), the dispatch hint's handle, and the release hint
// (SequenceDispatchTutorial3) watching the lever (Doors' lever ID): while the level plays, no ninja
// has been released, only the first checkpoint is on and the lever is off, the bubble asks, in the
// player's language, to drag a ninja away; releasing one hides it. Art is absent: the clips only
// have lengths. The full dispatch sequence (SequenceDispatchTutorial) needs a stepper and a lever
// sharing one ID, which no level of the Host holds yet.
using UnityEngine;
using UnityEngine.UI;

namespace Host {
    public static class Tutorial {
        public static void Build(Level level) {
            if (!level.Holds("tutorial")) return;

            Canvas canvas = Make.Canvas("Tutorial");
            canvas.sortingOrder = 3;
            Bubble<SpeechBubbleTurcusNinja>(canvas, "BubbleTurcusNinja", new Vector2(0f, 200f));
            Bubble<SpeechBubbleContainer0>(canvas, "BubbleContainer0", new Vector2(-600f, -300f));

            GameObject handle = Make.UI("DispatchHint", canvas.transform, new Vector2(-600f, -200f), new Vector2(200f, 100f), typeof(Image));
            handle.SetActive(false);
            var hint = canvas.gameObject.AddComponent<DispatchTutorialUI>();
            hint.handle = handle;
            hint.enabled = false;

            Make.Object("ReleaseTutorial", level.root, LevelCore.SpawnPosition).AddComponent<SequenceDispatchTutorial3>().doorID = Doors.LeverID;
        }

        static void Bubble<T>(Canvas canvas, string name, Vector2 position) where T : MonoBehaviour {
            GameObject go = Make.UI(name, canvas.transform, position, new Vector2(300f, 120f), typeof(Image));
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            var show = new AnimationClip { name = "ShowSpeechBubble", length = 0.3f };
            var hide = new AnimationClip { name = "HideSpeechBubble", length = 0.3f };
            clips.AddClip(show, show.name);
            clips.AddClip(hide, hide.name);
            Text text = Make.Text("Text", go.transform, Vector2.zero);
            text.gameObject.AddComponent<LocalizedTextDebug>().enabled = false;
            var bubble = (SpeechBubble<T>)(object)go.AddComponent<T>();
            bubble.showSpeechBubble = show;
            bubble.hideSpeechBubble = hide;
        }
    }
}
