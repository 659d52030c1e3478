/*
 * Drives the player car's visual feedback. Start finds the car's named parts, instantiates effect
 * prefabs under the chassis or the wing mount points, and hides the effects that get toggled
 * later. The public Car* and Active* methods then play animation clips and switch those effects on
 * and off as game logic calls them. State on RunMainLogic.self (boostStep, confuseControl,
 * confuseControlTime, runLevel) chooses the booster stage and times the confusion cloud, which
 * Update removes when it expires. Start must run before any other method, because it assigns every
 * effect reference.
 */
using UnityEngine;
using System.Collections;

public class CarLogic : MonoBehaviour {
  public GameObject prefabCoinEffect;
  public GameObject prefabItemEffect;

  public GameObject prefabBoosterWingL;
  public GameObject prefabBoosterWingR;
  public GameObject prefabBoosterEffect;
  public GameObject prefabBoosterRear;
  public GameObject prefabDust;
  public GameObject prefabDemage;
  public GameObject prefabWingL;
  public GameObject prefabWingR;
  public GameObject prefabCloud;
  public GameObject prefabCarWind;
  public GameObject prefabShadow;
  public GameObject prefabTrail;
  public GameObject prefabShield;
  public GameObject prefabPitinBreak;
  public GameObject prefabPitinAssem;

  /// <summary>
  /// There are three booster wing stages per side, found by name inside the instantiated wing
  /// prefabs. ActiveBooster and AtachBooster show them according to boostStep.
  /// </summary>
  private GameObject objectBoosterWing1L;
  private GameObject objectBoosterWing1R;
  private GameObject objectBoosterWing2L;
  private GameObject objectBoosterWing2R;
  private GameObject objectBoosterWing3L;
  private GameObject objectBoosterWing3R;
  private GameObject objectBoosterEffect2;
  private GameObject objectBoosterEffect3;
  private GameObject objectDust;
  private GameObject objectDemage;
  private GameObject objectWingL;
  private GameObject objectWingR;
  private GameObject objectCloud;
  private GameObject objectCarWind;
  private GameObject objectTrail;
  private GameObject objectBoosterRear;
  private GameObject objectShield;

  private Transform transformWingL;
  private Transform transformWingR;
  private Transform transformChassis;

  /// <summary>
  /// The pit-in sequence uses these two: it pulses the light's intensity and temporarily puts this
  /// shader on the car's materials.
  /// </summary>
  private Light mainLight;
  private Shader diffuseShader;

  private GameObject objectBody;
  private GameObject objectShassis;

  private GameObject objectShakeCamera;

  // Use this for initialization
  void Start () {
	  // Body, Chassis and the other parts are found by scene name. Every later use assumes each
	  // name matched an active object.
	  objectBody = GameObject.Find ("Body");
	  objectShassis = GameObject.Find ("Chassis");
	  transformChassis = objectShassis.transform;

	  GameObject objectShadow = Instantiate (prefabShadow);
	  // Assigning transform.parent keeps the world position, so each effect's localPosition is set
	  // explicitly afterwards, either to zero or to the prefab's own offset.
	  objectShadow.transform.parent = transformChassis;
	  objectShadow.transform.localPosition = prefabShadow.transform.localPosition;
    
	  objectDust = Instantiate (prefabDust);
	  objectDust.transform.parent = transformChassis;
	  objectDust.transform.localPosition = Vector3.zero;
	  objectDust.SetActive (false);

	  objectCarWind = Instantiate (prefabCarWind);
	  objectCarWind.transform.parent = transformChassis;
	  objectCarWind.transform.localPosition = Vector3.zero;
	  objectCarWind.SetActive (false);
    
	  objectDemage = Instantiate (prefabDemage);
	  objectDemage.transform.parent = transformChassis;

	  objectTrail = Instantiate (prefabTrail);
	  objectTrail.transform.parent = transformChassis;
	  objectTrail.transform.localPosition = prefabTrail.transform.localPosition;
	  objectTrail.SetActive (false);

	  GameObject objectBoosterEffect = Instantiate (prefabBoosterEffect);
	  objectBoosterEffect.transform.parent = transformChassis;
	  objectBoosterEffect.transform.localPosition = Vector3.zero;
	  // GameObject.Find only sees active objects, so these children of the just-created booster
	  // effect are looked up before they are hidden.
	  objectBoosterEffect2 = GameObject.Find ("BoosterEffect2");
	  objectBoosterEffect3 = GameObject.Find ("BoosterEffect3");
	  objectBoosterEffect2.SetActive (false);
	  objectBoosterEffect3.SetActive (false);

	  transformWingL = GameObject.Find ("wing_L_N_point").transform;
    
	  objectWingL = Instantiate (prefabBoosterWingL);
	  objectWingL.transform.parent = transformWingL;
	  objectWingL.transform.localPosition = Vector3.zero;
	  objectWingL.transform.localRotation = Quaternion.identity;
	  // The wing stages are found right after the wing prefab is instantiated and only then
	  // deactivated. Reversing that order would make Find return null.
	  objectBoosterWing1L = GameObject.Find ("booster1L");
	  objectBoosterWing2L = GameObject.Find ("booster2L");
	  objectBoosterWing3L = GameObject.Find ("booster3L");
	  objectBoosterWing1L.SetActive (false);
	  objectBoosterWing2L.SetActive (false);
	  objectBoosterWing3L.SetActive (false);
    
	  transformWingR = GameObject.Find ("wing_R_N_point").transform;
    
	  objectWingR = Instantiate (prefabBoosterWingR);
	  objectWingR.transform.parent = transformWingR;
	  objectWingR.transform.localPosition = Vector3.zero;
	  objectWingR.transform.localRotation = Quaternion.identity;
	  objectBoosterWing1R = GameObject.Find ("booster1R");
	  objectBoosterWing2R = GameObject.Find ("booster2R");
	  objectBoosterWing3R = GameObject.Find ("booster3R");
	  objectBoosterWing1R.SetActive (false);
	  objectBoosterWing2R.SetActive (false);
	  objectBoosterWing3R.SetActive (false);
    
	  objectShield = Instantiate (prefabShield);
	  objectShield.transform.parent = transformChassis;
	  objectShield.transform.localPosition = prefabShield.transform.localPosition;
	  objectShield.SetActive (false);

	  // This is the camera parent whose ShakeCamera component the pit-in sequence shakes.
	  objectShakeCamera = GameObject.Find ("CameraPositionParent");

	  // gameObject animation, init
    
	  GetComponent<Animation> ()["left_move"].speed = 2;
	  // The left_move and right_move clips play at double speed.
	  GetComponent<Animation> ()["right_move"].speed = 2;

	  mainLight = GameObject.Find ("Main Light").GetComponent<Light> ();
	  diffuseShader = Shader.Find ("Mobile/Diffuse");
  }
	
	// Update is called once per frame
	void  Update () {
	  // Confusion lasts 3 s plus 0.5 s per run level. For example, runLevel 4 gives 3 + 2 = 5 s,
	  // counted from the most recent ActiveCloud call.
	  float confuseDuration = 3f + RunMainLogic.self.runLevel * 0.5f;
	  if (RunMainLogic.self.confuseControl && (Time.time - RunMainLogic.self.confuseControlTime) >= confuseDuration) {
	    RunMainLogic.self.confuseControl = false;
	    Destroy (objectCloud);
	  }
	}

  public void CarStart () {
    GetComponent<Animation>().Play ("start");
    
    ActiveDust(true);
    
    // Started by name; ActiveDust stops the earlier timer, so the latest action's time hides the
    // dust.
    StartCoroutine ("TaskDustStopCall", 2f);
  }

  public void CarRun() {
  }

  public void CarStop() {
    GetComponent<Animation>().Play ("stop");

    ActiveDust(true);    

    // After a stop, dust stays visible for 5 s unless a later action restarts the timer.
    StartCoroutine ("TaskDustStopCall", 5f);
  }

  public void CarDamage (Transform parent) {
    GetComponent<Animation>().Play ("damage");

    // The damage effect is shown and then hidden 2 s later by TaskDemageStopCall.
    ActiveDamage(true);
    
    StartCoroutine ("TaskDemageStopCall", 2f);
  }

  /// <summary>
  /// frequency sets the drift clip's playback speed, and the dust lasts 3/frequency seconds. For
  /// example, 1.5 gives 2 s. With frequency 0 the float division yields infinity, so the dust timer
  /// never fires.
  /// </summary>
  public void CarDriftLeft (float frequency) {
    GetComponent<Animation> ()["left_drift"].speed = frequency;
    GetComponent<Animation>().Play ("left_drift");
    ActiveDust(true);
    
    StartCoroutine ("TaskDustStopCall", 3/frequency);
  }

  public void CarDriftRight (float frequency) {
    GetComponent<Animation> ()["right_drift"].speed = frequency;
    GetComponent<Animation>().Play ("right_drift");
    ActiveDust(true);
    
    StartCoroutine ("TaskDustStopCall", 3/frequency);
  }
    
  public void CarMoveLeft() {
    GetComponent<Animation> ().Play("left_move");
    ActiveDust(true);
    
    StartCoroutine("TaskDustStopCall", 1.2f);
  }

  public void CarMoveRight() {
    GetComponent<Animation>().Play ("right_move");
    ActiveDust(true);
    
    StartCoroutine ("TaskDustStopCall", 1.2f);
  }

  /// <summary>
  /// Turning dust on first stops every pending TaskDustStopCall started by name, so only the timer
  /// started after this call can hide it. Turning it off leaves timers alone. The activeSelf check
  /// skips redundant SetActive calls.
  /// </summary>
  public void ActiveDust (bool active) {
    if (active) StopCoroutine ("TaskDustStopCall");
    if (objectDust.activeSelf != active) {
      objectDust.SetActive (active); 
    }
  }

  public void ActiveWind (bool active) {
    if (objectCarWind.activeSelf != active) {
      objectCarWind.SetActive (active);
    }
  }

  public void ActiveDamage (bool active) {
    if (objectDemage.activeSelf != active) {
      objectDemage.SetActive (active);
    }
  }

  /// <summary>
  /// Like ActiveWind and ActiveDamage, this only calls SetActive when the state actually changes.
  /// </summary>
  public void ActiveShield(bool active) {
    if (objectShield.activeSelf != active) {
      objectShield.SetActive (active);
    }
  }

  /// <summary>
  /// Turning the booster off hides the trail and the stage 2 and 3 effects but leaves the wings;
  /// AtachBooster(false) hides those. Turning it on advances the visuals for the current boostStep.
  /// Step 1 shows only the trail. Steps 2 and 3 swap the previous wing stage for the next one and
  /// widen the trail. Any other step changes nothing.
  /// </summary>
  public void ActiveBooster(bool active) {    
    if (!active) {
      objectTrail.SetActive (false);
      objectBoosterEffect2.SetActive(false);
      objectBoosterEffect3.SetActive (false);
    }
    else {
      switch (RunMainLogic.self.boostStep) {
      case 1:
	// Trail start width, end width and time all grow with the stage: 0.3/0.1/0.1, then
	// 0.5/0.15/0.15, then 0.7/0.2/0.2.
	objectTrail.GetComponent<TrailRenderer>().startWidth = 0.3f;
	objectTrail.GetComponent<TrailRenderer>().endWidth = 0.1f;
	objectTrail.GetComponent<TrailRenderer>().time = 0.1f;
        
	objectTrail.SetActive (true);
	break;
      case 2:
	// Stage 2 replaces the stage 1 wings. Step 2 does not activate the trail here, so it relies on
	// step 1 having shown it.
	objectBoosterWing1L.SetActive (false);
	objectBoosterWing1R.SetActive (false);
	objectBoosterWing2L.SetActive (true);
	objectBoosterWing2R.SetActive (true);
	objectBoosterEffect2.SetActive (true);
        
	objectTrail.GetComponent<TrailRenderer>().startWidth = 0.5f;
	objectTrail.GetComponent<TrailRenderer>().endWidth = 0.15f;
	objectTrail.GetComponent<TrailRenderer>().time = 0.15f;
	break;
      case 3:
	objectBoosterWing2L.SetActive (false);
	objectBoosterWing2R.SetActive (false);
	objectBoosterWing3L.SetActive (true);
	objectBoosterWing3R.SetActive (true);
	objectBoosterEffect3.SetActive (true);
        
	objectTrail.GetComponent<TrailRenderer>().startWidth = 0.7f;
	objectTrail.GetComponent<TrailRenderer>().endWidth = 0.2f;
	objectTrail.GetComponent<TrailRenderer>().time = 0.2f;
	break;
      }
    }
  }
    
  /// <summary>
  /// Unlike ActiveBooster, this shows the wings and effects for the current step directly, without
  /// hiding earlier stages, and it always enables the trail from step 1 up. Step 0 shows stage 1
  /// wings with no trail. Passing false hides all six wing objects but not the trail or the
  /// effects.
  /// </summary>
  public void AtachBooster(bool active) {
    if (active) {
      switch (RunMainLogic.self.boostStep) {
      case 0:
	objectBoosterWing1L.SetActive (true);
	objectBoosterWing1R.SetActive (true);
	break;
      case 1:
	objectBoosterWing1L.SetActive (true);
	objectBoosterWing1R.SetActive (true);
	objectTrail.GetComponent<TrailRenderer>().startWidth = 0.3f;
	objectTrail.GetComponent<TrailRenderer>().endWidth = 0.1f;
	objectTrail.GetComponent<TrailRenderer>().time = 0.1f;
        
	objectTrail.SetActive (true);
	break;
      case 2:
	objectBoosterWing2L.SetActive (true);
	objectBoosterWing2R.SetActive (true);
	objectBoosterEffect2.SetActive (true);
        
	objectTrail.GetComponent<TrailRenderer>().startWidth = 0.5f;
	objectTrail.GetComponent<TrailRenderer>().endWidth = 0.15f;
	objectTrail.GetComponent<TrailRenderer>().time = 0.15f;        
	objectTrail.SetActive (true);
	break;
      case 3:
	objectBoosterWing3L.SetActive (true);
	objectBoosterWing3R.SetActive (true);
	objectBoosterEffect3.SetActive (true);
        
	objectTrail.GetComponent<TrailRenderer>().startWidth = 0.7f;
	objectTrail.GetComponent<TrailRenderer>().endWidth = 0.2f;
	objectTrail.GetComponent<TrailRenderer>().time = 0.2f;      
	objectTrail.SetActive (true);
	break;
      }
    }
    else {
      objectBoosterWing1L.SetActive (false);
      objectBoosterWing1R.SetActive (false);
      objectBoosterWing2L.SetActive (false);
      objectBoosterWing2R.SetActive (false);
      objectBoosterWing3L.SetActive (false);
      objectBoosterWing3R.SetActive (false);
    }
  }

  /// <summary>
  /// Every call restarts the confusion timer, but the cloud is created only when the car is not
  /// already confused. Repeated hits therefore extend the time without stacking clouds, and Update
  /// destroys the single cloud once time runs out.
  /// </summary>
  public void ActiveCloud() {
    RunMainLogic.self.confuseControlTime = Time.time;
    if (RunMainLogic.self.confuseControl) {
      return;
    }
    RunMainLogic.self.confuseControl = true;
    
    objectCloud = Instantiate (prefabCloud);
    objectCloud.transform.parent = transformChassis;
  }

  /// <summary>
  /// The effect is parented to the car, and the localPosition set last places it 0.4 up and 0.4
  /// forward in local space. It is destroyed after 0.3 s.
  /// </summary>
  public void ActiveCoinEffect() {
    GameObject coinEffect = Instantiate (prefabCoinEffect);
    coinEffect.transform.parent = transform;
    coinEffect.transform.position = transform.position;
    Vector3 vec = Vector3.zero;
    vec.y = 0.4f;
    vec.z = 0.4f;
    coinEffect.transform.localPosition = vec;
    Destroy (coinEffect, 0.3f);
  }

  public void ActiveItemEffect() {
    GameObject itemEffect = Instantiate (prefabItemEffect);
    itemEffect.transform.parent = transform;
    itemEffect.transform.position = transform.position;
    Vector3 vec = Vector3.zero;
    vec.y = 0.4f;
    vec.z = 0.4f;
    itemEffect.transform.localPosition = vec;    
    Destroy (itemEffect, 0.3f);
  }

  /// <summary>
  /// direction is used directly as the name of the animation clip to play.
  /// </summary>
  public void CarSpin(string direction) {
    GetComponent<Animation> ().Play (direction);      
    ActiveDust(true);
      
    StartCoroutine ("TaskDustStopCall", 3f);
  }

  /// <summary>
  /// Takes a single float so it can be started by name. ActiveDust stops it by the same name.
  /// </summary>
  IEnumerator TaskDustStopCall (float duration) {
    yield return new WaitForSeconds (duration);
    ActiveDust (false);
  }

  IEnumerator TaskDemageStopCall (float duration) {
    yield return new WaitForSeconds (duration);
    ActiveDamage (false);
  }
    
  public void Pitin () {
    StartCoroutine("TaskPitinAnimation");
  }

  /// <summary>
  /// Timed pit-in sequence. The clip plays with a shake and a trap sound. Then, after 0.1 s, a
  /// further 0.67 s and a further 0.43 s, a break effect spawns at chassis offset (0, 0.8, -0.6)
  /// with a shake and a pit-in sound, and each effect is destroyed 1 s later. The second and third
  /// bursts also flash the chassis shader. The third starts the light flash, and the body shader
  /// flash follows 0.1 s later, about 1.3 s after the start.
  /// </summary>
  IEnumerator TaskPitinAnimation () {
    GetComponent<Animation> ().Play ("pitin");

    objectShakeCamera.GetComponent<ShakeCamera>().DoShake(0.15f, 0.01f);
    SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOITEM, (int)SoundLogic.AUDIOITEM.ITEM_TRAP);
    yield return new WaitForSeconds(0.1f);
    GameObject effect = Instantiate (prefabPitinBreak);
    effect.transform.parent = transformChassis;
    effect.transform.localPosition = new Vector3  (0, 0.8f, -0.6f);
    effect.transform.localRotation = Quaternion.Euler (270, 0, 0);
    Destroy (effect, 1);
    objectShakeCamera.GetComponent<ShakeCamera>().DoShake(0.1f, 0.01f);
    SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOPITIN, 0);
    yield return new WaitForSeconds(0.67f);
    GameObject effect2 = Instantiate (prefabPitinBreak);
    effect2.transform.parent = transformChassis;
    effect2.transform.localPosition = new Vector3  (0, 0.8f, -0.6f);
    effect2.transform.localRotation = Quaternion.Euler (270, 0, 0);
    Destroy (effect2, 1);

    objectShakeCamera.GetComponent<ShakeCamera>().DoShake(0.1f, 0.01f);
    SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOPITIN, 0);
    StartCoroutine(TaskChangeMaterial(objectShassis));

    yield return new WaitForSeconds(0.43f);
    GameObject effect3 = Instantiate (prefabPitinBreak);
    effect3.transform.parent = transformChassis;
    effect3.transform.localPosition = new Vector3  (0, 0.8f, -0.6f);
    effect3.transform.localRotation = Quaternion.Euler (270, 0, 0);
    Destroy (effect3, 1);
    objectShakeCamera.GetComponent<ShakeCamera>().DoShake(0.15f, 0.01f);
    SoundLogic.self.Play(SoundLogic.AUDIOKIND.AUDIOPITIN, 0);
    StartCoroutine(TaskChangeMaterial(objectShassis));

    StartCoroutine(TaskChangeLight());
    yield return new WaitForSeconds(0.1f);
    StartCoroutine(TaskChangeMaterial(objectBody));
  }

  /// <summary>
  /// Puts the diffuse shader on the shared material for about 0.2 s, then restores the shader saved
  /// first. Because sharedMaterial is changed, every renderer using that material shows the flash.
  /// </summary>
  IEnumerator TaskChangeMaterial(GameObject objectNode) {
    Shader shader = objectNode.GetComponent<Renderer>().sharedMaterial.shader;
    objectNode.GetComponent<Renderer>().sharedMaterial.shader = diffuseShader;

    yield return new WaitForSeconds(0.1f);

    yield return new WaitForSeconds(0.1f);

    objectNode.GetComponent<Renderer>().sharedMaterial.shader = shader;
  }

  /// <summary>
  /// Flashes the main light. Intensity drops to 0, eases toward 2 over 0.1 s, then eases back to
  /// the saved value over 0.1 s. Each frame lerps from the current value by a rate from
  /// ObleNix.Util.getCos of progress clamped to 0..1.
  /// </summary>
  IEnumerator TaskChangeLight() {
    float intensity = 0;
    float oriIntensity = mainLight.intensity;
    mainLight.intensity = 0;
    // Waiting one frame lets the zero intensity render before the ramp starts.
    yield return 0;
    float dwell = 0.1f;
    float oldtime = ObleNix.Util.time();
    while(true) {
      float diff = ObleNix.Util.time() - oldtime;
      float rate = ObleNix.Util.getCos( Mathf.Clamp( diff / dwell, 0, 1 ) );
      intensity = Mathf.Lerp(intensity, 2, rate);
      mainLight.intensity = intensity;
      
      // The loop exits on the first frame after 0.1 s, having already applied that frame's lerp.
      if(diff > dwell) {
        break;
      }
      yield return 0;
    }

    dwell = 0.1f;
    oldtime = ObleNix.Util.time();
    while (true) {
      float diff = ObleNix.Util.time() - oldtime;
      float rate = ObleNix.Util.getCos (Mathf.Clamp ( diff / dwell, 0, 1 ) );
      intensity = Mathf.Lerp (intensity, oriIntensity, rate);
      mainLight.intensity = intensity;

      if (diff > dwell) {
	break;
      }
      yield return 0;
    }
    // The final assignment lands exactly on the saved intensity, whatever value the last lerp
    // reached.
    mainLight.intensity = oriIntensity;
  }

  void TrapBreak (Transform parent) {
    // The effect is loaded from Resources on each call and placed at parent's world pose without
    // being parented. It is destroyed after 0.5 s.
    GameObject effect = Instantiate (Resources.Load ("Dalligo/Effect/TrapBreak")) as GameObject;
    effect.transform.position = parent.position;
    effect.transform.rotation = parent.rotation;
    Destroy (effect, 0.5f);
  }
}
