/*
 * Declares the serializable settings and status containers used by animation wrappers: start
 * parameters, clip and name pairs for one or two clips, runtime read-outs, and a choice between
 * crossfade and blend fade-in.
 */
using UnityEngine;

[System.Serializable]
public class AnimationObject
{
    protected Animation animation;

    [System.Serializable]
    public class Inits
    {
        [Range(0f, 10f)]
        public float initialSpeed;

        [Range(0f, 10f)]
        public float blendTime;

        [Range(0f, 10f)]
        public float crossFade;

        [Range(0f, 10f)]
        public float fadeOutTime;

        [Range(0, 50)]
        public int layer;

        public string info;
    }
    
    [System.Serializable]
    public class SingleClipInfo
    {
        public AnimationClip clip;
        public string name;
    }

    [System.Serializable]
    public class DoubleClipInfo
    {
        public AnimationClip leftClip;
        public AnimationClip rightClip;
        public string leftName;
        public string rightName;
    }

    [System.Serializable]
    public class SingleAnalyze
    {
        [ShowOnly]
        public float currentSpeed;

        [ShowOnly]
        public float currentWeight;

        [ShowOnly]
        public float normalizedTime;

        [ShowOnly]
        public bool isRunning;

        [ShowOnly]
        public bool stopCommand;
    }

    [System.Serializable]
    public class DoubleAnalyze
    {
        [ShowOnly]
        public bool leftIsRunning;

        [ShowOnly]
        public bool rightIsRunning;
        
        [ShowOnly]
        public float leftCurrentWeight;

        [ShowOnly]
        public float rightCurrentWeight;

        [ShowOnly]
        public bool leftStopCommand;

        [ShowOnly]
        public bool rightStopCommand;

        [ShowOnly]
        public float currentSpeed;
    }



    public enum FadeInMode
    {
        Crossfade,
        Blend
    }


}
