/*
 * Singleton whose position is the screenshot target used by LevelSettings.AlignCamera.
 */
using UnityEngine;

public class ScreenshotFocus : Singleton<ScreenshotFocus>
{

  private Transform tf;

  void Awake() {
    tf = transform;
    CacheSingleton(this);
  }
}
