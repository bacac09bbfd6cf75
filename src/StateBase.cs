/*
 * Base for per-scene states. On enable it reloads scene 0 when no GameRoot exists, unless
 * disabled, and on Start it registers itself with GameRoot.
 */
using UnityEngine;

public class StateBase : MonoBehaviour {

	public StateEnum stateType;
	public GameObject stateUI;
	public bool disableGameRootCheck;
	
	private bool _isActive;

	public bool applyOnStart = true;

	void OnEnable()
	{
		if(GameRoot.instance == null && !disableGameRootCheck)
		{
			Debug.LogWarning("AUTOMATIC SWITCH TO FIRST SCENE");
			Application.LoadLevel(0);
		}
	}

	void Start()
	{
		// Setting applyOnStart to false leaves activation to other code.
		if(applyOnStart && GameRoot.instance != null)
		{
			GameRoot.SetState(this);
		}
	}

	public virtual void EnterState()
	{
		_isActive = true;
	}
	
	public virtual void LeaveState()
	{
		_isActive = false;
	}
	
	public bool isActive
	{
		get {
			return _isActive;
		}
	}
}
