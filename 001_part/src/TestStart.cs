/*
 * On click, starts the stopwatch if an object named StopWatch exists, then starts the multiplayer
 * test.
 */
using UnityEngine;

public class TestStart : MonoBehaviour {

    void OnClick()
    {
        GameObject stopWatch = GameObject.Find("StopWatch");
        
        if(stopWatch)
            stopWatch.GetComponent<DalligoBattleStopWatchLogic>().SetStart();

        GoogleMultiManager.self.StartTest();
        
    }
}
