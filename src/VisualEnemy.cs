/*
 * Shows and hides an enemy with a pooled particle effect, delayed renderer and collider switches,
 * and two state flags. Show and Hide each stop any running routine before starting their own, so
 * the latest call wins and an interrupted routine leaves the flags where it stopped. Each routine
 * clears the opposite flag at its start and sets its own only at the end, so both can be false
 * mid-transition. Awake starts the enemy hidden.
 */
using UnityEngine;
using System.Collections;

public class VisualEnemy : BaseBehaviour, IHideable, IVisibleState
{
    public Transform particlePosition;
    public float hideRendererAfterSeconds;
    public float showRendererAfterSeconds;
    private bool isVisible;
    private bool isHidden;
    private IExplodable iExplodable;
    private IForceLookForward iForceLookForward;
    public Collider baseCollider;
    public bool hideMeshRenderers;
    public bool hideSpriteRenderers;
    public bool alterColliderState;
	
    public bool IsVisible
    {
        get { return this.isVisible; }
    }

    public bool IsHidden
    {
        get { return this.isHidden; }
    }
	
    private void Awake()
    {
        this.iExplodable = GetComponent<IExplodable>();
        this.iForceLookForward = GetComponent<IForceLookForward>();

        if (this.hideMeshRenderers)
            CacheMeshRenderers();

        if (this.hideSpriteRenderers)
            CacheSpriteRenderers();

        // With isHidden already true, the first Hide plays no effect and has no delay; renderers
        // and collider go off one frame later.
        this.isHidden = true;
        Hide();
    }

    IEnumerator ShowRoutine()
    {
        isHidden = false;
        ShowEnemyEffect effect = null; 
        // One frame passes before any effect is claimed or renderers change.
        yield return null;

        // An effect plays only if the enemy was not already visible; otherwise only the delayed
        // renderer switch happens.
        if (!this.isVisible)
        {
            effect = Singleton<EffectsPool>.Instance.Claim<ShowEnemyEffect>();
            effect.SetPosition(this.particlePosition.position);
            effect.enabled = true;
        }

        // Renderers and collider return only after this delay, giving the effect a head start.
        yield return Yielders.GetRealTime(this.showRendererAfterSeconds);

        if (this.alterColliderState && this.baseCollider != null)
            this.baseCollider.enabled = true;

        if (this.hideMeshRenderers)
            EnableMeshRenderers();

        if (this.hideSpriteRenderers)
            EnableSpriteRenderers(); 

        if (effect != null)
        {
            // Waits for the pooled effect to turn itself off before marking the enemy visible.
            while (effect.enabled)
			{
                yield return null;
            }
        }

        this.isVisible = true;
    }

    IEnumerator HideRoutine()
    {
        isVisible = false;
        HideEnemyEffect effect = null;
        yield return null;
        // An effect plays only when not already hidden, and, if the object can explode, only when
        // it is not exploding. An exploding enemy is hidden at once with no effect or delay.
        if (this.iExplodable == null && !this.isHidden)
        {
            effect = Singleton<EffectsPool>.Instance.Claim<HideEnemyEffect>();
            effect.SetPosition(this.particlePosition.position);
            effect.enabled = true;
            yield return Yielders.GetRealTime(this.hideRendererAfterSeconds);
        }
        else if (iExplodable != null && !iExplodable.IsExploding && !this.isHidden)
        {
            effect = Singleton<EffectsPool>.Instance.Claim<HideEnemyEffect>();
            effect.SetPosition(this.particlePosition.position);
            effect.enabled = true;
            yield return Yielders.GetRealTime(this.hideRendererAfterSeconds);
        }

        if (this.alterColliderState && this.baseCollider != null)
            this.baseCollider.enabled = false;

        if (this.hideMeshRenderers)
            DisableMeshRenderers();

        if (this.hideSpriteRenderers)
            DisableSpriteRenderers(); 

        if (effect != null)
        {
            while (effect.enabled)
			{
                yield return null;
            }
        }

        // Once renderers are off, the enemy is turned to face forward, if it supports that.
        if (this.iForceLookForward != null)
        {
            this.iForceLookForward.ForceLookForward();
        }

        this.isHidden = true;
    }
	
    public void Show()
    {
        StopAllCoroutines();
        StartCoroutine(ShowRoutine());
    }
	
    public void Hide()
    {
        StopAllCoroutines();
        StartCoroutine(HideRoutine());
    }
}
