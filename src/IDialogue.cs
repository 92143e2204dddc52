using UnityEngine;

/// <summary>
/// Speech bubble over a ninja, with one or two sprites or a single symbol.
/// </summary>
public interface IDialogue {
	void ShowDialogue(Sprite sprite, TalkAnimation talkAnimation);
	void ShowDialogue(Sprite sprite0, Sprite sprite1, TalkAnimation talkAnimation);
	void ShowSymbol(Sprite symbol);
	void HideDialogue();
}
