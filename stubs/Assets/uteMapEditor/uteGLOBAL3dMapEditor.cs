// Replacement for the uteMapEditor asset's uteGLOBAL3dMapEditor, here only its flag saying whether the
// 3D level editor is running. It is false in play; the Host's level-editor scene sets it.
public static class uteGLOBAL3dMapEditor {
	/// <summary>
	/// True while the level editor runs; level objects then skip their in-game behaviour.
	/// </summary>
	public static bool isEditorRunning;
}
