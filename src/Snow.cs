/*
 * A singleton snow effect that is shown at full opacity on enable. FadeOut lowers the shared
 * material's alpha to zero over fadeTime, then hides the renderer and turns MasterCamera wind off.
 * Disabling the component hides the snow and turns wind off immediately.
 */
using UnityEngine;
using System.Collections;
using System;

public class Snow : Singleton<Snow> {
    private bool isFadingOut = false;

    private MeshRenderer meshRenderer;

    [Range(0.0f, 5.0f)]
    public float fadeTime = 4.0f;

    void Awake () {
        meshRenderer = GetComponent<MeshRenderer>();

        CacheSingleton(this);
    }

    void OnEnable() {
        meshRenderer.enabled = true;
        // The sharedMaterial is changed, so the color affects every renderer that uses this
        // material and must be set back to opaque here after a fade.
        meshRenderer.sharedMaterial.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    }

    void OnDisable() {
        meshRenderer.enabled = false;
        StopAllCoroutines();
        isFadingOut = false;
        MasterCamera.Instance.SetWindState(false);
    }

    IEnumerator FadeOut(float fadeTime)
    {
        float cnt = 0.0f;
        Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

        while (cnt < fadeTime) {
            cnt += Time.deltaTime;
            color.a = Mathf.Lerp(1.0f, 0.0f, cnt / fadeTime);

            meshRenderer.sharedMaterial.color = color;

            yield return null;
        }

        color.a = 0.0f;
        meshRenderer.sharedMaterial.color = color;
        isFadingOut = false;
        meshRenderer.enabled = false;
        MasterCamera.Instance.SetWindState(false);
        StopAllCoroutines();
    }

    public void FadeOut() {
        // destroyed?
        if (gameObject != null && !gameObject.activeInHierarchy) {
            return;
        }
        // isFadingOut keeps repeated calls from starting overlapping fades.
        if (!isFadingOut) {
            isFadingOut = true;
            StartCoroutine(FadeOut(fadeTime));
        }
    }
}
