// The level tutorials. Where the table says "tutorial": the turquoise ninja's speech bubble and
// the first container's bubble over the HUD (each a legacy show and hide clip, its text and the
// LocalizedTextDebug beside it, off), the dispatch hint's handle, and the release hint
// (SequenceDispatchTutorial3) watching the lever (Doors' lever ID): while the level plays, no ninja
// has been released, only the first checkpoint is on and the lever is off, the bubble asks, in the
// player's language, to drag a ninja away; releasing one hides it; and the input hint's popup, shown
// once as a ninja first walks into its trigger ahead of the tube; further on, a trigger shows the
// container's bubble, hidden by the next joystick move and then shown no more; and the lever
// tutorial (switched on by TutorialBase), pointing at the level's two levers until both are on. Where it says "dispatch": the same
// bubbles and the full dispatch sequence (SequenceDispatchTutorial) on the stepper and the lever
// that share Doors' tutorial ID: release a ninja, stand on the stepper, take turquoise out of the
// container, pull the lever, regroup. It is a sticky tutorial, one of the level's tutorial objects
// that TutorialBase switches on: it takes a slot of the HUD's dock, which runs it again on a press.
// Where it says "basics": the same bubbles and the group's bubble, the short dispatch tutorial
// (only the release step, while no ninja is released), and two sticky tutorials in the dock, the
// dash group's and the reassembling's, which runs the two-ninja tutorial: release pink, switch to
// turquoise's group, then regroup, and the group's bubble shows for a while. Art is absent: the clips only
// have lengths, the hint's bubble has no words and the dash group's tutorial only its dock icon.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
    public static class Tutorial {
        /// Where the input hint's trigger stands from the spawn tube.
        public static readonly Vector3 InputHintOffset = new Vector3(0f, 0f, 3.5f);
        /// Where the move hint's trigger stands from the spawn tube.
        public static readonly Vector3 MoveHintOffset = new Vector3(0f, 0f, 7f);

        public static void Build(Level level) {
            if (!level.Holds("tutorial") && !level.Holds("dispatch") && !level.Holds("basics")) return;

            Canvas canvas = Make.Canvas("Tutorial");
            canvas.sortingOrder = 3;
            Bubble<SpeechBubbleTurcusNinja>(canvas, "BubbleTurcusNinja", new Vector2(0f, 200f));
            GameObject container = Bubble<SpeechBubbleContainer0>(canvas, "BubbleContainer0", new Vector2(-600f, -300f));

            GameObject handle = Make.UI("DispatchHint", canvas.transform, new Vector2(-600f, -200f), new Vector2(200f, 100f), typeof(Image));
            handle.SetActive(false);
            var hint = canvas.gameObject.AddComponent<DispatchTutorialUI>();
            hint.handle = handle;
            hint.enabled = false;

            var tutorialObjects = new List<GameObject>();
            if (level.Holds("tutorial")) {
                Make.Object("ReleaseTutorial", level.root, LevelCore.SpawnPosition).AddComponent<SequenceDispatchTutorial3>().doorID = Doors.LeverID;
                InputHint(level, canvas);
                MoveHint(level, container);
                var levers = Make.Object("LeverTutorial", level.root).AddComponent<StickyLever>();
                levers.firstLeverId = Doors.LeverID;
                levers.secondLeverId = Doors.SecondLeverID;
                levers.gameObject.SetActive(false);
                tutorialObjects.Add(levers.gameObject);
            }
            if (level.Holds("dispatch")) {
                var sequence = Make.Object("DispatchTutorial", level.root).AddComponent<SequenceDispatchTutorial>();
                sequence.doorActivatorID = Doors.TutorialID;
                sequence.enabled = false;
                // A sticky tutorial: it takes the dock's first slot as its object is switched on, and
                // a press on the slot runs the sequence again from its first step.
                var sticky = sequence.gameObject.AddComponent<StickyTutorial>();
                sticky.tutorial = sequence;
                sticky.dockSprite = Make.Sprite("DispatchTutorial");
                sequence.gameObject.SetActive(false);
                tutorialObjects.Add(sequence.gameObject);
                Dock();
            }
            if (level.Holds("basics")) {
                Bubble<SpeechBubbleDouble>(canvas, "BubbleDouble", new Vector2(0f, 350f));
                var release = Make.Object("ShortDispatchTutorial", level.root).AddComponent<SequenceDispatchTutorial2>();
                release.gameObject.SetActive(false);
                tutorialObjects.Add(release.gameObject);
                tutorialObjects.Add(Sticky<DashGroupSticky>(level, "DashGroupSticky", null));
                var twoNinjas = Make.Disabled(Make.Object("ReassambleSticky", level.root).AddComponent<SequenceTwoNinjas>());
                twoNinjas.doubleBubbleTime = 3f;
                tutorialObjects.Add(Sticky<ReassambleSticky>(level, "ReassambleSticky", twoNinjas));
                Dock();
            }
            var tutorialBase = Make.Add<TutorialBase>("TutorialBase", level.root);
            tutorialBase.tutorialObjects = tutorialObjects.ToArray();
            tutorialBase.enabled = false;
        }

        /// A sticky tutorial's object, off until TutorialBase switches it on: its part switches its
        /// StickyTutorial on or activates it, which takes a dock slot and runs the tutorial given.
        static GameObject Sticky<T>(Level level, string name, MonoBehaviour tutorial) where T : MonoBehaviour {
            GameObject go = tutorial != null ? tutorial.gameObject : Make.Object(name, level.root);
            var sticky = Make.Disabled(go.AddComponent<StickyTutorial>());
            sticky.tutorial = tutorial;
            sticky.dockSprite = Make.Sprite(name);
            go.AddComponent<T>();
            go.SetActive(false);
            return go;
        }

        /// The move hint: a trigger further ahead of the tube shows the container's bubble as a ninja
        /// walks in; the next joystick move hides it, and with showOnlyOnce the trigger is done.
        static void MoveHint(Level level, GameObject bubble) {
            GameObject go = Make.Object("MoveTutorial", level.root, LevelCore.SpawnPosition + MoveHintOffset);
            var box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(4f, 2f, 1f);
            box.isTrigger = true;
            var trigger = go.AddComponent<TutorialCollider>();
            trigger.tutorialElement = bubble;
            trigger.showOnlyOnce = true;
            bubble.AddComponent<HideOnMoveJoystick>().tutorialCollider = trigger;
        }

        /// The input hint: a popup handle whose clip plays once when a ninja first walks into the
        /// trigger a few steps ahead of the spawn tube; it shows only once.
        static void InputHint(Level level, Canvas canvas) {
            GameObject handle = Make.UI("InputHint", canvas.transform, new Vector2(0f, -200f), new Vector2(300f, 150f), typeof(Image));
            handle.SetActive(false);
            var manager = canvas.gameObject.AddComponent<InputTutorialManager>();
            manager.handle = handle;
            manager.legacyAnimation = canvas.gameObject.AddComponent<Animation>();
            manager.legacyAnimation.playAutomatically = false;
            manager.legacyAnimation.clip = new AnimationClip { name = "InputHint", length = 1.5f };
            manager.legacyAnimation.AddClip(manager.legacyAnimation.clip, manager.legacyAnimation.clip.name);
            manager.enabled = false;

            GameObject go = Make.Object("InputTutorial", level.root, LevelCore.SpawnPosition + InputHintOffset);
            var box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(4f, 2f, 1f);
            box.isTrigger = true;
            var input = go.AddComponent<InputTutorial>();
            input.showOnlyOnce = true;
            input.enabled = false;
        }

        static GameObject Bubble<T>(Canvas canvas, string name, Vector2 position) where T : MonoBehaviour {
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
            return go;
        }

        /// The HUD's dock (the camera rig makes it empty) gets three slots for sticky tutorials,
        /// hidden until a tutorial takes one.
        static void Dock() {
            DockManager dock = Object.FindObjectOfType<DockManager>();
            dock.dockStickyTutorial = new DockStickyTutorial[3];
            for (int i = 0; i < 3; i++) {
                GameObject go = Make.UI("Slot" + i, dock.transform, new Vector2(-120f + 120f * i, 0f), new Vector2(100f, 100f), typeof(Image), typeof(Button));
                var slot = go.AddComponent<DockStickyTutorial>();
                slot.rectTransform = go.GetComponent<RectTransform>();
                slot.button = go.GetComponent<Button>();
                slot.image = go.GetComponent<Image>();
                slot.id = i;
                slot.highLight = Make.UI("Highlight", go.transform, Vector2.zero, new Vector2(110f, 110f), typeof(Image), typeof(Button)).GetComponent<Button>();
                slot.enabled = false;
                dock.dockStickyTutorial[i] = slot;
            }
        }
    }
}
