/*
 * Moves the camera's local position through timed coroutines. A booster move pulls the camera in
 * and then slowly returns it, a pit-in move goes to an overhead view aligned with the car's yaw,
 * and a pit-out move goes back. Start records the resting position that the booster and pit-out
 * moves return to, so it must run before either is used.
 */
using UnityEngine;
using System.Collections;

public class CameraPositionLogic : MonoBehaviour
{
    Vector3 originalPosition;
    Vector3 boosterPosition;
    Vector3 pitinPosition;

    bool useBooster;
    Quaternion car_rotation;

    /// <summary>
    /// Setting true restarts the booster move, first stopping one that is already running. The
    /// coroutine sets the field back to false when it finishes.
    /// </summary>
    public bool UseBooster
    {
        set
        {
            if(value)
            {
                if(useBooster)
                    StopCoroutine("TaskBoosterCameraStep");

                StartCoroutine("TaskBoosterCameraStep");
            }
            useBooster = value;
        }
    }

	void Start ()
    {
        useBooster = false;

        originalPosition = this.transform.localPosition;
        boosterPosition = new Vector3(0, 1.4f, -4.5f);

        pitinPosition = new Vector3(0, 1.95f, 0);
    }
	
	void Update ()
    {

    }

    IEnumerator TaskBoosterCameraStep()
    {
        float startTime = Time.time;

        // Lerping by a frame-scaled factor eases exponentially. At 60 fps, each frame covers about
        // 8% of the remaining distance toward the booster view for 2 seconds. After that it covers
        // about 0.8% per frame back toward rest until 5 seconds.
        while(Time.time - startTime < 2.0f)
        {            
            transform.localPosition = Vector3.Lerp(transform.localPosition, boosterPosition, Time.deltaTime * 5.0f);
            yield return 0;
        }
        while (Time.time - startTime < 5.0f)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, originalPosition, Time.deltaTime * 0.5f);
            yield return 0;
        }
        transform.localPosition = Vector3.Lerp(transform.localPosition, originalPosition, Time.deltaTime * 2.0f);

        useBooster = false;
    }

    public void Pitin(Quaternion rotation)
    {
        car_rotation = rotation;
        StartCoroutine("TaskPitinCameraPosition");
    }

    IEnumerator TaskPitinCameraPosition()
    {
        float startTime = Time.time;

        while(Time.time - startTime < 1.0f)
        {            
            transform.localPosition = Vector3.Lerp(transform.localPosition, pitinPosition, Time.deltaTime * 2.0f);            
            // Pitches the camera to look straight down (90 degrees) while keeping the car's
            // heading.
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(90, car_rotation.eulerAngles.y, 0), Time.deltaTime * 2.0f);
            yield return 0;
        }
    }

    public void Pitout()
    {
        StartCoroutine("TaskPitoutCameraPosition");
    }

    IEnumerator TaskPitoutCameraPosition()
    {
        float startTime = Time.time;

        while (Time.time - startTime < 1.0f)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, originalPosition, Time.deltaTime * 2.0f); 
            transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler(0, car_rotation.eulerAngles.y, 0), Time.deltaTime * 2.0f);
            yield return 0;
        }
    }
}
