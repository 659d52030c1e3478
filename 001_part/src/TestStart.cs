using UnityEngine;

public class TestStart : MonoBehaviour {

    void OnClick()
    {
        GameObject stop = GameObject.Find("StopWatch");
        
        if(stop)
            stop.GetComponent<DalligoBattleStopWatchLogic>().SetStart();

        // Starts the stopwatch if a "StopWatch" object exists, then starts the test match.
        GoogleMultiManager.self.StartTest();
        
    }
}
