/*
 * Makes the object jump by sweeping the gravity modifier, which GravityMinion's GetGravity
 * multiplies into its step, from -jumpHeight*jumpSpeed to +jumpHeight*jumpSpeed. The step points
 * up first and down later. Then it restores the modifier to 1 and disables itself.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(GravityMinion))]
public class JumpMinion : BaseBehaviour, IJumpable
{
	public float jumpHeight;
	public float jumpSpeed;
	public bool useFixedUpdate;
	private IGravity iGravity;
	private float t;
	private Vector3 jumpDirection;
	private bool isJumping;
	private bool isLanding;
	
	void Awake()
	{
		iGravity = GetComponent<IGravity>();
	}
	
	void Start()
	{
		isJumping = true;
	}
	
	void Update()
	{
		t += Time.deltaTime * jumpSpeed;
		
		float gravityModifierDown = -jumpHeight * jumpSpeed;
		float gravityModifierUp = jumpHeight * jumpSpeed;
		
		// t grows by jumpSpeed per second. For example, jumpHeight 2 and jumpSpeed 3 sweep from -6
		// to 6 in a third of a second, and Lerp clamps t at 1, so the end test is always reached.
		iGravity.GravityModifier = Mathf.Lerp(gravityModifierDown, gravityModifierUp, t);
	
		if(iGravity.GravityModifier >= gravityModifierUp)
		{
			iGravity.GravityModifier = 1;
			isJumping = false;
			enabled = false;
		}
	}
	
	void OnDisable()
	{
		t = 0;
	}
	
	public void Jump()
	{
		isJumping = true;
		enabled = true;
	}
	
	public void JumpDelayed(float delay)
	{
		StartCoroutine(JumpAfterDelay(delay));
	}
	
	public bool IsJumping()
	{
		return isJumping || isLanding;
	}
	
	IEnumerator JumpAfterDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		Jump();
	}
}
