/*
 * Shows progress through the tracks of the current level on a slider. MoveSlider advances one
 * track, Pitin fills the slider, and Pitout resets it and moves to the next level.
 */
using UnityEngine;

public class MapWindowLogic : MonoBehaviour
{
    public static MapWindowLogic self;

    public UISlider slider;

    int trackIndex;
    int tracklevel;

    void Awake()
    {
        self = this;
    }

    public void Pitin()
    {
        slider.value = 1f;
    }
    public void Pitout()
    {
        trackIndex = 0;
        slider.value = 0f;

        // 총 레벨에서 한단계 넘어감, 이를 지원하기 위해서 RunTrackLogic.TrackCount의 마지막Index는 MAXLEVEL + 1으로 되어 있다.
        if (tracklevel < RunTrackLogic.self.TrackCountByLevel.Length - 1)
            tracklevel = tracklevel + 1;
    }
    public void MoveSlider()
    {
        ++trackIndex;
        // With 4 tracks at this level, the third call gives 3 / 4 = 0.75.
        slider.value = (float)trackIndex / (float)RunTrackLogic.self.TrackCountByLevel[tracklevel];
    }
}
