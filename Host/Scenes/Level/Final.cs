// The ending, where the table says "final": two final vats just ahead of the spawn tube, within the
// yellow ninja's pacify pulse from the spawn spot (a missile hit breaks one;
// the second broken vat starts the FinalLevelSequence), the sequence's two focus cameras (the
// exterior shot and the credits shot), the spots the ninjas walk to in two legs, the credits (a
// handle shown while their clip plays) and, as a level has none of its own, the loading block the
// sequence covers the screen with before the next level loads, and the stores' managers it submits the
// score through. Art is absent: the legacy clips only
// have lengths.
using UnityEngine;

namespace Host {
    public static class Final {
        public static readonly Vector3 VatPosition0 = LevelCore.SpawnPosition + new Vector3(-1.5f, 0f, 1.5f);
        public static readonly Vector3 VatPosition1 = LevelCore.SpawnPosition + new Vector3(1.5f, 0f, 1.5f);
        public static readonly Vector3 WalkPosition = new Vector3(6f, 0f, 12f);

        public static void Build(Level level) {
            if (!level.Holds("final")) return;

            Vat(level, "FinalVat0", VatPosition0);
            Vat(level, "FinalVat1", VatPosition1);

            GameObject go = Make.Object("FinalLevelSequence", level.root);
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            clips.clip = new AnimationClip { name = "FinalLevel", length = 2f };
            clips.AddClip(clips.clip, clips.clip.name);
            var sequence = go.AddComponent<FinalLevelSequence>();
            sequence.firstFocusCamera = Focus(level, "FirstFocus", VatPosition0);
            sequence.creditsFocusCamera = Focus(level, "CreditsFocus", WalkPosition);
            sequence.musicClip = Make.Clip("FinalMusic", 30f);
            sequence.ninjaPositions0 = Spots(level, "WalkSpots0", WalkPosition);
            sequence.ninjaPositions1 = Spots(level, "WalkSpots1", WalkPosition + new Vector3(0f, 0f, 4f));
            sequence.animationStartDelay = 0.5f;
            sequence.ninjaWalkStartDelay0 = 0.5f;
            sequence.ninjaWalkStartDelay1 = 2f;
            sequence.showCreditsDelay = 3f;
            sequence.moveCameraCreditsDelay = 2.5f;
            sequence.emoticon = Make.Sprite("Happy");
            sequence.emoticonStartDelay = 1f;
            sequence.emoticonHideDelay = 2.5f;
            sequence.delayBetweenEmoticons = 0.5f;
            // The vat enables the sequence; it starts on enable.
            sequence.enabled = false;

            Credits(level);
            // The sequence submits the score through both stores' managers, which only the menu makes.
            if (Object.FindObjectOfType<AndroidManager>() == null) MenuScene.StoreManagers();
            if (Object.FindObjectOfType<LoadingScreen>() == null) MenuScene.Loading();
        }

        /// A vat a missile breaks: its break clip, glass sound, the collider missiles hit and the
        /// Aimable a shuriken is aimed at.
        static void Vat(Level level, string name, Vector3 position) {
            GameObject go = Make.Object(name, level.root, position);
            go.AddComponent<SphereCollider>().radius = 0.8f;
            go.AddComponent<Aimable>();
            var vat = go.AddComponent<FinalVat>();
            vat.legacyAnimation = go.AddComponent<Animation>();
            vat.legacyAnimation.playAutomatically = false;
            vat.breakFinalVAT = new AnimationClip { name = "BreakFinalVAT", length = 1f };
            vat.legacyAnimation.AddClip(vat.breakFinalVAT, vat.breakFinalVAT.name);
            vat.crossFadeLength = 0.2f;
            vat.breakGlass = Make.Source(Make.Object("BreakGlass", go.transform), Make.Clip("BreakGlass", 1f));
        }

        /// A focus camera the sequence enables: it glides to its point and stays there.
        static FocusCamera Focus(Level level, string name, Vector3 point) {
            GameObject go = Make.Object(name, level.root, point);
            var focus = go.AddComponent<FocusCamera>();
            focus.focusObject = Make.Object(name + "Point", go.transform, point).transform;
            focus.focusSettings = new MoveCameraSettings();
            focus.retractSettings = new RetractCameraSettings();
            focus.stayForever = true;
            focus.freezeControlsOnEnable = false;
            focus.enabled = false;
            return focus;
        }

        static Transform[] Spots(Level level, string name, Vector3 center) {
            Transform parent = Make.Object(name, level.root, center).transform;
            var spots = new Transform[3];
            for (int id = 0; id < 3; id++) spots[id] = Make.Object("Spot" + id, parent, center + new Vector3(id - 1f, 0f, 0f)).transform;
            return spots;
        }

        /// The credits: a canvas whose handle shows while the credits clip plays.
        static void Credits(Level level) {
            Canvas canvas = Make.Canvas("Credits");
            canvas.sortingOrder = 5;
            GameObject handle = Make.UI("Handle", canvas.transform, Vector2.zero, new Vector2(Screen.width, Screen.height));
            Make.Text("Roll", handle.transform, Vector2.zero).text = "Credits";
            handle.SetActive(false);
            var credits = canvas.gameObject.AddComponent<CreditsManager>();
            credits.handle = handle;
            credits.legacyAnimation = canvas.gameObject.AddComponent<Animation>();
            credits.legacyAnimation.playAutomatically = false;
            credits.legacyAnimation.clip = new AnimationClip { name = "Credits", length = 4f };
            credits.legacyAnimation.AddClip(credits.legacyAnimation.clip, "Credits");
            credits.enabled = false;
        }
    }
}
