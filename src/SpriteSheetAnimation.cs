using UnityEngine;

/// <summary>
/// Plays a sprite sheet on the SpriteRenderer beside it, one frame after another at framesPerSecond.
/// Played once, it turns itself off after the last frame (TrailDash waits for that); looping, it
/// plays until disabled.
/// </summary>
public class SpriteSheetAnimation : MonoBehaviour
{
	public Sprite[] frames;
	public float framesPerSecond = 30f;
	public bool loop;

	private SpriteRenderer spriteRenderer;
	private float time;

	private void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	private void OnEnable()
	{
		time = 0f;
		spriteRenderer.sprite = frames[0];
		spriteRenderer.enabled = true;
	}

	private void Update()
	{
		time += Time.deltaTime;
		int frame = Mathf.FloorToInt(time * framesPerSecond);
		if (frame >= frames.Length)
		{
			if (!loop)
			{
				enabled = false;
				return;
			}
			frame %= frames.Length;
		}
		spriteRenderer.sprite = frames[frame];
	}

	private void OnDisable()
	{
		spriteRenderer.enabled = false;
	}
}
