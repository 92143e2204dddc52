using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the game's behaviours: caches the renderers and behaviours below it so subclasses can hide
/// and show them together without deactivating the GameObject.
/// </summary>
public abstract class BaseBehaviour : MonoBehaviour {
	private List<MeshRenderer> meshRenderers = new List<MeshRenderer>();
	private List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>();
	private List<MonoBehaviour> monoBehaviours = new List<MonoBehaviour>();

	#region Mesh renderers
	protected void CacheMeshRenderers() {
		meshRenderers.Clear();
		meshRenderers.AddRange(GetComponentsInChildren<MeshRenderer>(true));
	}

	protected void EnableMeshRenderers() {
		SetEnabled(meshRenderers, true);
	}

	protected void DisableMeshRenderers() {
		SetEnabled(meshRenderers, false);
	}
	#endregion

	#region Sprite renderers
	protected void CacheSpriteRenderers() {
		spriteRenderers.Clear();
		spriteRenderers.AddRange(GetComponentsInChildren<SpriteRenderer>(true));
	}

	protected void EnableSpriteRenderers() {
		SetEnabled(spriteRenderers, true);
	}

	protected void DisableSpriteRenderers() {
		SetEnabled(spriteRenderers, false);
	}
	#endregion

	#region MonoBehaviours
	/// <summary>
	/// Every behaviour below this one except itself, so disabling them never disables the caller.
	/// </summary>
	protected void CacheMonoBehaviours() {
		monoBehaviours.Clear();
		monoBehaviours.AddRange(GetComponentsInChildren<MonoBehaviour>(true));
		monoBehaviours.Remove(this);
	}

	protected void EnableMonoBehaviours() {
		for (int i = 0; i < monoBehaviours.Count; i++) {
			monoBehaviours[i].enabled = true;
		}
	}

	protected void DisableMonoBehaviours() {
		for (int i = 0; i < monoBehaviours.Count; i++) {
			monoBehaviours[i].enabled = false;
		}
	}
	#endregion

	private static void SetEnabled<T>(List<T> renderers, bool state) where T : Renderer {
		for (int i = 0; i < renderers.Count; i++) {
			renderers[i].enabled = state;
		}
	}
}
