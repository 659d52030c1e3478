/*
 * When enabled, builds the result scene. It loads both players' car models from resources, strips
 * their driving logic, seats them on the podium stands according to the outcome and hides the
 * listed objects. It then adds the battle coin reward and, after half a second, shows the result
 * window. The window reads and clears the reward totals, so the coin must be added before the
 * window is activated.
 */
using UnityEngine;
using System.Collections;

public class DalligoBattleResultCameraLogic : MonoBehaviour {

    public GameObject objectResultWindow;
    public GameObject[] objectHideList;
    public GameObject[] objectStands;
    
    void OnEnable ()
    {
        StartCoroutine("TaskResultCamera");
	}

    IEnumerator TaskResultCamera()
    {
        // Slot 0 is the local player and slot 1 the opponent. Index and grade form the resource
        // path, so index 3 with grade 2 gives car32.
        int my_carIndex = GoogleMultiManager.self.GetCarIndex(0);
        int friend_carIndex = GoogleMultiManager.self.GetCarIndex(1);
        int my_carGrade = GoogleMultiManager.self.GetCarGrade(0);
        int friend_carGrade = GoogleMultiManager.self.GetCarGrade(1);

        string myCarPath = "Dalligo/Car/car" + my_carIndex + my_carGrade;
        GameObject objectMyCar = (GameObject)Instantiate(Resources.Load(myCarPath), Vector3.zero, Quaternion.identity);
        string friendCarPath = "Dalligo/Car/car" + friend_carIndex + friend_carGrade;
        GameObject objectFriendCar = (GameObject)Instantiate(Resources.Load(friendCarPath), Vector3.zero, Quaternion.identity);

        Destroy(objectMyCar.GetComponent<CarLogic>());
        Destroy(objectFriendCar.GetComponent<CarLogic>());

        if (GoogleMultiManager.self.IsWin())
        {
            // The winner sits on stand 0 and the loser on stand 1.
            objectMyCar.transform.parent = objectStands[0].transform;
            objectFriendCar.transform.parent = objectStands[1].transform;
        }
        else
        {
            objectMyCar.transform.parent = objectStands[1].transform;
            objectFriendCar.transform.parent = objectStands[0].transform;
        }
        // Parenting keeps the world position, so each car is then set down on its stand.
        objectMyCar.transform.localPosition = Vector3.zero;
        objectFriendCar.transform.localPosition = Vector3.zero;

        for (int i = 0; i < objectHideList.Length; i++)
	    {
            objectHideList[i].SetActive(false);
		}

        
        if (GoogleMultiManager.self.IsWin())
        {
            AppGlobal.self.resultCoin += 100;
        }
        else
        {
            AppGlobal.self.resultCoin += 50;
        }
        AppGlobal.self.CalcDalligoResultBattle();
        yield return new WaitForSeconds(0.5f);

        objectResultWindow.SetActive(true);
    }
}
