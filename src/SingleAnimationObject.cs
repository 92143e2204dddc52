/*
 * Wraps one clip of a legacy Animation component, using clipInfo.name as the key for every lookup,
 * inits for layer, speed and fade times, and debug to mirror live state. AddThisClip registers the
 * clip; most other methods look the state up by name and do nothing, or return positive infinity,
 * when it is absent. Fading stops set stopCommand, and Update, called each frame, stops the clip
 * outright once its weight has reached zero.
 */
using UnityEngine;

[System.Serializable]
public class SingleAnimationObject : AnimationObject
{
    public SingleClipInfo clipInfo = new SingleClipInfo();
    public Inits inits = new Inits();
    public SingleAnalyze debug = new SingleAnalyze();

    /// <summary>
    /// Defaults for a new instance; Unity applies serialized inspector values after the constructor
    /// runs, so saved values replace these.
    /// </summary>
    public SingleAnimationObject()
    {
        this.inits.crossFade = 0.01f;
        this.inits.initialSpeed = 1f;
        this.inits.fadeOutTime = 0.2f;
        this.inits.layer = 1;
        this.inits.blendTime = 0.1f;

        this.debug.isRunning = false;
        this.debug.stopCommand = false;
    }

    public void AddThisClip(ref Animation animation)
    {
        if (clipInfo.clip != null)
        {
            // The clip is stored under clipInfo.name, the same key every later call uses, and its
            // state then gets the layer and starting speed from inits.
            animation.AddClip(this.clipInfo.clip, this.clipInfo.name);
            animation[this.clipInfo.name].layer = this.inits.layer;
            animation[this.clipInfo.name].speed = this.inits.initialSpeed;
            animation[this.clipInfo.name].layer = this.inits.layer;
        }
        else if (clipInfo.name == string.Empty)
        {
            Debug.LogWarning("Animation clip [NAMELESS] not assigned.");
        }
        else
        {
            Debug.LogWarning("Animation clip " + clipInfo.name + " not assigned.");
        }
    }

    /// <summary>
    /// Writes debug.currentSpeed at once, so the read-out changes before the next Update refreshes
    /// it from the state.
    /// </summary>
    public void ModifySpeed(ref Animation animation, float speed)
    {
        if (animation[clipInfo.name] != null)
        {
            animation[this.clipInfo.name].speed = speed;
            debug.currentSpeed = speed;
        }
    }

    public void ModifyNormalizedTime(ref Animation animation, float normalizedTime)
    {
        if (animation[clipInfo.name] != null)
        {
            animation[this.clipInfo.name].normalizedTime = normalizedTime;
        }
    }

    public void ModifyWeight(ref Animation animation, float weight)
    {
        if (animation[clipInfo.name] != null)
        {
            animation[this.clipInfo.name].weight = weight;
            debug.currentWeight = weight;
        }
    }

    /// <summary>
    /// Legacy Play by default stops the other states on the same layer.
    /// </summary>
    public void Play(ref Animation animation)
    {
        if (animation[clipInfo.name] != null)
        {
            animation.Play(this.clipInfo.name);
        }
    }

    /// <summary>
    /// Fades this clip in over inits.crossFade seconds (0.01 by default) while other states on its
    /// layer fade out; the overload lets playMode pick which ones fade.
    /// </summary>
    public void CrossFade(ref Animation animation)
    {
        if (animation[clipInfo.name] != null)
        {
            animation.CrossFade(this.clipInfo.name, this.inits.crossFade);
        }
    }

    public void CrossFade(ref Animation animation, PlayMode playMode)
    {
        if (animation[clipInfo.name] != null)
        {
            animation.CrossFade(this.clipInfo.name, this.inits.crossFade, playMode);
        }
    }

    public void StopInstant(ref Animation animation)
    {
        if (animation[clipInfo.name] != null)
        {
            animation.Stop(this.clipInfo.name);
        }
    }

    /// <summary>
    /// Fades weight to 0 over 0.01 s rather than stopping at once, and sets stopCommand so Update
    /// stops the clip when the weight reaches 0.
    /// </summary>
    public void StopFast(ref Animation animation)
    {
        if (animation[clipInfo.name] != null)
        {
            this.debug.stopCommand = true;
            animation.Blend(this.clipInfo.name, 0f, 0.01f);
        }
    }

    /// <summary>
    /// Same as StopFast but fades over inits.fadeOutTime, 0.2 s by default.
    /// </summary>
    public void StopBlend(ref Animation animation)
    {
        if (animation[clipInfo.name] != null)
        {
            this.debug.stopCommand = true;
            animation.Blend(this.clipInfo.name, 0f, this.inits.fadeOutTime);
        }
    }

    /// <summary>
    /// Uses Unity's default target weight 1 and fade length 0.3 s, not inits.blendTime.
    /// </summary>
    public void Blend(ref Animation animation)
    {
        if (animation[clipInfo.name] != null)
        {
            animation.Blend(this.clipInfo.name);
        }
    }

    public void Blend(ref Animation animation, float targetWeight)
    {
        if (animation[clipInfo.name] != null )
        {
            animation.Blend(this.clipInfo.name, targetWeight, this.inits.blendTime);
        }
    }

    /// <summary>
    /// Loops over every state, yet only ever fades this object's own clip, once per state found on
    /// its layer; with three such states the same Blend call is made three times. It leaves
    /// stopCommand unset, so Update does not stop the clip afterwards.
    /// </summary>
    public void StopLayer(ref Animation animation)
    {
        foreach (AnimationState state in animation)
        {
            if (state.layer == this.inits.layer && animation[this.clipInfo.name].enabled)
            {
                animation.Blend(this.clipInfo.name, 0f, this.inits.fadeOutTime);
            }
        }
    }

    /// <summary>
    /// Copies the state's values into debug, then completes a pending fade-out stop.
    /// </summary>
    public void Update(ref Animation animation)
    {
        if (animation[clipInfo.name] != null)
        {
            debug.isRunning = animation.IsPlaying(this.clipInfo.name);
            debug.currentSpeed = animation[this.clipInfo.name].speed;
            debug.currentWeight = animation[this.clipInfo.name].weight;
            debug.normalizedTime = animation[this.clipInfo.name].normalizedTime;

            // For example, after StopBlend with fadeOutTime 0.2 the weight falls to 0 in about 0.2
            // s, and the first Update that sees a weight of 0 or less stops the clip and clears
            // the flag.
            if (debug.isRunning && debug.currentWeight <= 0f && debug.stopCommand )
            {
                animation.Stop(this.clipInfo.name);
                debug.stopCommand = false;
            }
        }
    }

    /// <summary>
    /// Positive infinity marks a missing state, a value a real weight, normalized time or time does
    /// not take here, so callers need to check for it before using the result.
    /// </summary>
    public float GetWeight(ref Animation animation)
    {
        if (animation[this.clipInfo.name])
        {
            return animation[clipInfo.name].weight;
        }
        return float.PositiveInfinity;
    }

    public float GetNormalizedTime(ref Animation animation)
    {
        if (animation[this.clipInfo.name])
        {
            return animation[this.clipInfo.name].normalizedTime;
        }
        return float.PositiveInfinity;
    }

    public float GetTime(ref Animation animation)
    {
        if (animation[this.clipInfo.name])
        {
            return animation[this.clipInfo.name].time;
        }
        return float.PositiveInfinity;
    }

    public void SetWrapMode(ref Animation animation, WrapMode wrapMode)
    {
        if (animation[clipInfo.name])
        {
            animation[clipInfo.name].wrapMode = wrapMode;
        }
    }
}
