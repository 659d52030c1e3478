/*
 * Drives the player's car during a run: it spawns the chosen car model, keeps speed, lane and
 * visual effects in step, and turns forward raycast hits against track objects into scores, gauge
 * changes, sounds and events. A static self reference set in Awake gives other scripts access to
 * the instance. A run goes through GamePreStart, then GameStart or GameStartByContinue, then
 * repeated UpadteRun calls whose steps scale by Time.deltaTime, then PreOver or PreOverByEvent and
 * finally GameOver. Pitin and Pitout stop and resume the run in between, and the running flag set
 * along this path gates lane changes and the run animation. FixedUpdate casts a ray whose length
 * grows with Speed and shrinks every object it hits to zero scale.
 */
using UnityEngine;
using System.Collections;

public class RunCarLogic : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the instance that woke last, so callers such as RunMainLogic can reach the
	/// car without a reference.
	/// </summary>
	public static	RunCarLogic		self;
	
	/// <summary>
	/// Inspector-assigned HUD components. The run flow calls their ContinuePlay, GameStart and
	/// SetGuageForMaximum, and item hits raise or lower the gauges.
	/// </summary>
	public	SpeedWindowLogic		speedWindowLogic;
	public	BatteryGuageWindowLogic	batteryGuageWindowLogic;
	public	MotorGuageWindowLogic	motorGuageWindowLogic;
	public	TireGuageWindowLogic	tireGuageWindowLogic;
	public	BoosterGuageWindowLogic	boosterGuageWindowLogic;
	public	CoinGuageWindowLogic	coinGuageWindowLogic;
	public	ScoreWindowLogic		scoreWindowLogic;
	public	CameraTargetLogic		cameraTargetLogic;
	public	HudBTMLogic				hudBoosterLogic;
	public	HudBTMLogic2			hudScoreLogic;

	/// <summary>
	/// Looked up on this GameObject in Start, SetCar and, if still null, GameStart. The Speed
	/// setter and UpadteRun call into it, so it must be found before either runs.
	/// </summary>
	DallatraMove	dallatraMove;

	/// <summary>
	/// The controller is parented to exactly one of these pivots, and that parent is the current
	/// lane; ChangeTrack and the Pitin hit compare controller.parent against them.
	/// </summary>
	public	Transform			pivotL;
	public	Transform			pivotR;
	public	Transform			pivotC;

	/// <summary>
	/// raycaster supplies origin and direction for every raycast here; controller is the transform
	/// moved between lanes and by TaskJump.
	/// </summary>
	public	Transform			normalTracker;
	public	Transform			raycaster;	
	public	Transform			controller;
	/// <summary>
	/// Spawned by SetCar under controller. Nearly every method calls CarLogic or Animation on it,
	/// so SetCar must run first.
	/// </summary>
	public	GameObject			realCar;

	/// <summary>
	/// Shown by GameOver, at once or after a one-second delay depending on mode.
	/// </summary>
	public	GameObject			objectDalligoResultWindow;

	/// <summary>
	/// Holds the ShakeCamera used when a trap hits without a shield.
	/// </summary>
	public	GameObject			cameraPosition;
	/// <summary>
	/// Effect prefabs; each copy is instantiated on demand and destroyed after 0.5 seconds.
	/// </summary>
	public	GameObject			prefabTrapBreak;
	public	GameObject			prefabEventBreak;
	public	GameObject			prefabEventBreak2;
	public	GameObject			prefabEventBreak3;
	[HideInInspector]
	public	GameObject			objectMagneticPoint;
	
	/// <summary>
	/// Base top speed before slowValue scaling; Start and SetCar overwrite it from AppGlobal.
	/// </summary>
	float	speedMax			= 45.0f;

	[HideInInspector]
	public	float				distance = 0.0f;
	/// <summary>
	/// Best distance held only for this component's lifetime and raised in GameOver.
	/// </summary>
	int		distanceBest;
	float	speed				= 0.0f;
	float	speedMin			= 0.0f;
	/// <summary>
	/// bouncePos is the x target the controller eases toward after a lane change; spinPos is used
	/// as a target only when it is nonzero.
	/// </summary>
	float	bouncePos			= 0.0f;
	float	spinPos				= 0.0f;	
	float	durablity			= 0.0f;
	/// <summary>
	/// True between start and PreOver/Pitin; while false, lane changes only play the car's move
	/// animation.
	/// </summary>
	bool	running				= false;	
	bool	activeShield		= false;

	/// <summary>
	/// On a lane change the controller is placed bouncLimit on the far side of its new pivot and
	/// eased toward bouncTilt past it, then back to zero, which gives an overshoot.
	/// </summary>
	readonly float bouncLimit	= 0.9f;
	readonly  float bouncTilt	= 0.2f;
	
	/// <summary>
	/// Multiplier applied when SpeedMax is read: with speedMax 45 and slowValue 0.5, SpeedMax
	/// returns 22.5.
	/// </summary>
	float	slowValue			= 1.0f;
	/// <summary>
	/// Only the y component is used, as the peak height for TaskJump.
	/// </summary>
	Vector3 posJump				= new Vector3(0.0f, 2.0f, 0.0f);
	
    /// <summary>
    /// Found by name in Start, turned off on the Pitin hit and back on at TunnelOut; those handlers
    /// call SetActive on them without a null check.
    /// </summary>
    GameObject  objectLightForLens;
    GameObject  objectSnowEffect;
    /// <summary>
    /// Optional balloon created in SetCar; balloonTargetPosX is the local x it sways toward in
    /// UpadteRun.
    /// </summary>
    GameObject  objectBalloon;
    float       balloonTargetPosX = 0.0f;
	

    /// <summary>
    /// The setter forwards the state to CarLogic on realCar, so it needs realCar. Clouds and traps
    /// consume the shield by setting it to false.
    /// </summary>
    public bool ActiveShield
    {
        get
        {
            return activeShield;
        }

        set
        {
            activeShield = value;
            realCar.GetComponent<CarLogic>().ActiveShield(activeShield);
        }
    }
	
    /// <summary>
    /// The getter returns the cached value only; the setter also pushes the new speed to
    /// DallatraMove, which fails with a null reference if dallatraMove has not been found.
    /// </summary>
    public float Speed
    {
        get
        {
            return speed;
        }

        set
        {
            speed = value;
            dallatraMove.ChangeSpeedByOut(speed);
        }
    }
	
	
	public float SpeedMin
	{
		get
		{
			return speedMin;
		}
	}
	
	/// <summary>
	/// Reads are scaled by slowValue but writes store the unscaled base, so writing 40 with
	/// slowValue 0.5 reads back as 20.
	/// </summary>
	public float SpeedMax
	{
		get
		{
			return speedMax * slowValue;
		}

		set
		{
			speedMax = value ;
		}
	}
	
	public float SlowValue
	{
		set
		{
			slowValue = value;
		}
	}
	
	/// <summary>
	/// Awake runs before any Start, so other scripts can use self from their own Start.
	/// </summary>
	void  Awake()
	{
		self = this;
	}

    void Start()
    {
        // 다갈리 미션과 게임대기화면을 통해 들어온 경우는 여기서 Speed Max 설정
        if (RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN || RunMainLogic.self.mode ==RunMainLogic.RUSH_MODE.BATTLE)
        {
            // In PITIN and BATTLE modes the last chosen car and model are copied back into
            // AppGlobal before SpeedMax is read; SetCar later overwrites SpeedMax again.
            AppGlobal.self.myCarTempID = AppGlobal.self.myCarID;
            AppGlobal.self.SelectModel = AppGlobal.self.selectModelLast;
            SpeedMax = AppGlobal.self.GetCarSpeed();
        }

        dallatraMove = GetComponent<DallatraMove>();

        // GameObject.Find only returns active objects and returns null when none match, so these
        // objects must be active in the scene when Start runs.
        objectLightForLens = GameObject.Find("Lens Light");
        objectSnowEffect = GameObject.Find("Snowfall");
        objectMagneticPoint = GameObject.Find("MagneticPoint");
    }
    

	/// <summary>
	/// The resource path joins index and grade with no separator: index 3, grade 2 loads
	/// "Dalligo/Car/car32". The model is parented to controller so lane moves carry it.
	/// </summary>
	public void SetCar(int index, int grade)
	{
        string prefabPathName = "Dalligo/Car/car" + index + grade;
        realCar = Instantiate(Resources.Load(prefabPathName), Vector3.zero, Quaternion.identity) as GameObject;
        realCar.transform.parent = controller;
		// Runs right after instantiation so the new model's parts can be found by name.
		SetMeterial();
        

        // Check item balloon
        string balloonKey = "car" + AppGlobal.self.myCarID + "Balloon";
        int balloonID = PlayerPrefs.GetInt(balloonKey, -1);
        if (balloonID >= 0)
        {
            string itemPath = "Dalligo/Item/Balloon/balloon" + balloonID;
            objectBalloon = Instantiate(Resources.Load(itemPath)) as GameObject;
            // Parented to the "Hinge" child of this object at zero local offset; UpadteRun then
            // sways its local x.
            objectBalloon.transform.parent = transform.Find("Hinge").transform;
            objectBalloon.transform.localPosition = Vector3.zero;
            objectBalloon.transform.localRotation = Quaternion.Euler(0, 0, 0);

            PlayerPrefs.SetInt(balloonKey, -1);
        }
        


        dallatraMove = GetComponent<DallatraMove>();

        
		// MAXIMUM mode takes a speed for this index and grade; other modes use the current car's
		// speed. Either way the value set in Start is replaced.
		if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.MAXIMUM)
		{
			SpeedMax = AppGlobal.self.GetCarSpeedForMaximum(index, grade);
		}
		else
		{
        	SpeedMax = AppGlobal.self.GetCarSpeed();
		}

        batteryGuageWindowLogic.SetGuageForMaximum(index, grade);
		motorGuageWindowLogic.SetGuageForMaximum(index, grade);
        tireGuageWindowLogic.SetGuageForMaximum(index, grade);
        

    }

    /// <summary>
    /// Switches the car parts to a toon shader. The Body main texture is read from sharedMaterial
    /// before the shader changes, then reused as the main texture for acc and all four tires.
    /// GameObject.Find searches the whole scene by name, not only realCar, and a missing Body
    /// leaves that texture null. Reading .material gives each renderer its own material instance.
    /// </summary>
    void SetMeterial()
	{
		Texture shadowTexture = Resources.Load("AppGlobal/LantarelToonShadow") as Texture;

		GameObject objBody = GameObject.Find("Body");
		Texture body = objBody ? objBody.GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex") : null;
		if(objBody)
		{
			objBody.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
			objBody.GetComponent<Renderer>().material.SetTexture("_MainTex", body);
			objBody.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", shadowTexture);
		}

		GameObject objStick = GameObject.Find("acc");
		if(objStick)
		{
			objStick.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
			objStick.GetComponent<Renderer>().material.SetTexture("_MainTex", body);
			objStick.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", shadowTexture);
		}

		GameObject objTireFL = GameObject.Find("Tire_FL");
		if(objTireFL)
		{
			objTireFL.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
			objTireFL.GetComponent<Renderer>().material.SetTexture("_MainTex", body);
			objTireFL.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", shadowTexture);
		}

		GameObject objTireFR = GameObject.Find("Tire_FR");
		if(objTireFR)
		{
			objTireFR.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
			objTireFR.GetComponent<Renderer>().material.SetTexture("_MainTex", body);
			objTireFR.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", shadowTexture);
		}

		GameObject objTireRL = GameObject.Find("Tire_RL");
		if(objTireRL)
		{
			objTireRL.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
			objTireRL.GetComponent<Renderer>().material.SetTexture("_MainTex", body);
			objTireRL.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", shadowTexture);
		}

		GameObject objTireRR = GameObject.Find("Tire_RR");
		if(objTireRR)
		{
			objTireRR.GetComponent<Renderer>().material.shader = Shader.Find("Lantarel/Toon/Auto");
			objTireRR.GetComponent<Renderer>().material.SetTexture("_MainTex", body);
			objTireRR.GetComponent<Renderer>().material.SetTexture("_ShadowSampler", shadowTexture);
		}
	}
	
	
	/// <summary>
	/// Resumes after a continue: replays the ready animation, resumes the gauges and clears
	/// obstacles up to 30 units ahead. Bombs and clouds vanish silently, while traps vanish with
	/// break effects staggered 0.15 seconds apart (third trap at 0.3 s). Unlike UseKlaxon, nothing
	/// is scored.
	/// </summary>
	public void	ContinuePlay()
    {
       realCar.GetComponent<Animation>().Play("ready");
       

        batteryGuageWindowLogic.ContinuePlay();
        motorGuageWindowLogic.ContinuePlay();
        tireGuageWindowLogic.ContinuePlay();
        boosterGuageWindowLogic.ContinuePlay();
    

        // 화면에 보이는 장애물을 다 지운다.
        float	delayTime = 0.0f;
        // 1 << 10 is 1024, a mask that selects layer 10 only.
        int layerMask = (1 << 10);  // Target Spawn layer 추가
        // RaycastAll results are not sorted by distance, so the effect stagger follows array order
        // rather than nearness.
        RaycastHit[] hits = Physics.RaycastAll(raycaster.position, raycaster.forward, 30.0f, layerMask);
        foreach (RaycastHit hit in hits)
        {
            switch (hit.transform.name)
            {
                case "Bomb":
                case "Cloud":
                    hit.transform.localScale = Vector3.zero;
                    break;
                case "Trap0":
                case "Trap1":
                case "item_signal01a":  // Trap.unity3d - Yellow
                case "item_signal01c":  // Trap.unity3d - Green
                case "item_signal01d":  // Trap.unity3d - Red
                case "item_signal02a":  // Trap_base.unity3d - Green
                case "item_signal02b":  // Trap_base.unity3d - Red
                    hit.transform.localScale = Vector3.zero;
                    StartCoroutine(TrapBreakEffectByKlaxon(hit.transform, delayTime));
                    delayTime += 0.15f;
                    break;
            }
        }
        
    }


    public void	GamePreStart()
    {
        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIORUN, (int)SoundLogic.AUDIOCAR.IDLE );

        batteryGuageWindowLogic.GameStart();
        motorGuageWindowLogic.GameStart();
        tireGuageWindowLogic.GameStart();
        boosterGuageWindowLogic.GameStart();
    }
		
	/// <summary>
	/// Sets running, then spends one stored booster if any: the count drops by one, the gauge is
	/// charged, the booster is attached and RunMainLogic starts it.
	/// </summary>
	public void	GameStart()
    {
        running = true;

        if (AppGlobal.self.MySBooster > 0)
        {
            AppGlobal.self.MySBooster -= 1;

            boosterGuageWindowLogic.ChargeGuage();
            realCar.GetComponent<CarLogic>().AtachBooster(true);

            RunMainLogic.self.UseBooster();
            boosterGuageWindowLogic.UseBooster();
        }
        

        // Covers a call before Start or SetCar has fetched the component.
        if (dallatraMove == null)
        {
            dallatraMove = GetComponent<DallatraMove>();
        }

        dallatraMove.GameStart();

        realCar.GetComponent<CarLogic>().CarStart();

        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.START );
        // The run loop sound replaces the idle sound 1.9 seconds after the start effect.
        StartCoroutine( "TaskPostStartEffectCall" );
    }

    /// <summary>
    /// Same as GameStart without spending a booster and without calling DallatraMove.GameStart.
    /// </summary>
    public void GameStartByContinue()
    {
        running = true;

        realCar.GetComponent<CarLogic>().CarStart();

        SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.START);
        StartCoroutine("TaskPostStartEffectCall");
    }
	
	IEnumerator	TaskPostStartEffectCall()
    {
        yield return new WaitForSeconds(1.9f);

        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIORUN, (int)SoundLogic.AUDIOCAR.RUN );
    }
	
	/// <summary>
	/// Writes the final distance and score to AppGlobal for the result window. Speed goes through
	/// the setter, so DallatraMove also receives 0.0001.
	/// </summary>
	public void	GameOver()
    {
        if (distanceBest < (int)RunMainLogic.self.scoreDistance)
        {
            distanceBest = (int)RunMainLogic.self.scoreDistance;
           
        }
        
        AppGlobal.self.resultDistance = (int)RunMainLogic.self.scoreDistance;
        AppGlobal.self.resultTotalScore = RunMainLogic.self.TotalScore;
        
        Speed = 0.0001f;
        speedWindowLogic.Velocity = 0;
        
        // Display.
        if(RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN || RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.MAXIMUM)
        {
            objectDalligoResultWindow.SetActive(true);
            boosterGuageWindowLogic.GameOver();
        }
        else
        {
            StartCoroutine("TaskDelayResult");
        }

        SoundLogic.self.ResetAll();
    }

    IEnumerator	TaskDelayResult()
    {
        yield return new WaitForSeconds(1.0f);

        objectDalligoResultWindow.SetActive(true);
    }
	
	/// <summary>
	/// Stops the run with a spin animation. Clearing the shield through the property also clears it
	/// in CarLogic. PreOverByEvent below stops without spin or shield change.
	/// </summary>
	public void	PreOver()
    {
        running = false;

        realCar.GetComponent<CarLogic>().CarSpin("left_spin");
        ActiveShield = false;

        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.STOP );
    }
	
	public void	PreOverByEvent()
    {
        running = false;
        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.STOP );
    }
	
	/// <summary>
	/// The run clip restarts only when no clip is playing and the car is running, so one-shot clips
	/// such as ready or a spin play to the end first.
	/// </summary>
	public void	UpadteRun()
    {
        if( !realCar.GetComponent<Animation>().isPlaying && running)
        	realCar.GetComponent<Animation>().Play("run");

        
        // The balloon eases toward its target. Once it passes ±1.1 the target is pulled back to
        // ±0.9: a lane change sets 1.11, the balloon crosses 1.1 and then settles at 0.9.
        if (objectBalloon)
        {
            Vector3 pos = objectBalloon.transform.localPosition;
            pos.x = Mathf.Lerp(pos.x, balloonTargetPosX, Time.deltaTime * 6.0f);
            objectBalloon.transform.localPosition = pos;

            if (pos.x < -1.1f)
            {
                balloonTargetPosX = -0.9f;
            }
            else if (pos.x > 1.1f)
            {
                balloonTargetPosX = 0.9f;
            }
        }

       
        // Wind turns on at 80% of SpeedMax, which is 36 with speedMax 45 and slowValue 1.
        if(	Speed / SpeedMax >= 0.8f)
            realCar.GetComponent<CarLogic>().ActiveWind(true);
        else
            realCar.GetComponent<CarLogic>().ActiveWind(false);

		// Holds on every call while the car is within two points of the path's end, so the track
		// logic is called repeatedly in that range.
		if(dallatraMove.currentPoint >= dallatraMove.maxPoint - 2)
		{
           RunTrackLogic.self.ProcessTrackPassedByTrigger();
		}
		
	 	// Each call closes 20% of the gap, with no deltaTime factor. After moving left, x goes
	 	// 0.9, 0.68, 0.504 and so on toward -0.2; within 0.01 the target resets to 0 and the
	 	// controller eases back to the pivot.
	 	Vector3 posSub = controller.localPosition;
    	        posSub.x  = Mathf.Lerp(posSub.x, bouncePos, 0.2f);
        controller.localPosition = posSub;
        
        if(Mathf.Abs(bouncePos - posSub.x) < 0.01f)
        {
            bouncePos = 0.0f;
        }
        
        if(spinPos != 0.0f)
        {
            Vector3 pos = controller.localPosition;
                    pos.x = Mathf.Lerp(pos.x, spinPos, Time.deltaTime * 2.0f);
            controller.localPosition = pos;
        }
        
		// Both counters integrate Speed over time; scoreDistance is also multiplied: Speed 30,
		// scoreMultiple 2, deltaTime 0.02 adds 1.2.
		distance += Speed * Time.deltaTime;
        RunMainLogic.self.scoreDistance += Speed * RunMainLogic.self.scoreMultiple * Time.deltaTime;
        
        
        // Speed 30 displays as 3600 × 30 / 1000 × 2 = 216.
        speedWindowLogic.Velocity = (int)(3600.0f * Speed / 1000.0f * 2.0f);

        // BATTLE mode leaves the score window unchanged.
        if (RunMainLogic.self.mode != RunMainLogic.RUSH_MODE.BATTLE)
        {
            scoreWindowLogic.UpdateScore((int)RunMainLogic.self.scoreDistance,
                                             RunMainLogic.self.scoreBolt,
                                             RunMainLogic.self.scoreEvent,
                                             RunMainLogic.self.scoreBreak);
           
        }
    }
	
	/// <summary>
	/// Runs every physics step whether or not the car is running. The ray grows from 0.5 units at
	/// Speed 0 to 2.975 at Speed 45.
	/// </summary>
	void  FixedUpdate()
    {
        int layerMask = (1 << 10);  // Target Spawn layer 추가
        float rayLength = 0.5f + Speed / 100.0f * 5.5f;
        RaycastHit[] hits = Physics.RaycastAll(raycaster.position, raycaster.forward, rayLength, layerMask);

        foreach (RaycastHit hit in hits)
        {
            // Each hit is handled by its object name; names without a case fall through to the
            // zero-scaling below.
            switch (hit.transform.name)
            {
                case "Bolt0":
                case "Bolt1":
                case "Bolt2":
                    realCar.GetComponent<CarLogic>().ActiveCoinEffect();
                    
                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOBOLT, 0 );
					
                    // Grade 2 with multiplier 3 gives (100 + 200) × 3 = 900 points.
                    RunMainLogic.self.scoreBolt += (100 + 100 * AppGlobal.self.BoltGrade) * RunMainLogic.self.scoreMultiple;
                    AppGlobal.self.resultBolt++;
                    RunMainLogic.self.boltCount++;

                    // Mission progress is checked only in PITIN mode and when the mission window
                    // exists; the other pickups follow the same rule.
                    if (DalligoMissionWindowLogic.self && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
                    {
                        DalligoMissionWindowLogic.self.CheckMission();
                    }

                    break;
                case "Coin0":

                    realCar.GetComponent<CarLogic>().ActiveCoinEffect();
                    
                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCOIN, 0 );

                    AppGlobal.self.resultCoin += 1 * AppGlobal.self.CoinMultifly;
                    RunMainLogic.self.coinCount++;

                    if (DalligoMissionWindowLogic.self && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
                    {
                        DalligoMissionWindowLogic.self.CheckMission();
                    }
                    
                    break;

                case "Battery":
                    realCar.GetComponent<CarLogic>().ActiveItemEffect();

                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM );

                    batteryGuageWindowLogic.IncreaseGuage ();
                    RunMainLogic.self.batteryCount++;

                    if (DalligoMissionWindowLogic.self && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
                    {
                        DalligoMissionWindowLogic.self.CheckMission();
                    }

                    break;

                // With manual boost the gauge is recharged and the boost fires immediately through
                // RunMainLogic; otherwise the gauge is charged, the booster attached and a voice
                // plays. The HUD counter increments in both cases.
                case "Wing":
                    if (RunMainLogic.self.manualBoost)
                    {
                        boosterGuageWindowLogic.ReChargeGuage();
                        RunMainLogic.self.UseBooster();
                    }
                    else
                    {
                        boosterGuageWindowLogic.ChargeGuage ();
                        realCar.GetComponent<CarLogic>().AtachBooster(true);

                        SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOVOICE, (int)SoundLogic.AUDIOVOICE.BOOSTER);
                    }

                    hudBoosterLogic.Add();
                    
                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_BOOSTER );
                    break;
                // No shield check: a bomb only plays its sound and a camera effect.
                case "Bomb":
                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_BOMB );
                    Camera.main.GetComponent<CameraEffectLogic>().ActiveEruptionCloud();
                    break;
                case "Cloud":
                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_CLOUD );

                    // A shield absorbs the cloud and is used up; without one the cloud effect
                    // plays on the car.
                    if (ActiveShield)
                        ActiveShield = false;
                    else
                        realCar.GetComponent<CarLogic>().ActiveCloud();
                    break;
                case "Tire":
                    realCar.GetComponent<CarLogic>().ActiveItemEffect();

                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM );

                    tireGuageWindowLogic.IncreaseGuage ();
                    RunMainLogic.self.tireCount++;

                    if (DalligoMissionWindowLogic.self && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
                    {
                        DalligoMissionWindowLogic.self.CheckMission();
                    }

                    break;
                case "Motor":
                    realCar.GetComponent<CarLogic>().ActiveItemEffect();

                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM );

                    motorGuageWindowLogic.IncreaseGuage ();
                    RunMainLogic.self.motorCount++;

                    if (DalligoMissionWindowLogic.self && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
                    {
                        DalligoMissionWindowLogic.self.CheckMission();
                    }

                    break;
                case "Trap0":
                case "Trap1":
                case "item_signal02a":  // Trap_base.unity3d - Green
                case "item_signal02b":  // Trap_base.unity3d - Red
                case "item_signal01a":        // Trap.unity3d - Yellow
                case "item_signal01c":        // Trap.unity3d - Green
                case "item_signal01d":        // Trap.unity3d - Red
                    
                    // A shield absorbs one trap. Without one the battery gauge drops, the car
                    // takes damage and the camera shakes. The break effect plays either way.
                    if (ActiveShield)
                        ActiveShield = false;
                    else
                    {
                        batteryGuageWindowLogic.DecreaseGuage();

                        realCar.GetComponent<CarLogic>().CarDamage(hit.transform);
                        cameraPosition.GetComponent<ShakeCamera>().DoShake(0.15f, 0.01f);
                    }
                    
                    TrapBreakEffect();
                    
                    break;
                    
                    
                    
                case "special_tile0":
                    // Sets the flag on DalligoEventWindowLogic.self without a null check, so that
                    // window must exist when a tile is hit.
                    DalligoEventWindowLogic.self.IsCollisionBlue = true;
                    
                    EventEffect2();
                    break;
                case "special_tile1":
                    DalligoEventWindowLogic.self.IsCollisionRed = true;
                    EventEffect3();
                    break;
                case "EventReady":
                    RunMainLogic.self.EventReady();
                    break;
                case "DriftLeft":
                    // Drift strength scales with speed: 45 / 60 = 0.75.
                    realCar.GetComponent<CarLogic>().CarDriftLeft(Speed / 60.0f);

                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.DRIFT );

                    EventIn();

                    break;
                case "DriftRight":
                    realCar.GetComponent<CarLogic>().CarDriftRight(Speed / 60.0f);

                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.DRIFT );

                    EventIn();
                    break;
                case "HillUp":
                    EventIn();

                    break;
                case "HillDown":
                    EventIn();
                    break;
                case "DriftOut":
                case "HillOut":
                    // Leaving a drift or hill restores the run clip, marks the event as passed
                    // and, in PITIN mode, moves tutorial step 4 on to 5.
                    realCar.GetComponent<Animation>().Play("run");

                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.BOOST );
                    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOFX, (int)SoundLogic.AUDIOFX.FANFARE );

                    RunMainLogic.self.EventOut();
                    RunMainLogic.self.eventPass = true;

                    if (DalligoMissionWindowLogic.self && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
                    {
                        DalligoMissionWindowLogic.self.CheckMission();
                    }

                    if (AppGlobal.self.TutorialStep == 4 && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
                    {
                        AppGlobal.self.TutorialStep += 1;
                    }
                    break;
                case "PitinReady":
                    EventEffect();
                    break;
                case "Pitin":
                    // Ignored once the run is in PREOVER. A car on a side lane is moved toward the
                    // center, but ChangeTrack is not forced here, so its own state and running
                    // checks still apply; it runs before RunMainLogic.PitinReady is called.
                    if (RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PREOVER)
                        break;
                    
                    if (controller.parent == pivotL)
                        ChangeTrack(1, false);
                    else if (controller.parent == pivotR)
                        ChangeTrack( -1, false);
                    
                    objectLightForLens.SetActive(false);
                    objectSnowEffect.SetActive(false);
                    RunMainLogic.self.PitinReady();

                    // The follow camera takes its pivot from the track and switches to STATE_B for
                    // the pit.
                    Camera.main.transform.parent.transform.GetComponent<SmoothFollow>().cameraPivot = RunTrackLogic.self.GetCameraPivot();
                    Camera.main.transform.parent.transform.GetComponent<SmoothFollow>().cameraState = CAMERA_STATUS.STATE_B;
                    
                    RunMainLogic.self.pitinCount++;

                    if (DalligoMissionWindowLogic.self && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
                    {
                        DalligoMissionWindowLogic.self.CheckMission();
                    }


                    break;
                case "TunnelOut":
                    objectLightForLens.SetActive(true);
                    objectSnowEffect.SetActive(true);
                    RunMainLogic.self.TunnelOut();
                    Camera.main.GetComponent<CameraEffectLogic>().ActiveStars(false);
                    Camera.main.transform.parent.transform.GetComponent<SmoothFollow>().StartPitoutEnd();
                    break;
                // timeScale 0 pauses the game, and physics steps with it, while tooltip 3 shows;
                // the blue object does not change the step, while the red one advances step 3 to 4
                // before showing tooltip 4.
                case "TutorialEventObjectBlue":
                    if (AppGlobal.self.TutorialStep == 3 && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
    	            {
        	            Time.timeScale = 0.0f;
            	        DalligoTooltipWindowLogic.self.ActiveTooltip(3);
		            }
					break;
                case "TutorialEventObjectRed":
                    if (AppGlobal.self.TutorialStep == 3 && RunMainLogic.self.mode == RunMainLogic.RUSH_MODE.PITIN)
    	            {
                        AppGlobal.self.TutorialStep += 1;

        	            Time.timeScale = 0.0f;
            	        DalligoTooltipWindowLogic.self.ActiveTooltip(4);
		            }
					break;
            }
            // Every hit object, handled or not, is shrunk to zero scale so it disappears.
            hit.transform.localScale = Vector3.zero;
        }
    }
	
	/// <summary>
	/// UseBooster and StopBooster toggle the car, the camera wind and the follow camera together;
	/// DetachBooster clears the camera wind but leaves SmoothFollow.UseBooster unchanged.
	/// </summary>
	public void		UseBooster()
    {
        realCar.GetComponent<CarLogic>().ActiveBooster(true);
        
        Camera.main.GetComponent<CameraEffectLogic>().ActiveWind(true);
        Camera.main.transform.parent.GetComponent<SmoothFollow>().UseBooster = true;
    }
	
	public void		StopBooster()
    {
        realCar.GetComponent<CarLogic>().ActiveBooster(false);
        
        Camera.main.GetComponent<CameraEffectLogic>().ActiveWind(false);
        Camera.main.transform.parent.GetComponent<SmoothFollow>().UseBooster = false;
    }
	
	public void		DetachBooster()
    {
        realCar.GetComponent<CarLogic>().AtachBooster(false);
        Camera.main.GetComponent<CameraEffectLogic>().ActiveWind(false);
    }

    public void AtachBooster()
    {
        realCar.GetComponent<CarLogic>().AtachBooster(true);
    }

   
	/// <summary>
	/// Stops the car and resets distance, not scoreDistance. The shield is hidden through CarLogic
	/// directly, so activeShield keeps its value and TaskPitout can restore it.
	/// </summary>
	public void	Pitin()
    {
        Speed = 0.0f;
        running = false;
        distance = 0.0f;

        if(MapWindowLogic.self)
		    MapWindowLogic.self.Pitin();

        realCar.GetComponent<CarLogic>().ActiveShield(false);
        if (objectBalloon) objectBalloon.SetActive(false);

        SoundLogic.self.Stop( SoundLogic.AUDIOKIND.AUDIORUN );
        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOVOICE, (int)SoundLogic.AUDIOVOICE.PITIN );
    }
	
	public void		Pitout()
    {
        if (MapWindowLogic.self)
            MapWindowLogic.self.Pitout();

        StartCoroutine("TaskPitout");
    }
	
	/// <summary>
	/// Timeline in scaled seconds: 0 pit animation, 1.8 booster charged and attached, 1.9 balloon
	/// shown, 2.0 running again with camera, run sound and shield restored, 2.5 start sound and
	/// stars, 3.0 fever voice.
	/// </summary>
	IEnumerator   TaskPitout()
    {
        realCar.GetComponent<CarLogic>().Pitin();

        yield return new WaitForSeconds(1.8f);

        boosterGuageWindowLogic.ChargeGuage();
        realCar.GetComponent<CarLogic>().AtachBooster(true);
        yield return new WaitForSeconds(0.1f);

        if (objectBalloon) objectBalloon.SetActive(true);

        yield return new WaitForSeconds(0.1f);

	    running = true;

        Camera.main.transform.parent.transform.GetComponent<SmoothFollow>().StartPitout();
	    SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIORUN, (int)SoundLogic.AUDIOCAR.RUN );
	
	    if (ActiveShield)
	    {
	        realCar.GetComponent<CarLogic>().ActiveShield(true);
	    }

        yield return new WaitForSeconds(0.5f);

        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.START );
        Camera.main.GetComponent<CameraEffectLogic>().ActiveStars(true);

        yield return new WaitForSeconds(0.5f);

        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOVOICE, (int)SoundLogic.AUDIOVOICE.FEVER );

    }

    /// <summary>
    /// Clears obstacles up to 30 units ahead and scores 10000 × scoreMultiple for each one hit:
    /// three obstacles at multiplier 2 give 60000. Traps get break effects staggered 0.15 seconds
    /// apart.
    /// </summary>
    public void UseKlaxon()
    {
        float delayTime = 0.0f;
        int layerMask = (1 << 10);  // Target Spawn layer 추가
        RaycastHit[] hits = Physics.RaycastAll(raycaster.position, raycaster.forward, 30.0f, layerMask);

        int scoreTotal = 0;
        foreach (RaycastHit hit in hits)
        {
            switch (hit.transform.name)
            {
                case "Bomb":
                    scoreTotal += 10000 * RunMainLogic.self.scoreMultiple;
                    RunMainLogic.self.breakTrapCount += 1;

                    hit.transform.localScale = Vector3.zero;
                    break;
                case "Cloud":
                    scoreTotal += 10000 * RunMainLogic.self.scoreMultiple;
                    RunMainLogic.self.breakTrapCount += 1;

                    hit.transform.localScale = Vector3.zero;
                    break;
                case "Trap0":
                case "Trap1":
                case "item_signal01a":  // Trap.unity3d - Yellow
                case "item_signal01c":  // Trap.unity3d - Green
                case "item_signal01d":  // Trap.unity3d - Red
                case "item_signal02a":  // Trap_base.unity3d - Yellow
                case "item_signal02b":  // Trap_base.unity3d - Red
                    scoreTotal += 10000 * RunMainLogic.self.scoreMultiple;

                    StartCoroutine(TrapBreakEffectByKlaxon(hit.transform, delayTime));
                    delayTime += 0.15f;
                    RunMainLogic.self.breakTrapCount += 1;

                    hit.transform.localScale = Vector3.zero;
                    break;
            }
        }

        // A positive total means hits has at least one entry. The HUD label shows the total and is
        // anchored at hits[0], which, since RaycastAll is unsorted, need not be the nearest object
        // or a scored one.
        if (scoreTotal > 0)
        {
            hudScoreLogic.GetComponent<HudBTMLogic2>().hudObject.GetComponent<UILabel>().text = scoreTotal.ToString();
            hudScoreLogic.Add(hits[0].transform);

            RunMainLogic.self.scoreBreak += scoreTotal;
        }
    }

    /// <summary>
    /// Rises toward posJump.y, closing deltaTime × 2 of the gap each frame until within 0.01, then
    /// falls by taking the sine of a lerped height. From 2 at deltaTime 1/60 the first fall frame
    /// lerps to 1.934 and sin gives about 0.935, so the drop starts sharply. It re-reads
    /// localPosition each frame, leaving lane easing on x intact.
    /// </summary>
    IEnumerator   TaskJump()
    {
        Vector3     pos = controller.localPosition;
        while (Mathf.Abs(pos.y - posJump.y) > 0.01f)
        {
            pos = controller.localPosition;
            pos.y = Mathf.Lerp(pos.y, posJump.y, Time.deltaTime * 2.0f);
            controller.localPosition = pos;

            yield return 0;
        }

        pos.y = posJump.y;
        controller.localPosition = pos;

        while (Mathf.Abs(pos.y) > 0.01f)
        {
            pos = controller.localPosition;
            pos.y = Mathf.Sin(Mathf.Lerp(pos.y, 0.0f, Time.deltaTime * 2.0f));
            controller.localPosition = pos;

            yield return 0;
        }

        pos.y = 0.0f;
        controller.localPosition = pos;
    }

   	/// <summary>
   	/// moveToPath is set before SetPath so DallatraMove has the flag when the new path is applied.
   	/// </summary>
   	public	void	SetPath( DallatraPathManager	nextPath, bool moveToPath = true )
    {
        dallatraMove.moveToPath = moveToPath;
        dallatraMove.SetPath( nextPath );
    }
	
	/// <summary>
	/// In READY, PITIN and PITIN_READY the change is refused unless forced. While not running only
	/// the move animation plays. Otherwise the car moves one lane: right to center to left, with a
	/// move toward an edge already at that edge ignored, and dir 0 doing nothing.
	/// </summary>
	public	void	ChangeTrack( int dir, bool force = false )
    {
        if (RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.READY ||
            RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PITIN ||
            RunMainLogic.self.GameState == RunMainLogic.GAMESTATE.PITIN_READY)
        {
            if (force == false)
                return;
        }

        if( !running )
		{
            if (dir < 0)
			{
                realCar.GetComponent<CarLogic>().CarMoveLeft();
            }
			else if( dir > 0 )
			{
                realCar.GetComponent<CarLogic>().CarMoveRight();
            }

			return;
		}
		
		if( dir < 0 )
		{
			float	posXTemp = 0.0f;

			// Any parent other than pivotL or pivotR is treated as the center lane, so a move left
			// from it goes to pivotL.
			if(controller.parent == pivotL)
			{
				return;
			}
			else if(controller.parent == pivotR)
			{
                controller.parent = pivotC;

                posXTemp = bouncLimit;
                bouncePos = -bouncTilt;
                balloonTargetPosX = 0.0f;
            }
			else
			{
                controller.parent = pivotL;

                posXTemp = bouncLimit;
                bouncePos = -bouncTilt;
                balloonTargetPosX = -1.11f;
            }
            
            // The new local x puts the car on the side it came from, so the easing in UpadteRun
            // slides it over. Balloon targets are 0 in the center lane and ±1.11 on the side
            // lanes.
            controller.localPosition = new Vector3(posXTemp, controller.localPosition.y, 0.0f);

            SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.LINEMOVE );
            realCar.GetComponent<CarLogic>().CarMoveLeft();

            SteeringWindowLogic.self.ToRotationZ = 0.1f;
		}
		else if( dir > 0 )
		{
			float	posXTemp = 0.0f;

			if(controller.parent == pivotR)
			{
				return;
			}
			else if(controller.parent == pivotL)
			{
                controller.parent = pivotC;

                posXTemp = -bouncLimit;
                bouncePos = bouncTilt;
                balloonTargetPosX = 0.0f;
            }
			else
			{
                controller.parent = pivotR;

                posXTemp = -bouncLimit;
                bouncePos = bouncTilt;
                balloonTargetPosX = 1.11f;
            }			
            
            controller.localPosition = new Vector3(posXTemp, controller.localPosition.y, 0.0f);

            SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.LINEMOVE );
            realCar.GetComponent<CarLogic>().CarMoveRight();
            
			SteeringWindowLogic.self.ToRotationZ = -0.1f;
		}
    }
	
	/// <summary>
	/// Jumps straight to the left pivot from any lane, with no game-state check and no balloon
	/// target change; ChangeTrackRight mirrors it.
	/// </summary>
	public	void	ChangeTrackLeft()
    {
        if (!running)
        {
            realCar.GetComponent<CarLogic>().CarMoveLeft();
            return;
        }

        controller.parent = pivotL;

        bouncePos = -bouncTilt;
        
        controller.localPosition = new Vector3(bouncLimit, controller.localPosition.y, 0.0f);
        
        realCar.GetComponent<CarLogic>().CarMoveLeft();
        
        SteeringWindowLogic.self.ToRotationZ = 0.1f;
        
        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.LINEMOVE );
    }
	
	public	void	ChangeTrackRight()
    {
        if (!running)
        {
            realCar.GetComponent<CarLogic>().CarMoveRight();
            return;
        }

        controller.parent = pivotR;

        bouncePos = bouncTilt;

        controller.localPosition = new Vector3(-bouncLimit, controller.localPosition.y, 0.0f);
        
        realCar.GetComponent<CarLogic>().CarMoveRight();

        SteeringWindowLogic.self.ToRotationZ = -0.1f;
        
        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOCARFX, (int)SoundLogic.AUDIOCARFX.LINEMOVE );
    }

    /// <summary>
    /// Besides the event sound and effect, a boostStep of 3 or more triggers the best-entry
    /// display.
    /// </summary>
    void   EventIn()
    {
        RunMainLogic.self.EventIn();
        
        EventEffect();

        if (RunMainLogic.self.boostStep >= 3)
            DalligoEventWindowLogic.self.BestEnter();
    }

    /// <summary>
    /// The effect is parented to the car, keeping the prefab's local offset relative to it, and
    /// destroyed after 0.5 seconds.
    /// </summary>
    void    TrapBreakEffect()
    {
        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_TRAP );

        GameObject    effectBrokenTrap = Instantiate(prefabTrapBreak);
        effectBrokenTrap.transform.parent = realCar.transform;
        effectBrokenTrap.transform.localPosition = prefabTrapBreak.transform.localPosition;
        effectBrokenTrap.transform.localRotation = prefabTrapBreak.transform.localRotation;

        Destroy(effectBrokenTrap, 0.5f);
    }

    /// <summary>
    /// Unlike TrapBreakEffect, the effect is placed unparented at the trap's world position, so its
    /// local rotation acts as a world rotation. The trap is already zero-scaled but its position is
    /// still valid.
    /// </summary>
    IEnumerator TrapBreakEffectByKlaxon(Transform trapTransform, float delay)
    {
        yield return new WaitForSeconds(delay);

        SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_TRAP);

        GameObject effectBrokenTrap = Instantiate(prefabTrapBreak);
        effectBrokenTrap.transform.position = trapTransform.position;
        effectBrokenTrap.transform.localRotation = prefabTrapBreak.transform.localRotation;

        Destroy(effectBrokenTrap, 0.5f);
    }

    /// <summary>
    /// Same as the break effect but with the event-door sound; EventEffect2 and EventEffect3 use
    /// their own prefabs and play no sound.
    /// </summary>
    void    EventEffect()
    {
        SoundLogic.self.Play( SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_EVENTDOOR );

        GameObject    effectEvent = Instantiate(prefabEventBreak);
        effectEvent.transform.parent = realCar.transform;
        effectEvent.transform.localPosition = prefabEventBreak.transform.localPosition;
        effectEvent.transform.localRotation = prefabEventBreak.transform.localRotation;

        Destroy(effectEvent, 0.5f);
    }

    void    EventEffect2()
    {
        GameObject    effectEvent = Instantiate(prefabEventBreak2);
        effectEvent.transform.parent = realCar.transform;
        effectEvent.transform.localPosition = prefabEventBreak2.transform.localPosition;
        effectEvent.transform.localRotation = prefabEventBreak2.transform.localRotation;

        Destroy(effectEvent, 0.5f);
    }

    void    EventEffect3()
    {
        GameObject    effectEvent = Instantiate(prefabEventBreak3);
        effectEvent.transform.parent = realCar.transform;
        effectEvent.transform.localPosition = prefabEventBreak3.transform.localPosition;
        effectEvent.transform.localRotation = prefabEventBreak3.transform.localRotation;

        Destroy(effectEvent, 0.5f);
    }

}
