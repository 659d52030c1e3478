/*
 * Drives a lane-switching car. It loads the car model under a controller transform, forwards speed
 * to a DallatraMove component, and moves the controller between left, center and right pivots.
 * Awake publishes the instance through self. UpadteRun does per-frame work scaled by
 * Time.deltaTime: running animation, wind effect, bounce easing, end-of-path detection and
 * distance scoring. ChangeTrack shifts lanes and sets the bounce that UpadteRun then eases out.
 */
using UnityEngine;

public class RunBotLogic : MonoBehaviour
{
	private DallatraMove dallatraMove;
	public static RunBotLogic self;
	
	public Transform pivotL;
	public Transform pivotR;
	public Transform pivotC;
	public Transform controller;
	
	public GameObject realCar;
	
	private float speed;
	private float speedMax = 45.0f;
	private float speedMin;
	
	[HideInInspector]
	public float distance;
	
	private float bouncePos;
	private readonly float bouncLimit = 0.9f;
	private readonly float bouncTilt = 0.2f;
	
	private float spinPos;
	
	
	
	private bool running = false;
	
	public float Speed
	{ 
		get { return speed; } 
		set 
		{ 
			// Every set is forwarded to DallatraMove, so assigning this property is how the moving
			// speed changes.
			speed = value; 
			dallatraMove.ChangeSpeedByOut(speed);
		}
	}
	
	public float SpeedMin
	{
		get{ return speedMin; }
	}
	
	public float SpeedMax 
	{ 
		get 
		{ 
			return speedMax; 
		} 
		set 
		{ 
			speedMax = value; 
		}
	}
	
	void Awake ()
	{
		self = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		dallatraMove = GetComponent<DallatraMove>();
	}
	
	public void SetCar(int index, int grade)
	{
		// The prefab path joins the index and grade digits; for example, index 2 with grade 1
		// loads car21.
		string carStr = "Dalligo/Car/car" + index.ToString() + grade.ToString();
		realCar = Instantiate(Resources.Load(carStr),Vector3.zero,Quaternion.identity) as GameObject;
		realCar.transform.parent = controller;
		
		dallatraMove = GetComponent<DallatraMove>();
		SpeedMax = AppGlobal.self.GetCarSpeedForBattle(index,grade,0);
	}
	
	public void GameStart()
	{
		running = true;
		dallatraMove.GameStart();
		realCar.GetComponent<CarLogic>().CarStart();
		StartCoroutine("TaskPostStartEffectCall");
	}
	
	public void GameStartByContinue()
	{
		running = true;
		StartCoroutine("TaskPostStartEffectCall");
	}
	
	System.Collections.IEnumerator TaskPostStartEffectCall()
	{
		yield return new WaitForSeconds(1.9f);
	}
	
	public void GameOver()
	{
		Speed = 0.0001f;
	}
	
	public void PreOver()
	{
		running = false;
		realCar.GetComponent<CarLogic>().CarSpin("left_spin");
	}
	
	public void PreOverByEvent()
	{
		running = false;
	}
	
	
	public void UpadteRun()
	{
		if(!realCar.GetComponent<Animation>().isPlaying)
		{
			if(running)
			{
				realCar.GetComponent<Animation>().Play("run");
			}
		}
		
		// Wind shows from 80% of SpeedMax, which is 36 at the default maximum of 45.
		if(Speed/SpeedMax >= 0.8f)
		{
			realCar.GetComponent<CarLogic>().ActiveWind(true);
		}
		else
		{
			realCar.GetComponent<CarLogic>().ActiveWind(false);
		}
		
		// Two points before the end of the current path, the track is told it has been passed.
		if(dallatraMove.currentPoint >= dallatraMove.maxPoint - 2)
		{
			RunTrackLogic.self.ProcessTrackPassedByTrigger();
		}
		
		Vector3 pos = controller.localPosition;
		// Each call closes 20% of the gap to bouncePos. Once x is within 0.01, the target resets
		// to 0, so the car swings past the lane centre and settles back.
		pos.x = Mathf.Lerp(pos.x,bouncePos,0.2f);
		controller.localPosition = pos;
		
		if(Mathf.Abs(bouncePos - pos.x) < 0.01f)
		{
			bouncePos = 0;
		}
		
		if(spinPos != 0)
		{
			Vector3 posSpin = controller.localPosition;
			posSpin.x = Mathf.Lerp(posSpin.x,spinPos,Time.deltaTime*2.0f);
			controller.localPosition = posSpin;
		}


		distance += Speed*Time.deltaTime;
		// Score grows with speed times scoreMultiple; for example, 40 units per second at 4x adds
		// 160 a second.
		RunMainLogic.self.scoreDistance += Speed * RunMainLogic.self.scoreMultiple * Time.deltaTime;
	}
	
	public void UseBooster()
	{
		realCar.GetComponent<CarLogic>().ActiveBooster(true);
		Camera.main.GetComponent<CameraEffectLogic>().ActiveWind(true);
		((Camera.main.transform.parent).GetComponent<SmoothFollow>()).UseBooster = true;
	}
	
	public void StopBooster()
	{
		realCar.GetComponent<CarLogic>().ActiveBooster(false);
		Camera.main.GetComponent<CameraEffectLogic>().ActiveWind(false);
		((Camera.main.transform.parent).GetComponent<SmoothFollow>()).UseBooster = false;
	}
	
	public void DetachBooster()
	{
		realCar.GetComponent<CarLogic>().AtachBooster(false);		
		Camera.main.GetComponent<CameraEffectLogic>().ActiveWind(false);
	}
	
	public void AtachBooster()
	{
		realCar.GetComponent<CarLogic>().AtachBooster(true);		
	}
	
	public void SetPath(DallatraPathManager nextPath, bool moveToPath = true)
	{
		dallatraMove.moveToPath = moveToPath;
		dallatraMove.SetPath(nextPath);
	}
	
	public void ChangeTrack(int dir, bool force = false)
	{
		
		// Lane changes are blocked during the pit-in states unless force is set.
		if(RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PITIN || RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PITIN_READY)
		{
			if(!force)
				return;
		}
		
		// When not running, only the car's turn animation plays and the lane stays the same.
		if(!running)
		{
			if(dir < 0)
			{
				realCar.GetComponent<CarLogic>().CarMoveLeft();
			}
			else if(dir > 0)
			{
				realCar.GetComponent<CarLogic>().CarMoveRight();
			}
			return;
		}
				
		if(dir < 0)
		{
			float bouncePosStart = 0.0f;
			// Lanes run L, C, R. A left move from R lands on C, and from C or any other parent it
			// lands on L; at L nothing happens.
			if(controller.parent == pivotL)
			{
				return;
			}
			else if(controller.parent == pivotR)
			{
				controller.parent = pivotC;
				bouncePosStart = bouncLimit;
				bouncePos = -bouncTilt;
			}
			else
			{
				controller.parent = pivotL;
				bouncePosStart = bouncLimit;
				bouncePos = -bouncTilt;
			}
			
			// Placing the car at x=0.9 on the new pivot and aiming at -0.2 makes it slide in from
			// the +x side and overshoot slightly before UpadteRun centres it.
			controller.localPosition = new Vector3(bouncePosStart,controller.localPosition.y,0);
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCARFX,(int)SoundLogic.AUDIOCARFX.LINEMOVE);
			
			realCar.GetComponent<CarLogic>().CarMoveLeft();
			
			SteeringWindowLogic.self.ToRotationZ = 0.1f;
		}
		else if(dir > 0)
		{
			float bouncePosStart = 0.0f;
			// Mirrors the left case: the car starts at -0.9, aims at 0.2, and the steering
			// rotation is -0.1.
			if(controller.parent == pivotR)
			{
				return;
			}
			else if(controller.parent == pivotL)
			{
				controller.parent = pivotC;
				bouncePosStart = -bouncLimit;
				bouncePos = bouncTilt;
			}
			else
			{
				controller.parent = pivotR;
				bouncePosStart = -bouncLimit;
				bouncePos = bouncTilt;
			}
			
			controller.localPosition = new Vector3(bouncePosStart,controller.localPosition.y,0);
			SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCARFX,(int)SoundLogic.AUDIOCARFX.LINEMOVE);
			
			realCar.GetComponent<CarLogic>().CarMoveRight();	
			
			SteeringWindowLogic.self.ToRotationZ = -0.1f;
		}
	}
}
