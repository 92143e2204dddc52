/*
 * Drives the goal tube's legacy Animation and gives out three ninja anchor transforms. Enabling
 * the component cross-fades in the descend clip. Update watches that clip and disables the
 * component once it ends. OnDisable then releases the ninjas through MinionManager, clears the
 * child trigger's list and plays the ascend clip. Tf reports baseTransform rather than this
 * object's own transform.
 */
using UnityEngine;

[SelectionBase]
public class EndLevel : Singleton<EndLevel>, ITransform, INinjaPositions
{
	private Animation legacyAnimation;
    private EndLevelTrigger endLevelTrigger;

    [Header("References")]
	public Transform baseTransform;
    public Transform handleNinja0;
    public Transform handleNinja1;
    public Transform handleNinja2;

    [Header("Animations")]
	public AnimationClip comeDownGoalTube;
	public AnimationClip goUpGoalTube;
	public AnimationClip idleGoalTube;
	public float crossFadeLength = 0.2f;


    public Transform Tf { get { return baseTransform; } }





	private void Awake()
	{
        // Awake runs before any OnEnable, so the Animation and trigger references are set before
        // OnEnable and OnDisable use them.
        CacheSingleton(this); // must be done here because of the component dependencies below
        legacyAnimation = GetComponent<Animation>();
		endLevelTrigger = GetComponentInChildren<EndLevelTrigger>();
	}

    private void OnEnable()
    {
        legacyAnimation.CrossFade(comeDownGoalTube.name, crossFadeLength);
    }

    private void Update()
    {
        // normalizedTime reaches 1 when the descend clip has played through once, so the ascend
        // clip starts only after the tube is fully down.
        if (legacyAnimation[comeDownGoalTube.name].normalizedTime >= 1)
        {
            enabled = false;
        }
    }

    private void OnDisable()
    {
        if (MinionManager.Exists)
        {
            MinionManager.Instance.EndLevelNinjas(false);
        }
        if (endLevelTrigger) // it differs when starting level 00 because of the instantiation
        {
            endLevelTrigger.Reset();
        }
        legacyAnimation.Play(goUpGoalTube.name);
    }




	private void PlaySound(int id)
	{
        // The traverse sound plays only for ids whose minion is present in the current level.
        if(MinionManager.Instance.MinionExistInLevel (id))
			WorldAudioManager.Instance.PlayTraverseGoalTube();
	}

    private void HideNinja(int id)
    {
        MinionManager.Instance.HideNinja(id);
    }

    public Transform GetNinjaPosition(int id)
    {
        switch (id)
        {
            case 0: return this.handleNinja0;
            case 1: return this.handleNinja1;
            case 2: return this.handleNinja2;
            // Ids outside 0 to 2 give null, so callers must check the result.
            default: return null;
        }
    }
}
