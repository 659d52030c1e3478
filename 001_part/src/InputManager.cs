/*
 * Turns touches, gestures and keys into race actions according to RunMainLogic.self.GameState.
 * Update handles Escape, runs the swipe tracker in the start and pit-in-ready states, and raycasts
 * touches at the pit machine during pit-in. Tap, double-tap and swipe callbacks add a roulette
 * stop, a shield press and an upward-swipe klaxon press. The swipe state in inputPosition,
 * inputBegin, moveL and moveR is shared by the began, moved and ended handlers across frames.
 */
using UnityEngine;

public class InputManager : MonoBehaviour 
{
	public RunCarLogic carLogic;
	public GameObject boosterButton;
	public GameObject pauseButton;
	public GameObject pitMachine;
	public GameObject shieldButton;
	public GameObject klaxonButton;
	public Camera UICamera;

	private Vector2 inputPosition;
	private bool inputMove = false;
	private bool inputBegin = false;	
	private bool moveL = false;
	private bool moveR = false;
	private float singleSwipeDistance = 0.1f;

	void Start()
	{
		// The swipe threshold in pixels grows with sensitivity: on a 1000-pixel-wide screen, a
		// sensitivity of 2 gives 1000 * (0.02 + 0.04) = 60.
		singleSwipeDistance = Screen.width * (0.02f + 0.02f * AppGlobal.self.SwipeSensitivity);
	}
	
	void OnTap(TapGesture gesture)
	{   
		// Taps on nothing or on UI-layer objects are ignored; only an object named Object001
		// reacts.
		if(gesture.Selection == null || gesture.Selection.layer == LayerMask.NameToLayer("UI")) return;
		
		if(gesture.Selection.name.Equals("Object001"))
		{
			pitMachine.GetComponent<PitMachineLogic>().StopRullet();
		}
	}

	void OnDoubleTap(TapGesture gesture)
	{
		if(gesture.Selection != null)
		{
			if(gesture.Selection.layer == LayerMask.NameToLayer("UI")) return;
		}

		// UI Check

		if(CheckHitUI(gesture.Fingers[0].Position)) return;	

		if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.START && shieldButton.activeSelf)
		{		
			shieldButton.SendMessage("OnClick");
		}	
	}
	
	void OnSwipe(SwipeGesture gesture) 
	{ 
		if(gesture.Selection != null)
		{
			if(gesture.Selection.layer == LayerMask.NameToLayer("UI")) return;
		}

		// UI Check

		if(CheckHitUI(gesture.Fingers[0].Position)) return;					

		// Any upward direction, straight or diagonal, counts; the direction is matched by its enum
		// name.
		if(gesture.Direction.ToString().Equals("Up")
			|| gesture.Direction.ToString().Equals("UpperLeftDiagonal")
			|| gesture.Direction.ToString().Equals("UpperRightDiagonal"))
		{
			if(klaxonButton.activeSelf)
			{
				klaxonButton.SendMessage("OnPress", true);
			}
		}
	}
	
	void Update()
	{				
		// In these states Escape leaves the race for scene_chago, leaving the network room first
		// in the battle scene. The return keeps the pause handler below from also firing.
		if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.RESET
			|| RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.OVER
			|| RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.READY)
		{	
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				if(Application.loadedLevelName.Equals("scene_dalligo_battle") )
				{
					GoogleMultiManager.self.LeaveRoom();
				}
				
				TransitionManager.Instance.enableTip = false;
				TransitionManager.Instance.enableLoadingText = true;
				TransitionManager.Instance.FadInTime = 1.5f;
				TransitionManager.Instance.FadOutTime = 1.5f;					
			
				TransitionManager.Instance.LoadScene("scene_chago", true);		
				
				return;	
			}
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			pauseButton.SendMessage("OnClick");
			return;
		}

		switch( RunMainLogic.self.GameState )
		{
			case RunMainLogic.GAMESTATE.START:
					
				DeviceHandleProcess();
					
				break;
				
			case RunMainLogic.GAMESTATE.PITIN_READY:
				
				DeviceHandleProcess();
					
				break;			
				
			case RunMainLogic.GAMESTATE.PITIN:
				if(Input.touchCount == 1)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Began)
					{
						CheckPitin(Input.GetTouch(0).position);
					}
				}

				break;
				
			// During an event, touch input is read only on a frame when Space goes down; every
			// other frame returns.
			case RunMainLogic.GAMESTATE.EVENT:

				if(Input.GetKeyDown(KeyCode.Space))
				{
					DeviceHandleProcess();
					break;	
				}

				return;
		}
	}
	
	private void EditerHandleProcess()
	{
		// Confused controls swap the sign: right normally moves +1 and left moves -1.
		if(Input.GetKeyUp(KeyCode.RightArrow))
		{
			if(RunMainLogic.self.confuseControl)
			{
				carLogic.ChangeTrack(-1);
			}
			else
			{
				carLogic.ChangeTrack(1);		
			}
		}
		else if(Input.GetKeyUp(KeyCode.LeftArrow))
		{
			if(RunMainLogic.self.confuseControl)
			{
				carLogic.ChangeTrack(1);
			}
			else
			{
				carLogic.ChangeTrack(-1);		
			}			
		}
		
		if(Input.GetKeyDown(KeyCode.Space))
		{
			if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.START)
			{
				boosterButton.SendMessage("OnPress", true);				
			}	
		}		
		
		if(Input.GetMouseButtonDown(0))
		{

			
		}
		else if(Input.GetMouseButtonUp(0))
		{

		}						
	}
	
	private void DeviceHandleProcess()
	{
		// With controllerType 1, no swipe lane changes happen at all.
		if(AppGlobal.self.controllerType == 1) return;
		
		// A new anchor is taken only when no fresh swipe is already pending.
		if((!inputBegin) && Input.touchCount == 1) 
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				HandleProcessTouchBegan(Input.GetTouch(0).position);
								
				return;
			}		
		}
		
		// The UI check comes only on Moved, so a swipe that starts or slides over a widget does
		// not change lanes. After the first lane change the drag goes on for a reversal.
		if((inputBegin || moveL || moveR) && Input.touchCount == 1) 
		{
			if( Input.GetTouch(0).phase == TouchPhase.Moved )
			{

				// UI Check
				
				if(CheckHitUI(Input.GetTouch(0).position)) return;				
				
				HandleProcessTouchUpdate(Input.GetTouch(0).position);
					
				return;
			}				
		}
		
		if(Input.touchCount == 1) 
		{
			// Ending a touch clears the pending start but keeps moveL and moveR as they were.
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				HandelProcessTouchEnd();
			}			
		}			
	}
	
	private void HandleProcessTouchBegan(Vector2 position)
	{
		inputPosition = position;
		inputMove = false;
		inputBegin = true;
	}
	
	private void HandleProcessTouchUpdate(Vector2 position)
	{			
		float dis = Vector2.Distance(position, inputPosition);
		
		// Nothing happens until the finger is more than singleSwipeDistance from the anchor.
		if(dis > this.singleSwipeDistance)
		{
			float difx = Mathf.Abs(position.x) - Mathf.Abs(inputPosition.x);
			float dify = Mathf.Abs(position.y) - Mathf.Abs(inputPosition.y);
			
			// A mostly vertical drag cancels the gesture, so no further lane change comes until a
			// new touch begins.
			if(Mathf.Abs(dify) > Mathf.Abs(difx))
			{
				moveL = false;
				moveR = false;
				inputBegin = false;
				return;				
			}
			
			// The first horizontal step changes lane by the sign of difx and moves the anchor to
			// the current point, so the next change needs another full threshold of travel.
			// Example with a 60-pixel threshold: going from (500,500) to (570,510) gives a
			// distance of about 70.7, difx 70 and dify 10, so the car moves +1 and moveR is set.
			if(inputBegin)
			{
				if(difx > 0)
				{
					if(RunMainLogic.self.confuseControl)
					{
						carLogic.ChangeTrack(-1);
					}
					else
					{
						carLogic.ChangeTrack(1);		
					}										
					
					moveR = true;
					moveL = false;
				}
				else
				{
					if(RunMainLogic.self.confuseControl) 
					{
						carLogic.ChangeTrack(1);						
					}
					else
					{
						carLogic.ChangeTrack(-1);					
					}					
					
					moveL = true;
					moveR = false;										
				}

				inputPosition = position;
				inputBegin = false;	
			}
			else if(moveL)
			{
				// After a lane change, more travel in the same direction does nothing. Only a
				// reversal past the threshold changes lane back and flips the direction flags.
				if(difx > 0)
				{
					if(RunMainLogic.self.confuseControl)
					{
						carLogic.ChangeTrack(-1);
					}
					else
					{
						carLogic.ChangeTrack(1);		
					}				
					
					moveL = false;
					moveR = true;	
					
					inputPosition = position;						
					inputBegin = false;							
				}
			}
			else if(moveR)
			{
				if(difx < 0)					
				{
					if(RunMainLogic.self.confuseControl) 
					{
						carLogic.ChangeTrack(1);
					}
					else
					{
						carLogic.ChangeTrack(-1);		
					}														
					
					moveL = true;
					moveR = false;	
					
					inputPosition = position;						
					inputBegin = false;					
				}
			}							
		}	
	}
	
	private void HandelProcessTouchEnd()
	{
		inputBegin = false;
		inputMove = false;
	}
	
	private bool CheckHitUI(Vector2 point)
	{
		RaycastHit hit;
		
		// Casts a ray from the UI camera, up to 1000 units, against the UI layer only.
		int mask = 1 << LayerMask.NameToLayer("UI");

		Ray ray = UICamera.ScreenPointToRay(point);		
		
		return(Physics.Raycast(ray, out hit, 1000, mask));	
	}
	
	private void CheckPitin(Vector2 position)
	{
		RaycastHit hit;
	
		// Only colliders on layer 12 within 100 units of the main camera are tested. A hit on
		// Object001 stops the pit machine roulette, just as a tap does.
		int mask = 1 << 12;

		Ray ray = UnityEngine.Camera.main.ScreenPointToRay(position);
			
		if(Physics.Raycast(ray, out hit, 100f, mask))
		{			
			if(hit.transform.name.Equals("Object001"))
			{
				pitMachine.GetComponent<PitMachineLogic>().StopRullet();
			}		
		}	
	}
		
	private bool ProcessCameraRay(Vector2 point, out RaycastHit hit)
	{
		// Casts a main-camera ray against the Default layer within 100 units and passes the hit
		// back through the out parameter.
		Ray ray = UnityEngine.Camera.main.ScreenPointToRay(point);
		
		return(Physics.Raycast(ray, out hit, 100f, 1 << LayerMask.NameToLayer("Default")));
	}		
}
