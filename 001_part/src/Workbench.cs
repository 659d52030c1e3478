/*
 * The assembly scene's (scene_mandlgo) controller. It puts the car to be built on the bench (model;
 * when the scene sets none, the chosen car's prefab Dalligo/Car/car{id}{grade} gets a WorkbenchModel),
 * hands the player's taps (FingerGestures OnTap) to it, and counts assemIndex up once the model is
 * complete, which starts MandlgoResultPanelLogic's result. Escape closes the popup set last with
 * SetPopup, or else pauses the unfinished assembly with objectPause (the home button's alert).
 * FocusOut, called by AppGlobal with the game already frozen on losing focus, shows that alert too,
 * unless the assembly is done or the focus went to the Facebook login (fadeoutByfacebookLogin), when
 * time runs on.
 */
using UnityEngine;

public class Workbench : MonoBehaviour
{
	public static Workbench self;

	public WorkbenchModel model;
	public GameObject objectPause;

	[HideInInspector]
	public int assemIndex;
	[HideInInspector]
	public bool fadeoutByfacebookLogin;

	GameObject objectPopup;
	bool counted;

	void Awake()
	{
		self = this;
	}

	void OnDestroy()
	{
		if (self == this) self = null;
	}

	void Start()
	{
		if (model == null)
		{
			int id = AppGlobal.self.myCarID;
			GameObject car = Instantiate(Resources.Load("Dalligo/Car/car" + id + AppGlobal.self.myCar[id].grade), transform.position, Quaternion.identity) as GameObject;
			car.transform.parent = transform;
			model = car.AddComponent<WorkbenchModel>();
		}
	}

	void Update()
	{
		if (!counted && model.completedAssemble)
		{
			counted = true;
			assemIndex++;
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (objectPopup != null && objectPopup.activeSelf)
			{
				objectPopup.SetActive(false);
				Time.timeScale = 1.0f;
			}
			else if (!model.completedAssemble)
			{
				Time.timeScale = 0.0f;
				objectPause.SetActive(true);
				objectPopup = objectPause;
			}
		}
	}

	void OnTap(TapGesture gesture)
	{
		if (gesture.Selection == null) return;
		if (Time.timeScale == 0.0f) return;

		model.Assemble(gesture.Selection.transform);
	}

	public void SetPopup(GameObject objectPopup)
	{
		this.objectPopup = objectPopup;
	}

	public void FocusOut()
	{
		if (fadeoutByfacebookLogin)
		{
			fadeoutByfacebookLogin = false;
			Time.timeScale = 1.0f;
			return;
		}

		if (model.completedAssemble)
		{
			Time.timeScale = 1.0f;
			return;
		}

		objectPause.SetActive(true);
		objectPopup = objectPause;
	}
}
