// The Host's scene table: each scene's name, build index and builder. A builder makes the scene's
// objects in code, with their components and inspector values set as the scene file would.
using UnityEngine.SceneManagement;

namespace Host {
    public static class Scenes {
        public const string Menu = "Menu";

        public static void Register() {
            SceneManager.Register(Menu, 0, MenuScene.Build);
            SceneManager.Register(EditorScene.Name, -1, EditorScene.Build);
            for (int i = 1; i <= LevelScene.Count; i++) {
                int index = i;
                SceneManager.Register(LevelScene.Name(index), index, () => LevelScene.Build(index));
            }
        }
    }
}
