/*
 * Plays a configured sound through the shared sound logic. At start it plays background music when
 * flagged as BGM, or otherwise plays once if playOnAwake is set. On input it plays either on press
 * or on click, depending on playClick.
 */
using UnityEngine;

public class SoundPlayOneShot : MonoBehaviour {

    public string clipname;
    
    public int audioIndexForData = 0;
		public SoundLogic.AUDIOKIND audioKindForData;
		
    public bool isBGM = false;

    /// play the sound when the object starts.
    public bool playOnAwake = false;

    public bool playLoop = false;
    public bool playClick = false;

    private AudioSource audioSource;

    /// play sound at start.
    void Start ()
    {
        if (this.isBGM)
        {
            SoundLogic.self.PlayBGM((SoundLogic.AUDIOBGM)this.audioIndexForData);
        }
        else if (this.playOnAwake)
        {
            SoundLogic.self.Play(this.audioKindForData, this.audioIndexForData);
        }
    }

    /// play sound on press.
    void OnPress(bool pressed)
    {
        // Press and click are exclusive: without playClick, the sound plays as the press begins
        // rather than on release.
        if (pressed == true && this.playClick == false)
        {
            SoundLogic.self.Play(this.audioKindForData, this.audioIndexForData);
        }
    }

    /// play sound on click.
    void OnClick()
    {
        if (this.playClick)
        {
            SoundLogic.self.Play(this.audioKindForData, this.audioIndexForData);
        }
    }
}
