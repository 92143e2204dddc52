/*
 * Raises the object by endHeight over flyTime once enabled, with the particle effect playing, then
 * disables itself. A second coroutine hides the VisualMinion and stops the particles after
 * deMaterializeAfterSeconds. Disabling stops both coroutines, so a hide delay longer than the
 * flight ends when the flight does.
 */
using UnityEngine;
using System.Collections;
public class FlyMinion : MonoBehaviour
{
	private Transform tf;
	private NavGridAgent navGridAgent;
	private VisualMinion visualMinion;
	public ParticleSystem parSystem;
	public float endHeight;
	public float flyTime;
	public float deMaterializeAfterSeconds;
	public bool randomStartTime;
	
	void Awake()
	{
		tf = transform;
		visualMinion = GetComponent<VisualMinion>();
	}
	
	void OnEnable()
	{
		StartCoroutine(Fly());
		parSystem.Play();
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
		if(parSystem != null)
			parSystem.Stop();
	}
	
	IEnumerator Fly()
	{
		Vector3 startPosition = tf.position;
		Vector3 endPosition = tf.position + Vector3.up * endHeight;
		float elapsedTime = 0f;
		
		if(randomStartTime)
			yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
		
		StartCoroutine(DeMaterializeAfterSecondsRoutine(deMaterializeAfterSeconds));
		
		while(elapsedTime < flyTime)
		{
			elapsedTime += Time.unscaledDeltaTime;
			// Squared time gives an ease-in: with flyTime 2, one second in the fraction is 1/4, so
			// the object is a quarter of endHeight up. Unscaled time ignores Time.timeScale.
			tf.position = Vector3.Lerp(startPosition, endPosition, Mathf.Pow(elapsedTime, 2f) / Mathf.Pow(flyTime, 2f));
			yield return null;
		}
		
		enabled = false;
	}
	
	IEnumerator DeMaterializeAfterSecondsRoutine(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		visualMinion.Hide();
		parSystem.Stop();
	}
}
