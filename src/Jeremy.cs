/*
 * Works as a door whose open state is this component's enabled flag. Open, Close and ForceClose
 * only toggle enabled, and Unity's OnEnable and OnDisable then cross-fade the legacy Animation to
 * clip 1 or clip 0, optionally playing the attached sound.
 */
using UnityEngine;

[SelectionBase]
public class Jeremy : MonoBehaviour, ISmartDoor
{	
	Animation legacyAnimation;
	AudioSource audioSource;
	
    [SerializeField][ShowOnly]
    int id;
	
	public bool useSpark;
	public bool hideOnDisable;
	public bool playAudio;
	
	public Target target;
	
	public AnimationClip[] animClips;
	public float animFadeLength;
	
	
	public bool UseSpark{get{return useSpark;}}
	public GameObject Go{get{return this.gameObject;}}
	public bool IsOpen{get{return enabled;}}
	
    public int ID
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }
	
	void Awake() {
		legacyAnimation = GetComponent<Animation>();
		audioSource = GetComponent<AudioSource>();
	}
	
	void OnEnable() {
		// animClips needs at least two entries; index 1 is the pose held while enabled.
		legacyAnimation.CrossFade(animClips[1].name, animFadeLength);
		
		if (playAudio && audioSource != null) audioSource.Play();
	}
	
	void OnDisable() {
		if (hideOnDisable) legacyAnimation.CrossFade(animClips[0].name, animFadeLength);
	}
	
	/// <summary>
	/// playSounds is not read; whether audio plays depends only on playAudio in OnEnable.
	/// </summary>
	public void Open(bool playSounds) {
		enabled = true;
	}
	
	public void Close() {
		enabled = false;
	}
	
	public void ForceClose() {
		enabled = false;
	}
	
	public Target GetTarget() {
		return target;
	}
	
	public void Reset() {
		enabled = false;
		// Cross-fades to clip 0 here because OnDisable only does so when hideOnDisable is set, and
		// OnDisable does not run at all if the component was already disabled.
		legacyAnimation.CrossFade(animClips[0].name, animFadeLength);
	}
}
