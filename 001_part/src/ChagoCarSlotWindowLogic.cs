/*
 * Shows three sprites for the selected car and its two neighbours. The starting index comes from
 * AppGlobal.self.myCarTempID, and each move is written back with SetSelectedMyCar. Index i always
 * picks the sprite "chago_car{i}". The side slots hide at the ends of the range 0 to maxcar - 1.
 */
using UnityEngine;

public class ChagoCarSlotWindowLogic : MonoBehaviour
{
	public GameObject slotLeft;
	public GameObject slotCenter;
	public GameObject slotRight;
	/// <summary>
	/// Index of the car in the centre slot, kept between 0 and AppGlobal.self.maxcar - 1 by the
	/// click guards.
	/// </summary>
	public int selectedIndex;

	void Start ()
	{
		selectedIndex = AppGlobal.self.myCarTempID;

		// For example, with index 2 the slots show chago_car1, chago_car2 and chago_car3. At index
		// 0 there is no car to the left, so that slot is hidden.
		if(selectedIndex > 0)
		{
			slotLeft.SetActive(true);
			slotLeft.GetComponent<UISprite>().spriteName = string.Format("chago_car{0}", selectedIndex - 1);
		}
		else
		{
			slotLeft.SetActive(false);
		}

		slotCenter.GetComponent<UISprite>().spriteName = string.Format("chago_car{0}", selectedIndex);

		// The right slot is shown only if a car exists at index + 1, which means index must be at
		// most maxcar - 2.
		if(selectedIndex < AppGlobal.self.maxcar - 1)
		{
			slotRight.SetActive(true);
			slotRight.GetComponent<UISprite>().spriteName = string.Format("chago_car{0}", selectedIndex + 1);
		}
		else
		{
			slotRight.SetActive(false);
		}
	}

	void Update ()
	{
	}

	public void OnClickLeft ()
	{
		if (selectedIndex == 0)
		{
			return;
		}

		selectedIndex --;
		AppGlobal.self.SetSelectedMyCar(selectedIndex);

		// The left slot was active before this click, because the old index was at least 1, so
		// only its sprite needs changing here.
		if(selectedIndex > 0)
		{
			slotLeft.GetComponent<UISprite>().spriteName = string.Format("chago_car{0}", selectedIndex - 1);
		}
		else
		{
			slotLeft.SetActive(false);
		}

		slotCenter.GetComponent<UISprite>().spriteName = string.Format("chago_car{0}", selectedIndex);

		if(selectedIndex < AppGlobal.self.maxcar )
		{
			slotRight.SetActive(true);
			slotRight.GetComponent<UISprite>().spriteName = string.Format("chago_car{0}", selectedIndex + 1);
		}
	}

	public void OnClickRight ()
	{
		if (selectedIndex >= AppGlobal.self.maxcar - 1)
		{
			return;
		}

		selectedIndex ++;
		AppGlobal.self.SetSelectedMyCar(selectedIndex);

		// The new index is at least 1, so the left slot is switched back on in case it was hidden
		// at index 0.
		if(selectedIndex > 0)
		{
			slotLeft.SetActive(true);
			slotLeft.GetComponent<UISprite>().spriteName = string.Format("chago_car{0}", selectedIndex - 1);
		}

		slotCenter.GetComponent<UISprite>().spriteName = string.Format("chago_car{0}", selectedIndex);

		if(selectedIndex < AppGlobal.self.maxcar - 1)
		{
			slotRight.GetComponent<UISprite>().spriteName = string.Format("chago_car{0}", selectedIndex + 1);
		}
		else
		{
			slotRight.SetActive(false);
		}
	}
}
