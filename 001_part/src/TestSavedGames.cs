/*
 * A test screen that exercises two cloud-save paths, the GoogleCloudManager state slots and the
 * GooglePlaySavedGamesManager snapshots, and prints each result into one label. Awake detaches
 * GoogleManager.self's handlers from exactly the events it then subscribes to, so results started
 * by these buttons reach this component instead. Each Btn method writes a status line and starts
 * one request, and the matching callback rebuilds sbBoard from scratch and, on a successful load,
 * hands the payload to OnParseData. Saving goes the other way: ConvertSaveDataToString builds a
 * fixed SaveData1, binary-serializes it and returns Base64 text. That text is stored as UTF-8
 * bytes in cloud state 0, or as the string payload of snapshot SLOT_0.
 */
using UnityEngine;
using System.IO;

using UnionAssets.FLE;
using System;
using System.Text;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

public class TestSavedGames : MonoBehaviour
{
	/// <summary>
	/// Output for every button and callback; callbacks replace its whole text with the contents of
	/// sbBoard.
	/// </summary>
	public UILabel labelBoard;

	/// <summary>
	/// Report buffer for the current callback; each callback assigns a fresh StringBuilder so no
	/// text from an earlier result carries over, and the print helpers append to whichever buffer
	/// is current.
	/// </summary>
	private System.Text.StringBuilder sbBoard;

	// Use this for initialization
	void Awake()
	{
		sbBoard = new StringBuilder();

        // GoogleManager's handlers are removed first; otherwise each cloud result would reach both
        // GoogleManager and this screen.
        GoogleCloudManager.instance.removeEventListener("all_states_loaded", GoogleManager.self.OnAllLoaded);
        GoogleCloudManager.instance.removeEventListener("state_loaded", GoogleManager.self.OnStateLoaded);
        GoogleCloudManager.instance.removeEventListener("state_resolved", GoogleManager.self.OnStateResolved);
        GoogleCloudManager.instance.removeEventListener("state_updated", GoogleManager.self.OnStateUpdated);
        GoogleCloudManager.instance.removeEventListener("state_conflict", GoogleManager.self.OnStateConflict);
        GoogleCloudManager.instance.removeEventListener("key_deleted", GoogleManager.self.OnStateDeleted);

        // These are C# events, so -= removes only a delegate with the same target and method, here
        // the handlers on GoogleManager.self.
        GooglePlaySavedGamesManager.ActionGameSaveLoaded -= GoogleManager.self.ActionGameSaveLoaded;
        GooglePlaySavedGamesManager.ActionGameSaveResult -= GoogleManager.self.ActionGameSaveResult;
        GooglePlaySavedGamesManager.ActionGameSaveRemoved -= GoogleManager.self.ActionGameSavedRemoved;
        GooglePlaySavedGamesManager.ActionConflict -= GoogleManager.self.ActionConflict;
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= GoogleManager.self.ActionAvailableGameSavesLoaded;

        // Route the six cloud state events to this component's handlers below.
        GoogleCloudManager.instance.addEventListener("all_states_loaded", OnAllLoaded);
        GoogleCloudManager.instance.addEventListener("state_loaded", OnStateLoaded);
        GoogleCloudManager.instance.addEventListener("state_resolved", OnStateResolved);
        GoogleCloudManager.instance.addEventListener("state_updated", OnStateUpdated);
        GoogleCloudManager.instance.addEventListener("state_conflict", OnStateConflict);
        GoogleCloudManager.instance.addEventListener("key_deleted", OnStateDeleted);

        // Route the five snapshot events to this component's handlers below.
        GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
        GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
        GooglePlaySavedGamesManager.ActionGameSaveRemoved += ActionGameSavedRemoved;
        GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
        GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
    }

    /// <summary>
    /// Requests all cloud states; the all_states_loaded handler, OnAllLoaded, parses only
    /// states[0].
    /// </summary>
    public void BtnLoadCloud()
    {
        labelBoard.text = "Load Cloud data";
        GoogleCloudManager.instance.loadAllStates();
    }

    /// <summary>
    /// Writes the test save into cloud state 0; OnAllLoaded reverses this by turning the bytes back
    /// into the Base64 text before parsing.
    /// </summary>
    public void BtnSaveCloud()
    {
        labelBoard.text = "Save Cloud data";

        // Base64 output is plain ASCII, so UTF-8 maps each character to exactly one byte.
        System.Text.UTF8Encoding encoding = new UTF8Encoding();
        byte[] newdata = encoding.GetBytes(ConvertSaveDataToString());

        GoogleCloudManager.instance.updateState(0, newdata);
    }

    /// <summary>
    /// Deletes cloud state 0; the key_deleted event is handled by OnStateDeleted.
    /// </summary>
    public void BtnDeleteCloud()
    {
        labelBoard.text = "Delete Cloud data";
		GoogleCloudManager.instance.deleteState(0);
    }

    /// <summary>
    /// SLOT_0 is the same name BtnSaveSG writes and BtnDeleteSG removes; the result comes through
    /// the ActionGameSaveLoaded event.
    /// </summary>
    public void BtnLoadSG()
    {
        labelBoard.text = "Load SavedGames data";

        GooglePlaySavedGamesManager.instance.LoadSpanshotByName("SLOT_0");
    }

    /// <summary>
    /// Lists metadata for all stored snapshots; ActionAvailableGameSavesLoaded prints each title
    /// and description.
    /// </summary>
    public void BtnAllLoadSG()
    {
        labelBoard.text = "All load SavedGames data";

        GooglePlaySavedGamesManager.instance.LoadAvailableSavedGames();
    }

    /// <summary>
    /// Saves the test data as snapshot SLOT_0 with a full-screen capture as its image, a
    /// timestamped description and a progress value of 0.
    /// </summary>
    public void BtnSaveSG()
    {
        labelBoard.text = "Save SavedGames data";

        // The capture matches the screen size, e.g. a 1920x1080 screen gives a 1920x1080 RGB24
        // texture without mipmaps.
        int maxWidth = Screen.width;
        int maxHeight = Screen.height;
        Texture2D screenshot = new Texture2D(maxWidth, maxHeight, TextureFormat.RGB24, false);
        // ReadPixels copies from the active render target into the texture, and Apply uploads
        // those pixels before the texture is handed on.
        screenshot.ReadPixels(new Rect(0, 0, maxWidth, maxHeight), 0, 0);
        screenshot.Apply();

        long progressValue = 0L;
        string fileName = "SLOT_0";
        // H gives a 24-hour clock without a leading zero, so nine in the morning appears as 9
        // rather than 09.
        string description = "Modified data at: " + System.DateTime.Now.ToString("MM/dd/yyyy H:mm:ss");
        string saveData = ConvertSaveDataToString();

        // Unlike the cloud path, the snapshot stores the Base64 string itself;
        // ActionGameSaveLoaded passes Snapshot.stringData straight to OnParseData.
        GooglePlaySavedGamesManager.instance.CreateNewSnapshot(fileName, description, screenshot, saveData, progressValue);

        // Texture2D objects hold native memory that garbage collection alone does not release, so
        // it is destroyed explicitly.
        Destroy(screenshot);
    }

    /// <summary>
    /// Removes snapshot SLOT_0; ActionGameSavedRemoved prints the reported id.
    /// </summary>
    public void BtnDeleteSG()
    {
        labelBoard.text = "Delete SavedGames data";

        GooglePlaySavedGamesManager.instance.DeleteSpanshotByName("SLOT_0");
    }

    /// <summary>
    /// Reports the load-all result and, when it succeeded and at least one state exists, parses
    /// states[0], the slot BtnSaveCloud writes.
    /// </summary>
    void OnAllLoaded(CEvent e)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call OnAllLoaded\r\n");
        sbBoard.Append("========================================================\r\n");
        // A null event leaves only the header plus a result-is-null line on the label.
        if (e == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        // The as cast yields null when data is not a GoogleCloudResult.
        GoogleCloudResult result = e.data as GoogleCloudResult;
        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));
        sbBoard.Append(string.Format("stateKey : {0}\r\n", result.stateKey));

        // Both conditions must hold, so OnParseData sees data only after a successful load with at
        // least one state present.
        if (GoogleCloudManager.instance.states.Count > 0 && result.isSuccess == true)
        {
            // Bytes back to the Base64 text that ConvertSaveDataToString produced.
            string strData = System.Text.Encoding.UTF8.GetString(GoogleCloudManager.instance.states[0]);
            OnParseData(strData);
        }

        labelBoard.text = sbBoard.ToString();
    }

    /// <summary>
    /// Handler for state_updated; it prints only the success flag and key and parses no data.
    /// </summary>
    void OnStateUpdated(CEvent e)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call OnStateUpdated\r\n");
        sbBoard.Append("========================================================\r\n");
        if (e == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        GoogleCloudResult result = e.data as GoogleCloudResult;
        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));
        sbBoard.Append(string.Format("stateKey : {0}\r\n", result.stateKey));

        labelBoard.text = sbBoard.ToString();
    }

    /// <summary>
    /// Handler for state_loaded; unlike OnAllLoaded it shows just the flag and key without parsing
    /// anything.
    /// </summary>
    void OnStateLoaded(CEvent e)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call OnStateLoaded\r\n");
        sbBoard.Append("========================================================\r\n");
        if (e == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        GoogleCloudResult result = e.data as GoogleCloudResult;
        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));
        sbBoard.Append(string.Format("stateKey : {0}\r\n", result.stateKey));

        labelBoard.text = sbBoard.ToString();
    }

    /// <summary>
    /// Handler for state_resolved, printing the flag and key in the same way as OnStateLoaded.
    /// </summary>
    void OnStateResolved(CEvent e)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call OnStateResolved\r\n");
        sbBoard.Append("========================================================\r\n");
        if (e == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        GoogleCloudResult result = e.data as GoogleCloudResult;
        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));
        sbBoard.Append(string.Format("stateKey : {0}\r\n", result.stateKey));

        labelBoard.text = sbBoard.ToString();
    }

    /// <summary>
    /// Prints the conflicting key, then resolves by passing back the stateData and resolvedVersion
    /// that arrived with the event, without comparing them to any local data.
    /// </summary>
    void OnStateConflict(CEvent e)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call OnStateConflict\r\n");
        sbBoard.Append("========================================================\r\n");

        // The null check here is on the cast result, which also covers a payload of another type.
        GoogleCloudResult result = e.data as GoogleCloudResult;
        if (result == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }
        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));
        sbBoard.Append(string.Format("stateKey : {0}\r\n", result.stateKey));
        labelBoard.text = sbBoard.ToString();

        // Reached only for a non-null result, after its flag and key are already on the label.
        GoogleCloudManager.instance.resolveState(result.stateKey, result.stateData, result.resolvedVersion);
    }

    /// <summary>
    /// Handler for key_deleted, printing the flag and key of the removed state.
    /// </summary>
    void OnStateDeleted(CEvent e)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call OnStateDeleted\r\n");
        sbBoard.Append("========================================================\r\n");
        if (e == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        GoogleCloudResult result = e.data as GoogleCloudResult;
        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));
        sbBoard.Append(string.Format("stateKey : {0}\r\n", result.stateKey));

        labelBoard.text = sbBoard.ToString();
    }

    /// <summary>
    /// When the listing succeeded, adds a separator, title and description for each entry in
    /// AvailableGameSaves; with no saves only the header and isSuccess line appear.
    /// </summary>
    void ActionAvailableGameSavesLoaded(GooglePlayResult result)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call ActionAvailableGameSavesLoaded\r\n");
        sbBoard.Append("========================================================\r\n");
        if (result == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));

        if (result.isSuccess == true)
        {
            // The listing is read from the manager's AvailableGameSaves, not from result.
            foreach (GP_SnapshotMeta meta in GooglePlaySavedGamesManager.instance.AvailableGameSaves)
            {
                sbBoard.Append("========================================================\r\n");
                sbBoard.Append(string.Format("Title : {0}\r\n", meta.Title));
                sbBoard.Append(string.Format("Description : {0}\r\n", meta.Description));
            }

            if (GooglePlaySavedGamesManager.instance.AvailableGameSaves.Count > 0)
            {
                GP_SnapshotMeta loadMeta = GooglePlaySavedGamesManager.instance.AvailableGameSaves[0];
            }
        }

        labelBoard.text = sbBoard.ToString();
    }

    /// <summary>
    /// Prints the loaded snapshot's title and payload length, then parses the payload when
    /// isSuccess is true.
    /// </summary>
    void ActionGameSaveLoaded(GP_SpanshotLoadResult result)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call ActionGameSaveLoaded\r\n");
        sbBoard.Append("========================================================\r\n");
        if (result == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));
        sbBoard.Append(string.Format("Title : {0}\r\n", result.Snapshot.meta.Title));
        // Only the length is shown; the text itself is Base64 and OnParseData decodes it.
        sbBoard.Append(string.Format("stringData : {0}\r\n", result.Snapshot.stringData.Length));

        if (result.isSuccess == true)
        {
            OnParseData(result.Snapshot.stringData);
        }

        labelBoard.text = sbBoard.ToString();
    }

    /// <summary>
    /// Same report as ActionGameSaveLoaded without the title line: payload length, then parsing on
    /// success.
    /// </summary>
    void ActionGameSaveResult(GP_SpanshotLoadResult result)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call ActionGameSaveResult\r\n");
        sbBoard.Append("========================================================\r\n");
        if (result == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));
        sbBoard.Append(string.Format("stringData : {0}\r\n", result.Snapshot.stringData.Length));
        
        if (result.isSuccess == true)
        {
            OnParseData(result.Snapshot.stringData);
        }

        labelBoard.text = sbBoard.ToString();
    }

    /// <summary>
    /// Prints the success flag and the SnapshotId reported for the removal.
    /// </summary>
    void ActionGameSavedRemoved(GP_DeleteSnapshotResult result)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call ActionGameSavedRemoved\r\n");
        sbBoard.Append("========================================================\r\n");
        if (result == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        sbBoard.Append(string.Format("isSuccess : {0}\r\n", result.isSuccess));
        sbBoard.Append(string.Format("SnapshotId : {0}\r\n", result.SnapshotId));

        labelBoard.text = sbBoard.ToString();
    }

    /// <summary>
    /// Resolves a snapshot conflict by keeping whichever side has the later LastModifiedTimestamp,
    /// and the local Snapshot on a tie because the comparison is strict. For example, local 1000
    /// against conflicting 2000 picks the conflicting snapshot.
    /// </summary>
    void ActionConflict(GP_SnapshotConflict result)
    {
        sbBoard = new StringBuilder();
        sbBoard.Append("Call ActionConflict\r\n");
        sbBoard.Append("========================================================\r\n");
        if (result == null)
        {
            sbBoard.Append(string.Format("result is null"));
            labelBoard.text = sbBoard.ToString();
            return;
        }

        // Both timestamps are printed so the label shows which two versions competed.
        sbBoard.Append(string.Format("ConflictingSnapshot : {0}\r\n", result.ConflictingSnapshot.meta.LastModifiedTimestamp));
        sbBoard.Append(string.Format("Snapshot : {0}\r\n", result.Snapshot.meta.LastModifiedTimestamp));

        GP_Snapshot ourSnap = result.Snapshot;          //represents data on this device
        GP_Snapshot conflictSnap = result.ConflictingSnapshot;  //is one of the conflicting snapshots

        // The label is set before Resolve, which runs last for every non-null result.
        labelBoard.text = sbBoard.ToString();

        //this will be our final snapshot, which we will want to save
        GP_Snapshot finalSnapshot =  ourSnap;

        //if our snapshot is older than the conflicting one, the conflicting one wins
        if (ourSnap.meta.LastModifiedTimestamp < conflictSnap.meta.LastModifiedTimestamp)
        {
            finalSnapshot = conflictSnap;
        }
        
        //Here we will solve the conflict by passing the final snapshot to Resolve() mathod.
        result.Resolve(finalSnapshot);
    }
    
    /// <summary>
    /// Decodes Base64 and deserializes the bytes, first as AppGlobal.SaveData1 and, if that attempt
    /// throws, again as AppGlobal.SaveData; either print helper appends to the current sbBoard.
    /// </summary>
    void OnParseData(string data)
    {
        BinaryFormatter formatter;
        MemoryStream memStream;

        formatter = new BinaryFormatter();
        // Base64 decoding sits outside the try, so a FormatException from malformed text
        // propagates to the caller.
        memStream = new MemoryStream(System.Convert.FromBase64String(data));
        try
        {
            // A payload of another type gives null here; PrintSaveData1 then throws inside the
            // try, so that case also falls through to the SaveData attempt, after one separator
            // has been appended.
            AppGlobal.SaveData1 saveData = formatter.Deserialize(memStream) as AppGlobal.SaveData1;
            PrintSaveData1(saveData);
        }
        catch (Exception)
        {
            // A fresh stream is needed because the first attempt has already moved the old
            // stream's position.
            memStream = new MemoryStream(System.Convert.FromBase64String(data));
            // This second attempt is not inside a try, so an exception here reaches the caller.
            AppGlobal.SaveData saveData = formatter.Deserialize(memStream) as AppGlobal.SaveData;
            PrintSaveData(saveData);
        }
    }

    /// <summary>
    /// Builds a fixed test SaveData1 (version field 1, 530 coins, best score 46402, car 0 marked
    /// purchased at level 1), serializes it with BinaryFormatter and returns the bytes as Base64.
    /// </summary>
    string ConvertSaveDataToString()
    {
        AppGlobal.SaveData1 newSave = new AppGlobal.SaveData1();

        newSave.v = 1;
        newSave.gem = 0;
        newSave.coin = 530;
        newSave.shield = 0;
        newSave.sbooster = 0;
        newSave.bestscore = 46402;
        newSave.coinMultifly = 1;
        newSave.boltGrade = 0;
        newSave.boosterGrade = 0;
        newSave.klaxonGrade = 0;
        newSave.attCount = 1;
        // The only value not fixed: the local time at the moment of saving.
        newSave.attendanceTime = System.DateTime.Now;
        newSave.missionNumber = 1;
        newSave.m0 = 0;
        newSave.m1 = 0;
        newSave.m2 = 0;
        newSave.m3 = 0;
        newSave.m4 = 0;
        newSave.m5 = 0;
        newSave.m6 = 0;
        newSave.m7 = 0;
        newSave.m8 = 0;
        newSave.m9 = 0;
        newSave.lastcar = 0;
        newSave.lastmodel = 0;

        // _car must already be an array with at least MAX_SAVECAR slots; every slot gets a new Car
        // before car 0 is filled in.
        for (int i = 0; i < AppGlobal.MAX_SAVECAR; ++i)
        {
            newSave._car[i] = new Car();
        }
        newSave._car[0].grade = 0;
        newSave._car[0].level = 1;
        newSave._car[0].xlevel = 1;
        newSave._car[0].exp = 0;
        newSave._car[0].expTotal = 0;
        newSave._car[0].purchased = 1;
        newSave._car[0].lvSpeed = 1;
        newSave._car[0].lvBattery = 1;
        newSave._car[0].lvTire = 1;
        newSave._car[0].lvMotor = 1;
        newSave._car[0].bestScore = 46402;

        BinaryFormatter formatter;
        MemoryStream memStream;

        formatter = new BinaryFormatter();
        memStream = new MemoryStream();
        formatter.Serialize(memStream, newSave);

        return System.Convert.ToBase64String(memStream.GetBuffer());
    }

    /// <summary>
    /// Appends the SaveData1 fields and, for each entry of _car, its grade, level and part levels;
    /// it never sets the label, so the calling callback's final labelBoard.text assignment shows
    /// the result. The separators carry no line break, so each runs into the following text.
    /// </summary>
    void PrintSaveData1(AppGlobal.SaveData1 saveData1)
    {
        sbBoard.Append("========================================================");

        sbBoard.Append(string.Format("_gem : {0}     _coin : {1}\r\n", saveData1.gem, saveData1.coin));
        sbBoard.Append(string.Format("_bestscore : {0}\r\n", saveData1.bestscore));
        sbBoard.Append(string.Format("_lastcar : {0}     _lastmodel : {1}\r\n", saveData1.lastcar, saveData1.lastmodel));
        sbBoard.Append(string.Format("_shield : {0}     _sbooster : {1}\r\n", saveData1.shield, saveData1.sbooster));
        sbBoard.Append(string.Format("coinMultifly : {0}     scoreMultifly : {1}\r\n", saveData1.coinMultifly, saveData1.scoreMultifly));
        sbBoard.Append(string.Format("boltGrade : {0}     boosterGrade : {1}     klaxonGrade : {2}\r\n", saveData1.boltGrade, saveData1.boosterGrade, saveData1.klaxonGrade));
        sbBoard.Append(string.Format("missionNumber : {0}\r\n", saveData1.missionNumber));

        for (int i = 0; i < saveData1._car.Length; ++i)
        {
            sbBoard.Append("========================================================");

            sbBoard.Append(string.Format("grade : {0}     level : {1}\r\n", saveData1._car[i].grade, saveData1._car[i].level));
            sbBoard.Append(string.Format("lvSpeed : {0}     lvBattery : {1}\r\n", saveData1._car[i].lvSpeed, saveData1._car[i].lvBattery));
            sbBoard.Append(string.Format("lvTire : {0}     lvMotor : {1}\r\n", saveData1._car[i].lvTire, saveData1._car[i].lvMotor));
        }
    }

    /// <summary>
    /// Same report for AppGlobal.SaveData, whose fields use underscore names and whose cars sit in
    /// _carInfo.
    /// </summary>
    void PrintSaveData(AppGlobal.SaveData saveData)
    {
        sbBoard.Append("========================================================");

        sbBoard.Append(string.Format("_gem : {0}     _coin : {1}\r\n", saveData._gem, saveData._coin));
        sbBoard.Append(string.Format("_bestscore : {0}\r\n", saveData._bestscore));
        sbBoard.Append(string.Format("_lastcar : {0}     _lastmodel : {1}\r\n", saveData._lastcar, saveData._lastmodel));
        sbBoard.Append(string.Format("_shield : {0}     _sbooster : {1}\r\n", saveData._shield, saveData._sbooster));
        sbBoard.Append(string.Format("coinMultifly : {0}     scoreMultifly : {1}\r\n", saveData.coinMultifly, saveData.scoreMultifly));
        sbBoard.Append(string.Format("boltGrade : {0}     boosterGrade : {1}     klaxonGrade : {2}\r\n", saveData.boltGrade, saveData.boosterGrade, saveData.klaxonGrade));
        sbBoard.Append(string.Format("missionNumber : {0}\r\n", saveData.missionNumber));

        for (int i = 0; i < saveData._carInfo.Length; ++i)
        {
            sbBoard.Append("==========================================================");

            sbBoard.Append(string.Format("grade : {0}     level : {1}\r\n", saveData._carInfo[i].grade, saveData._carInfo[i].level));
            sbBoard.Append(string.Format("lvSpeed : {0}     lvBattery : {1}\r\n", saveData._carInfo[i].lvSpeed, saveData._carInfo[i].lvBattery));
            sbBoard.Append(string.Format("lvTire : {0}     lvMotor : {1}\r\n", saveData._carInfo[i].lvTire, saveData._carInfo[i].lvMotor));
        }
    }

}
