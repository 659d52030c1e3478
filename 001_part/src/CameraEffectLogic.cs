/*
 * Spawns and removes visual effects attached to the camera. An eruption cloud is parented under a
 * separate effect transform and removed after a set time. Wind and star objects are parented to
 * this object, and each is kept as at most one live instance in a field. Activating one again does
 * nothing, and deactivating it destroys it and clears the field. Wind can also be paused by
 * stopping its particle system without destroying it, and a named animation spins the camera.
 */
using UnityEngine;

public class CameraEffectLogic : MonoBehaviour
{
    public Transform transformCameraEffect;

    public GameObject prefabEruptionCloud;
    public GameObject prefabWind;
    public GameObject prefabStars;

    GameObject objectWind;
    GameObject objectStars;

    void Start ()
    {
	
	}

    void Update ()
    {
	
	}

    /// <summary> 부스터 구름 효과 </summary>
    public void ActiveEruptionCloud()
    {
       GameObject objectCloud = Instantiate(this.prefabEruptionCloud);
       objectCloud.transform.parent = transformCameraEffect;
       objectCloud.transform.localPosition = Vector3.zero;
       objectCloud.transform.localRotation = Quaternion.identity;

       // Cloud lifetime grows with the run level: at level 0 it lasts 3 seconds, and at level 2 it
       // lasts 6.
       float destroyTime = 3.0f + RunMainLogic.self.runLevel * 1.5f;
       Destroy(objectCloud, destroyTime);
    }

    public void ActiveWind(bool active)
    {
        if (active)
        {
            if(objectWind == null)
            {
                objectWind = Instantiate(this.prefabWind);
                objectWind.transform.parent = gameObject.transform;
                // Copies the prefab's local pose so the instance sits relative to this camera as
                // the prefab was authored.
                objectWind.transform.localPosition = this.prefabWind.transform.localPosition;
                objectWind.transform.localRotation = this.prefabWind.transform.localRotation;
            }
        }
        else
        {
            if(objectWind != null)
            {
                Destroy(objectWind);
                objectWind = null;
            }
        }
    }

    public void PauseWind(bool pause)
    {
        if (pause)
        {
            // Unity's object bool check skips a wind that was never created or has been destroyed.
            if (objectWind)
                objectWind.GetComponent<ParticleSystem>().Stop();
        }
        else
        {
            if (objectWind)
                objectWind.GetComponent<ParticleSystem>().Play();
        }
    }

    public void ActiveStars(bool active)
    {
        if (active)
        {
            if (objectStars == null)
            {
                objectStars = Instantiate(this.prefabStars);
                objectStars.transform.parent = gameObject.transform;
                objectStars.transform.localPosition = this.prefabStars.transform.localPosition;
                objectStars.transform.localRotation = this.prefabStars.transform.localRotation;
            }
        }
        else
        {
            if (objectStars != null)
            {
                Destroy(objectStars);
                objectStars = null;
            }
        }
    }

    public void SpinCamera()
    {
        GetComponent<Animation>().Play("CameraEventDriftFail");
    }
}
