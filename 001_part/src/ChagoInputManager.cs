/*
 * Handles the back key and single-touch drags through one static instance. Escape closes the popup
 * registered through SetPopup first, then the sub-popup. Only if neither is open does it show the
 * exit panel. Drags inside a screen region built for 720x1280 set the rotate value. Other scripts
 * read that value.
 */
using UnityEngine;

public class ChagoInputManager : MonoBehaviour
{
	public static ChagoInputManager self;
	public GameObject objectExitPanel;
	[HideInInspector] public GameObject objectPopup = null;
	[HideInInspector] public GameObject objectSubPopup = null;
	[HideInInspector] public float rotate;

	Vector2 inputPosition;
	bool mouseDrag = false;
	/// <summary>
	/// For example, at 1440x2560 both rates are 2, so the rotate region covers x from 160 to 720.
	/// </summary>
	float rateW, rateH; // 현재 해상도에 대한 배율

	void Awake()
	{
		self = this;
	}
	
	void Start ()
	{
		rateW = Screen.width / 720f;
		rateH = Screen.height / 1280f;
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (objectPopup != null && objectPopup.activeSelf == true)
			{
				objectPopup.SetActive(false);
			}
			else if (objectSubPopup != null && objectSubPopup.activeSelf == true)
			{
				objectSubPopup.SetActive(false);
			}
			else
			{
				objectExitPanel.SetActive(true);

				// The exit panel is registered as the popup, so the next Escape press closes it
				// again.
				objectPopup = objectExitPanel;
			}
		}
		else
		{
			// Touch is handled only on frames when Escape is not pressed.
			DeviceHandleProcess();
		}
	}
	
	void EditerHandleProcess()
	{
		if (Input.GetMouseButtonDown(0))
		{
			InputStart(Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			InputEnd();
		}
		
		InputUpdate(Input.mousePosition);
	}

	void InputStart(Vector2 position)
	{
		inputPosition = position;
		mouseDrag = true;
	}

	void InputUpdate(Vector2 position)
	{
		if (position.x > (80 * rateW) && position.x < (360 * rateW) && position.y > (600 * rateH) && position.y < (920 * rateH))
		{
			// The drag must move more than 3 pixels before rotate changes. The anchor x then moves
			// to the current point, so rotate holds the change since the last update rather than
			// since the drag began.
			if (mouseDrag == true && Vector2.Distance(position, inputPosition) > 3)
			{
				rotate = inputPosition.x - Input.mousePosition.x;
				inputPosition.x = position.x;
			}
		}
		else if (position.x > (100 * rateW) && position.x < (620 * rateW) && position.y > (360 * rateH) && position.y < (460 * rateH))
		{
			// In this second band, the anchor moves only after a jump of more than 70 pixels, and
			// rotate is not changed.
			if (mouseDrag == true && Vector2.Distance(position, inputPosition) > (70))
			{
				inputPosition.x = position.x;
			}
		}
	}

	void InputEnd()
	{
		mouseDrag = false;
	}
	
	void DeviceHandleProcess()
	{
		// Each branch requires exactly one touch, so touches with two or more fingers are ignored.
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			InputStart(Input.GetTouch(0).position);
		}
		else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			InputUpdate(Input.GetTouch(0).position);
		}
		else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			InputEnd();
		}
	}
	
	public void SetPopup(GameObject objectPopup)
	{
		this.objectPopup = objectPopup;
	}
	
	public void SetSubPopup(GameObject objectPopup)
	{
		this.objectSubPopup = objectPopup;
	}
}
