using UnityEngine;

/// <summary>
/// The ninja's body as the player sees it: Show and Hide switch every mesh renderer below the
/// ninja together, as when the tubes let it out or take it in.
/// </summary>
public class VisualMinion2 : BaseBehaviour, IHideable
{
	void Awake()
	{
		CacheMeshRenderers();
	}

	public void Show()
	{
		EnableMeshRenderers();
	}

	public void Hide()
	{
		DisableMeshRenderers();
	}
}
