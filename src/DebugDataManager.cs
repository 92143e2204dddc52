/*
 * Writes to Unity's console with a prefix of the seconds since level load and the caller's
 * Identifier in brackets. Every message is dropped while this component is disabled. The lifecycle
 * methods and LogEnable/LogDisable have empty bodies.
 */
using UnityEngine;

public class DebugDataManager : MonoBehaviour, IDebug
{
	void Awake()
	{
	}

	void OnEnable()
	{
	}

	void Update()
	{
	}
	void OnDisable()
	{
	}

	#region debugMethods
	
	public void LogEnable(IDebugable iDebugable){
	}
	public void LogDisable(IDebugable iDebugable){
	}
	public void Log(IDebugable iDebugable, string text){
		// For example, at 12.5 s a caller whose Identifier is "Door" logging "open" prints "12.5
		// [Door] open".
		if(enabled == false) return;
		Debug.Log(
            Time.timeSinceLevelLoad + 
            " [" + iDebugable.Identifier + "] " + 
            text);
	}
	
	public void LogWarning(IDebugable iDebugable, string text){
		if(enabled == false) return;
		Debug.LogWarning(
            Time.timeSinceLevelLoad +
            " [" + iDebugable.Identifier + "] " + 
            text);
	}
	
	public void LogError(IDebugable iDebugable, string text){
		if(enabled == false) return;
		Debug.LogError(
            Time.timeSinceLevelLoad +
            " [" + iDebugable.Identifier + "] " + 
            text);
	}
	#endregion
}
