/*
 * These rotated bounds can stand in for the camera's normal bounds. Use installs them and Dismiss
 * restores the normal ones, each acting only when the current state differs, and both retune
 * SmoothFollow smoothing for duration seconds.
 */
using UnityEngine;

public class PartialRotatableBounds : RotatableBounds {


    private bool IsInUse() {
        return Singleton<LimitPositionCamera>.Instance.IsUsingOverrideBounds(this);
    }

    public void Use() {
        if(!IsInUse()) {
            Singleton<LimitPositionCamera>.Instance.OverrideBounds(this);
            Singleton<SmoothFollow>.Instance.SetSmoothTimeForSeconds(smoothTime, duration);
        }
    }

    public void Dismiss() {
        if(IsInUse()) {
            Singleton<LimitPositionCamera>.Instance.UseNormalBounds();
            Singleton<SmoothFollow>.Instance.SetSmoothTimeForSeconds(smoothTime, duration);
        }
    }
}
