/*
 * When enabled, stops patrolling, shows a pooled question mark over elementPosition, plays a sound
 * and runs NoticeRoutine. The routine flashes the laser colour, then turns the head around in
 * steps, then disables the component. OnDisable restores the normal laser scan and resumes
 * patrolling unless the robot is spotting or stunned. Enable is refused while stunned, spotting or
 * inactive, so a notice never starts over those states.
 */
using PathologicalGames;
using UnityEngine;


public class NoticeRobot : MonoBehaviour, ISimpleNotice, IEnableDisable
{
	// ------------------------- Properties -------------------------
	// ---------------------------- Manual --------------------------
    [Header("References")]
	public Transform elementPosition;
	public SmoothLookAtConstraint head;

    [Header("Sequence/Timing")]
    public Color color;
	public int beepCount;
    public float timeBetweenBeeps;
    public float timeBetweenDegrees;
	[Range(1,5)]
	public int revolutions;
    public int degreesPerSequence;
    public ScanSoundType scanSoundType;
    public float timeAfterRotation = 1f;

	// ------------------------- Variables --------------------------
	IStun iStun;
	SpotRobot spotRobot;
	PatrolRobot patrolRobot;
	LaserVisualRobot laserVisualRobot;
	
	AudioRobot audioRobot;
	
	QuestionMark questionMark;
	
	IActivatable iActivatable;
	// ------------------------ Unity Methods -----------------------
    void Awake()
	{
		iStun = GetComponent<IStun>();
		patrolRobot = GetComponent<PatrolRobot>();
		spotRobot = GetComponent<SpotRobot>();	
		laserVisualRobot = GetComponent<LaserVisualRobot>();
		audioRobot = GetComponentInChildren<AudioRobot>();
		iActivatable = GetComponent<IActivatable>();
	}

	/// <summary>
	/// Turning patrol off here lets OnDisable decide later whether it comes back on.
	/// </summary>
	void OnEnable()
	{
		patrolRobot.enabled = false;

		// The question mark is claimed from the pool once and reused on later enables.
		if (questionMark == null)
		{
			questionMark = Singleton<EffectsPool>.Instance.Claim<QuestionMark>();	
		}
		
		if (questionMark != null)
		{
			questionMark.Initialize(elementPosition);
			questionMark.Show();
		}
		
		audioRobot.PlayNoticeHuh();
		StartCoroutine(NoticeRoutine());		
	}

	void OnDisable()
	{
		// Runs whether the routine finished or was cut short, stopping its coroutine and sounds
		// before patrol can resume.
		StopAllCoroutines();
		laserVisualRobot.StartScan();
		// Patrol resumes only when neither spotting nor stunned, so those states keep control of
		// movement.
		if (!spotRobot.enabled && !iStun.IsStunned)
		{
			patrolRobot.enabled = true;
		}
		
		if (questionMark != null)
		{
			questionMark.Hide();
		}
		
		if (audioRobot != null)
		{
			audioRobot.StopNoticeHuh();
			audioRobot.StopNoticeScanContinuous();
		}
		
	}

	System.Collections.IEnumerator NoticeRoutine()
	{
		laserVisualRobot.StartWideScan();
		
		// Color Changes
		var beepCountCnt = beepCount - 1;
		var time = 0f;		
		while (beepCountCnt > 0)
		{
			var newColor = Color.Lerp(color, laserVisualRobot.BaseColor, time/timeBetweenBeeps);
			laserVisualRobot.SetRGB(newColor);
			time += Time.deltaTime;
			yield return null;
			// Time is checked after the yield, so each fade ends at or just past timeBetweenBeeps
			// before the counter drops.
			if (time >= timeBetweenBeeps)
			{
				time = 0f;
				beepCountCnt--;
			}
		}
		laserVisualRobot.SetRGB(color);
		
		yield return Yielders.GetRealTime(timeBetweenBeeps);

		head.speed = 10f;
		
		if (scanSoundType == ScanSoundType.Continuous)
		{
			audioRobot.PlayNoticeScanContinuous();		
		} 
		

		// The sweep starts from the direction opposite the head's current facing.
		var forward = -head.transform.forward;

		// Head Rotation
		for(var i = 1; i <= (360 * revolutions / (degreesPerSequence)); i++)
		{
			var newForward = Quaternion.AngleAxis(i*degreesPerSequence, Vector3.up) * forward;
			if (scanSoundType == ScanSoundType.Step)
			{
				audioRobot.PlayNoticeScanStep();
			} 
			// newForward keeps the unit length of the forward axis, so the look target sits one
			// unit from the head.
			head.position = head.transform.position + newForward;
			head.enabled = true;
			yield return Yielders.GetRealTime(timeBetweenDegrees);
		}

		audioRobot.StopNoticeScanContinuous();
		
		yield return Yielders.GetRealTime(timeAfterRotation);
		
		laserVisualRobot.SetRGB(laserVisualRobot.BaseColor);
		head.enabled = false;
		
		// This runs OnDisable, which restores the scan and possibly patrol.
		enabled = false;

		if (questionMark != null)
		{
			questionMark.Hide();
		}

	}
	//------------------------ Interface Methods ---------------------
	public void Enable()
	{
		if (iStun.IsStunned || spotRobot.enabled || !iActivatable.Enabled) {
			return;
		}

		enabled = true;
	}
	
	public void Disable()
	{
		enabled = false;
	}
}
