// The story, where the table says "story": the dark street's canvas (its subtitles, read from the
// language files, and the blocking screen), the story scene stepping through its sequence (the comic,
// then the commercial whose speech shows the subtitles) before its own animation plays, and the
// hold-to-skip button: a long enough hold skips the story behind the loading block. Art is absent:
// the legacy clips only have lengths and the clips' sounds are silent.
using UnityEngine;
using UnityEngine.UI;

namespace Host {
    public static class Story {
        public static void Build(Level level) {
            if (!level.Holds("story")) return;
            if (Object.FindObjectOfType<LoadingScreen>() == null) MenuScene.Loading();

            Canvas canvas = Make.Canvas("Story");
            canvas.sortingOrder = 4;
            canvas.gameObject.AddComponent<Animation>();
            var street = canvas.gameObject.AddComponent<DarkStreetLevelCanvas>();
            street.blockingScreen = Make.UI("Blocking", canvas.transform, Vector2.zero, new Vector2(Screen.width, Screen.height), typeof(Image)).GetComponent<Image>();
            street.blockingScreen.enabled = false;
            street.text = Make.Text("Subtitle", canvas.transform, new Vector2(0f, -250f));
            street.subtitleKeys = new[] { "COMMERCIAL_SUBTITLE_0", "COMMERCIAL_SUBTITLE_1", "COMMERCIAL_SUBTITLE_2", "COMMERCIAL_SUBTITLE_3" };
            Skip(canvas);

            GameObject go = Make.Object("StoryScene", level.root);
            go.SetActive(false);
            Clip(go.AddComponent<Animation>(), "Story", 6f);
            Make.Object("StoryCamera", go.transform).AddComponent<Camera>().enabled = false;

            GameObject comicObject = Make.Object("Comic", go.transform);
            var comic = comicObject.AddComponent<Comic>();
            comic.cam = Camera(comicObject);
            comic.legacyAnimation = Clip(comicObject.AddComponent<Animation>(), "Comic", 2f);
            comic.music = Smart(comicObject, "ComicMusic", 2f);
            comic.enabled = false;

            GameObject commercialObject = Make.Object("Commercial", go.transform);
            var commercial = commercialObject.AddComponent<Commercial>();
            commercial.cam = Camera(commercialObject);
            commercial.legacyAnimation = Clip(commercialObject.AddComponent<Animation>(), "Commercial", 4f);
            commercial.speech = Smart(commercialObject, "CommercialSpeech", 4f);
            commercial.jingle = Smart(commercialObject, "CommercialJingle", 1f);
            commercial.subtitleOn = new[] { 0f, 1f, 2f, 3f };
            commercial.enabled = false;

            var story = go.AddComponent<StoryScene>();
            story.sequence = new MonoBehaviour[] { comic, commercial };
            story.animationDelay = 0.5f;
            go.SetActive(true);
        }

        /// The hold-to-skip button: its radial fills while held, its group fades in on a press.
        static void Skip(Canvas canvas) {
            GameObject go = Make.UI("Skip", canvas.transform, new Vector2(400f, -250f), new Vector2(100f, 100f), typeof(Image), typeof(CanvasGroup));
            Image radial = Make.UI("Radial", go.transform, Vector2.zero, new Vector2(100f, 100f), typeof(Image)).GetComponent<Image>();
            var skip = go.AddComponent<HoldToSkip>();
            skip.handle = go.GetComponent<RectTransform>();
            skip.radial = radial;
            skip.renderers = new UnityEngine.EventSystems.UIBehaviour[] { radial };
            skip.canvasGroup = go.GetComponent<CanvasGroup>();
            skip.time = 2f;
        }

        static Camera Camera(GameObject go) {
            Camera cam = Make.Object(go.name + "Camera", go.transform).AddComponent<Camera>();
            cam.enabled = false;
            return cam;
        }

        static Animation Clip(Animation clips, string name, float seconds) {
            clips.playAutomatically = false;
            clips.clip = new AnimationClip { name = name, length = seconds };
            clips.AddClip(clips.clip, name);
            return clips;
        }

        static SmartAudioSource Smart(GameObject parent, string name, float seconds) {
            GameObject go = Make.Object(name, parent.transform);
            Make.Source(go, Make.Clip(name, seconds));
            return go.AddComponent<SmartAudioSource>();
        }
    }
}
