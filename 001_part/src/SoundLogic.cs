/*
 * Keeps one persistent sound manager that owns a separate AudioSource for each sound category and
 * plays clips chosen by enum indexes. Awake makes the first instance the shared static self and
 * destroys any later copies. Start then creates twelve 2D AudioSources, sizes the clip arrays from
 * the enums' MAX members, reads the starting language, and fills the arrays from Resources.
 * Callers use Play with a kind and an index, PlayBGM for music, and the Stop, IsPlay, volume and
 * reset methods, all of which assume Start has already run. Two coroutines load the same clip
 * sets, or a music track, from files under the documents path instead of from Resources.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Each category has its own AudioSource, so sounds in different categories can overlap, while a
/// new sound in the same category restarts that source and cuts off what it was playing.
/// </summary>
public class SoundLogic : MonoBehaviour {

	/// <summary>
	/// Selects which AudioSource and clip array Play uses. Play has no case for AUDIOBGM or MAX, so
	/// passing them does nothing; music is started through PlayBGM instead.
	/// </summary>
	public enum AUDIOKIND {	AUDIOFX = 0,
							AUDIORUN, 
							AUDIOCARFX, 
							AUDIOCOIN, 
							AUDIOBOLT, 
							AUDIOITEM,
							AUDIOPITIN,
							AUDIOVOICE,
							AUDIOMANDLGO,
							AUDIOMANDLGOATTACH,
							AUDIOTITLE,
							AUDIOBGM,
							MAX };

    /// <summary>
    /// Picks the music track in PlayBGM and PlayBGMForData. CHAGO and MANDLGO each map to one file,
    /// while DALLIGO, and any other value, falls through to a random choice between two files.
    /// </summary>
    public enum AUDIOBGM
    {
        CHAGO = 0,
        MANDLGO,
        DALLIGO,
        MAX
    };

    /// <summary>
    /// Indexes audioClipRun, the looping drive sounds. MAX sizes that array, so a new entry must go
    /// before MAX and needs its own load line, or its slot stays null.
    /// </summary>
    public enum AUDIOCAR
    {
        RUN = 0,
        BOOST,
        IDLE,
        MAX
    };

    /// <summary>
    /// Indexes audioClipCarFX. The declared order differs from the load order in
    /// LoadClipsFromResources, but every slot is filled by its enum name rather than by position,
    /// so lookups still match.
    /// </summary>
    public enum AUDIOCARFX
    {
        START = 0,
        DRIFT,
        LINEMOVE,
        STOP,
        BOOST,
        ACCEL,
        BREAK,
        KLAXON,
        MAX
    };

    /// <summary>
    /// Indexes audioClipFX, which all play on the shared FX source. ELECTRIC is the only entry Play
    /// sets to loop, so it keeps sounding until Stop, StopByClip or ResetAll halts the FX source,
    /// or until another FX sound replaces it.
    /// </summary>
    public enum AUDIOFX {	TAP = 0,
							COUNT,
							CARSELECT, 
							COIN,
							SHOP_COIN,
							SHOP_BUY,
							BTN,
							LEVELUP,
							PITMACHINE_IN,
							PITMACHINE_OUT,
                            PITMACHINE_BTN,
                            PITMACHINE_SELECT,
                            ELECTRIC,
                            FANFARE,
							MAX };
    /// <summary>
    /// Indexes audioClipItem. ITEM_COIN and ITEM_BOLT load the same assets as the coin and bolt
    /// arrays, but they play once on the item source, without the rapid-pickup sequence.
    /// </summary>
    public enum AUDIOITEM { ITEM = 0,
                            ITEM_TRAP,
							ITEM_BOMB,
							ITEM_BOOSTER,
							ITEM_CLOUD,
							ITEM_COIN,
							ITEM_BOLT,
							ITEM_EVENTDOOR,
							ITEM_EVENTTILE,
                            ITEM_EVENTTILE_FAIL,
							MAX };

    /// <summary>
    /// Indexes audioClipVoice. When the language is not Korean, Play lets only MANDLGO and DALLIGO
    /// be heard, and those two slots also load different files depending on the language.
    /// </summary>
    public enum AUDIOVOICE { FEVER = 0,
							HIGHSCORE, 
							SOCLOSE, 
							NICE, 
							PITIN,
							MANDLGO,
							DALLIGO,
                            BOOSTER,
							MAX };

    /// <summary>
    /// Indexes audioClipMandlgo. SPARK and PITMACHINE_SLOT loop when played, and VOICE_SUCCESS is
    /// skipped unless the language is Korean.
    /// </summary>
    public enum AUDIOMANDLGO { DETACH = 0,
                               DROP,
                               SELECT,
                               SPARK,
                               FINALASSEM,
                               RUNNERMOVE,
							   AUTOMAKE,
							   MANUAL,
							   CARREADY,
                               VOICE_SUCCESS,
                               PITMACHINE_SLOT,
                               MAX };

    /// <summary>
    /// Indexes audioClipTitle. Play skips VOICE unless the language is Korean.
    /// </summary>
    public enum AUDIOTITLE { TAP = 0,
                             CAR,
                             VOICE,
                             MAX };
    
    /// <summary>
    /// Shared instance set by the first Awake. Other scripts reach the sound manager through it,
    /// and it stays null until some SoundLogic has woken.
    /// </summary>
    public static SoundLogic self;

    /// <summary>
    /// Number of slots in the coin clip array, and so the longest run of distinct slots in a
    /// rapid-pickup sequence. The bolt count below plays the same role for bolts.
    /// </summary>
    private readonly int AUDIOCOINMAX = 7;
    private readonly int AUDIOBOLTMAX = 7;
    /// <summary>
    /// Size of audioClipPitin, which holds exactly two clips, so Play accepts only indexes 0 and 1
    /// for AUDIOPITIN.
    /// </summary>
    private readonly int AUDIOPITINMAX = 2;

    /// <summary>
    /// One AudioSource per category, all created in Start. Each clip array is indexed by the
    /// matching enum, while the attach source keeps a single clip assigned at load time.
    /// </summary>
    private AudioSource audioSourceBGM;
    private AudioSource audioSourceRun;
    private AudioClip[] audioClipRun;
    private AudioSource audioSourceCarFX;
    private AudioClip[] audioClipCarFX;
    private AudioSource audioSourceCoin;
    private AudioClip[] audioClipCoin;
    private AudioSource audioSourceBolt;
    private AudioClip[] audioClipBolt;
    private AudioSource audioSourceItem;
    private AudioClip[] audioClipItem;
    private AudioSource audioSourcePitin;
    private AudioClip[] audioClipPitin;
    private AudioSource audioSourceVoice;
    private AudioClip[] audioClipVoice;
    private AudioSource audioSourceFX;
    private AudioClip[] audioClipFX;
    private AudioSource audioSourceMandlgo;
    private AudioClip[] audioClipMandlgo;
    private AudioSource audioSourceMandlgoAttach;
    private AudioClip audioClipMandlgoAttach;
    private AudioSource audioSourceTitle;
    private AudioClip[] audioClipTitle;

    /// <summary>
    /// Time of the last coin or bolt sound, and the next slot to use. Coin and bolt share both
    /// fields, so a bolt heard within 0.2 seconds of a coin continues the coin's position in the
    /// sequence.
    /// </summary>
    private float coinSoundTime = 0.0f;
    private int coinSoundIndex = 0;

    /// <summary>
    /// Set once in Start from the starting language and read by both loaders and by Play. Changing
    /// the language later neither reloads clips nor changes which voice lines play.
    /// </summary>
    private bool isKorean = false;

    /// <summary>
    /// Keeps only the first SoundLogic: it becomes self and survives scene loads. Any later copy
    /// destroys its whole GameObject, including other components on it, and returns.
    /// </summary>
    void Awake()
    {
        if (self == null)
        {
            self = this;
            // DontDestroyOnLoad keeps this object, its AudioSources and any sound they are playing
            // alive across scene loads.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

    }

    /// <summary>
    /// Order matters here. The language flag must be read before LoadClipsFromResources picks the
    /// language-dependent voice files, and the sources and arrays must exist before any clip is
    /// loaded into them or assigned to the attach source.
    /// </summary>
    void Start()
    {
        // The comparison is exact and case-sensitive against the string Korean; any other starting
        // language leaves the flag false.
        if(Localization.instance.startingLanguage.Equals("Korean"))
            isKorean = true;

        coinSoundIndex = 0;

        // All twelve sources go on this persistent GameObject, so they survive scene changes with
        // it. Until this runs, every source field is null, and most public methods would throw.
        audioSourceBGM = transform.gameObject.AddComponent<AudioSource>();
        audioSourceFX = transform.gameObject.AddComponent<AudioSource>();
        audioSourceRun = transform.gameObject.AddComponent<AudioSource>();
        audioSourceCarFX = transform.gameObject.AddComponent<AudioSource>();
        audioSourceCoin = transform.gameObject.AddComponent<AudioSource>();
        audioSourceBolt = transform.gameObject.AddComponent<AudioSource>();
        audioSourceItem = transform.gameObject.AddComponent<AudioSource>();
        audioSourcePitin = transform.gameObject.AddComponent<AudioSource>();
        audioSourceVoice = transform.gameObject.AddComponent<AudioSource>();
        audioSourceMandlgo = transform.gameObject.AddComponent<AudioSource>();
        audioSourceMandlgoAttach = transform.gameObject.AddComponent<AudioSource>();
        audioSourceTitle = transform.gameObject.AddComponent<AudioSource>();

        // A spatial blend of zero makes each source fully 2D, so its volume does not depend on
        // where the listener or this object is.
        audioSourceBGM.spatialBlend = 0.0f;
        audioSourceFX.spatialBlend = 0.0f;
        audioSourceRun.spatialBlend = 0.0f;
        audioSourceCarFX.spatialBlend = 0.0f;
        audioSourceCoin.spatialBlend = 0.0f;
        audioSourceBolt.spatialBlend = 0.0f;
        audioSourceItem.spatialBlend = 0.0f;
        audioSourcePitin.spatialBlend = 0.0f;
        audioSourceVoice.spatialBlend = 0.0f;
        audioSourceMandlgo.spatialBlend = 0.0f;
        audioSourceMandlgoAttach.spatialBlend = 0.0f;
        audioSourceTitle.spatialBlend = 0.0f;

        // Keeps the new sources from starting on their own; they sound only when a method calls
        // Play on them.
        audioSourceBGM.playOnAwake = false;
        audioSourceFX.playOnAwake = false;
        audioSourceRun.playOnAwake = false;
        audioSourceCarFX.playOnAwake = false;
        audioSourceCoin.playOnAwake = false;
        audioSourceCoin.playOnAwake = false;
        audioSourceItem.playOnAwake = false;
        audioSourceVoice.playOnAwake = false;
        audioSourceMandlgo.playOnAwake = false;
        audioSourceMandlgoAttach.playOnAwake = false;
        audioSourceTitle.playOnAwake = false;

        // Only music and the drive sound loop by default. Play sets the loop flag per clip for the
        // FX and Mandlgo sources, and every other source plays once.
        audioSourceBGM.loop = true;
        audioSourceRun.loop = true;

        // Each array's length comes from its enum's MAX, or from the fixed counts for coin, bolt
        // and pit-in, so every valid enum value has a slot.
        audioClipFX = new AudioClip[(int)AUDIOFX.MAX];
        audioClipRun = new AudioClip[(int)AUDIOCAR.MAX];
        audioClipCarFX = new AudioClip[(int)AUDIOCARFX.MAX];
        audioClipCoin = new AudioClip[AUDIOCOINMAX];
        audioClipBolt = new AudioClip[AUDIOBOLTMAX];
        audioClipItem = new AudioClip[(int)AUDIOITEM.MAX];
        audioClipVoice = new AudioClip[(int)AUDIOVOICE.MAX];
        audioClipPitin = new AudioClip[AUDIOPITINMAX];
        audioClipMandlgo = new AudioClip[(int)AUDIOMANDLGO.MAX];
        audioClipTitle = new AudioClip[(int)AUDIOTITLE.MAX];

        LoadClipsFromResources();
    }

    /// <summary>
    /// Routes a request to its category's source: it picks the clip by index, sets looping where
    /// the category needs it, and restarts that source, cutting off whatever it was playing.
    /// Indexes at or past the category's size are ignored, but only the upper bound is checked, so
    /// callers must pass a non-negative index. The index argument is ignored for coin, bolt and
    /// attach sounds.
    /// </summary>
    public void Play(AUDIOKIND kind, int index = 0)
    {
        switch (kind)
        {
            case AUDIOKIND.AUDIOCOIN:
                // Coins picked up within 0.2 seconds of the previous coin or bolt step through
                // successive slots. For example, after a long pause, pickups at 1.00, 1.10 and
                // 1.25 seconds play slots 0, 1 and 2, and the index then rests at 3. The index
                // stops climbing at 6, so longer runs keep replaying the last slot.
                if(Time.time-coinSoundTime < 0.2f)
                {
                    coinSoundTime = Time.time;
                    audioSourceCoin.clip = audioClipCoin[coinSoundIndex];
                    if (coinSoundIndex < AUDIOCOINMAX-1)
                        coinSoundIndex++;
                }
                else
                {
                    // After a gap of 0.2 seconds or more the sequence restarts: slot 0 plays now,
                    // and slot 1 is queued for the next quick pickup.
                    coinSoundTime = Time.time;
                    coinSoundIndex = 0;
                    audioSourceCoin.clip = audioClipCoin[coinSoundIndex];
                    coinSoundIndex = 1;
                }
                // Play restarts the coin source each time, so a quick second coin cuts off the
                // first instead of layering over it.
                audioSourceCoin.Play();

                break;
            case AUDIOKIND.AUDIOBOLT:
                // Uses the same timing and sequence as the coin case and shares its timestamp and
                // index, but draws from the bolt clips and the bolt source.
                if (Time.time - coinSoundTime < 0.2f)
                {
                    coinSoundTime = Time.time;
                    audioSourceBolt.clip = audioClipBolt[coinSoundIndex];
                    if (coinSoundIndex < AUDIOBOLTMAX - 1)
                        coinSoundIndex++;
                }
                else
                {
                    coinSoundTime = Time.time;
                    coinSoundIndex = 0;
                    audioSourceBolt.clip = audioClipBolt[coinSoundIndex];
                    coinSoundIndex = 1;
                }

                audioSourceBolt.Play();
                break;
            case AUDIOKIND.AUDIOITEM:
                // Item sounds never loop, because the item source keeps its default loop setting.
                if (index < (int)AUDIOITEM.MAX)
                {
                    audioSourceItem.clip = audioClipItem[index];
                    audioSourceItem.Play();
                }
                break;
            case AUDIOKIND.AUDIOFX:
                if (index < (int)AUDIOFX.MAX)
                {
                    // The loop flag is reset on every FX call, so any non-ELECTRIC sound on this
                    // source turns looping off again and replaces the electric loop.
                    if (index == (int)AUDIOFX.ELECTRIC)
                        audioSourceFX.loop = true;
                    else
                        audioSourceFX.loop = false;
                    audioSourceFX.clip = audioClipFX[index];
                    audioSourceFX.Play();
                }
                break;
            case AUDIOKIND.AUDIORUN:
                // The run source loops whatever clip it holds, so switching between RUN, BOOST and
                // IDLE swaps the looping sound until Stop or ResetAll halts it.
                if (index < (int)AUDIOCAR.MAX)
                {
                    audioSourceRun.clip = audioClipRun[index];
                    audioSourceRun.Play();
                }
                break;
            case AUDIOKIND.AUDIOCARFX:
                // Car effects play once on their own source, so they overlap the looping drive
                // sound instead of interrupting it.
                if (index < (int)AUDIOCARFX.MAX)
                {
                    audioSourceCarFX.clip = audioClipCarFX[index];
                    audioSourceCarFX.Play();
                }
                break;
            case AUDIOKIND.AUDIOPITIN:
                if (index < AUDIOPITINMAX)
                {
                    audioSourcePitin.clip = audioClipPitin[index];
                    audioSourcePitin.Play();
                }
                break;
            case AUDIOKIND.AUDIOVOICE:
                if(index < (int)AUDIOVOICE.MAX)
                {
					// In Korean every voice slot plays. Otherwise only MANDLGO and DALLIGO play,
					// since those slots hold files loaded for other languages, and every other
					// index is dropped silently.
					if(isKorean)
					{
						audioSourceVoice.clip = audioClipVoice[index];
						audioSourceVoice.Play();
					}
					else
					{
						if(index == (int)AUDIOVOICE.MANDLGO || index == (int)AUDIOVOICE.DALLIGO)
						{
							audioSourceVoice.clip = audioClipVoice[index];
							audioSourceVoice.Play();
						}
					}
                }
                break;
            case AUDIOKIND.AUDIOMANDLGO:
                if (index < (int)AUDIOMANDLGO.MAX)
                {
                    // This break leaves the switch, so the non-Korean success voice is skipped
                    // without touching the current Mandlgo sound.
                    if (!isKorean && index == (int)AUDIOMANDLGO.VOICE_SUCCESS)
                        break;
                    
                    // SPARK and PITMACHINE_SLOT keep looping until Stop(AUDIOMANDLGO), ResetAll or
                    // another Mandlgo sound replaces them; any other index clears the flag.
                    if (index == (int)AUDIOMANDLGO.SPARK || index == (int)AUDIOMANDLGO.PITMACHINE_SLOT)
                        audioSourceMandlgo.loop = true;
                    else
                        audioSourceMandlgo.loop = false;
                    audioSourceMandlgo.clip = audioClipMandlgo[index];
                    audioSourceMandlgo.Play();
                }
                break;
            case AUDIOKIND.AUDIOMANDLGOATTACH:
                // Uses the single clip assigned to this source during loading, so it needs no
                // index and replays that clip from the start each time.
                audioSourceMandlgoAttach.Play();
                break;
            case AUDIOKIND.AUDIOTITLE:
                if(index < (int)AUDIOTITLE.MAX)
                {
                    // As with the success voice, the title voice is skipped outright for
                    // non-Korean players.
                    if (!isKorean && index == (int)AUDIOTITLE.VOICE)
                        break;

                    audioSourceTitle.clip = audioClipTitle[index];
                    audioSourceTitle.Play();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Stops any current track, loads the chosen clip from Resources on every call rather than
    /// keeping it, renames it, and starts it looping on the music source. It returns without doing
    /// anything if Start has not yet created the source.
    /// </summary>
    public void PlayBGM(AUDIOBGM index)
    {
        if (audioSourceBGM == null)
            return;

        if (audioSourceBGM.isPlaying)
            audioSourceBGM.Stop();

        AudioClip clip;
        if (index == AUDIOBGM.CHAGO)
        {
            // Each call loads through Resources again, and the name is set explicitly so anything
            // reading the clip name sees a fixed string for this track.
            clip = Resources.Load("Sound/chago_bgm") as AudioClip;
            clip.name = "chago_bgm";
        }
        else if (index == AUDIOBGM.MANDLGO)
        {
            clip = Resources.Load("Sound/mandlgo_bgm") as AudioClip;
            clip.name = "mandlgo_bgm";
        }
        else
        {
            // Random.Range with integer bounds excludes the upper bound, so rand is 0 or 1 and the
            // path becomes dalligo_bgm0 or dalligo_bgm1. Either way the clip is named dalligo_bgm,
            // so the name does not tell the two apart.
            int rand = Random.Range(0, 2);
            clip = Resources.Load("Sound/dalligo_bgm" + rand) as AudioClip;
            clip.name = "dalligo_bgm";
        }

        audioSourceBGM.clip = clip;
        audioSourceBGM.Play();
    }

    /// <summary>
    /// Coroutine variant that reads the track from an mp3 file under the documents path through a
    /// file URL, waits for the read to finish, then plays it on the music source. It must be
    /// started with StartCoroutine. Unlike PlayBGM, it does not stop the current track first; the
    /// old track is replaced only when Play runs on the new clip after loading completes.
    /// </summary>
    IEnumerator PlayBGMForData(AUDIOBGM index)
    {
        string clipname = string.Empty;
        if (index == AUDIOBGM.CHAGO)
        {
            clipname = "chago_bgm.mp3";
        }
        else if (index == AUDIOBGM.MANDLGO)
        {
            clipname = "mandlgo_bgm.mp3";
        }
        else
        {
            // Makes the same random pick as PlayBGM, giving dalligo_bgm0.mp3 or dalligo_bgm1.mp3.
            // Here the clip name keeps the full file name, including the extension.
            int rand = Random.Range(0, 2);
            clipname = "dalligo_bgm" + rand + ".mp3";
        }
        
        string soundpath = AppGlobal.self.pathForDocumentsFile("Sound/" + clipname);
        // The yield suspends the coroutine until WWW has finished reading the file.
        WWW www = new WWW("file://" + soundpath);
        yield return www;

        audioSourceBGM.clip = www.audioClip;
        audioSourceBGM.clip.name = clipname;
        audioSourceBGM.Play();
    }

    /// <summary>
    /// Affects only the music source; every other source is set by SetVolumeFX. Both methods need
    /// Start to have run.
    /// </summary>
    public void SetVolumeBGM(float volume)
    {
        audioSourceBGM.volume = volume;
    }
    /// <summary>
    /// Applies one volume to all eleven non-music sources, so effects, voices and title sounds
    /// cannot be balanced separately through this method.
    /// </summary>
    public void SetVolumeFX(float volume)
    {
        audioSourceFX.volume = volume;
        audioSourceRun.volume = volume;
        audioSourceCarFX.volume = volume;
        audioSourceCoin.volume = volume;
        audioSourceBolt.volume = volume;
        audioSourceItem.volume = volume;
        audioSourcePitin.volume = volume;
        audioSourceVoice.volume = volume;
        audioSourceMandlgo.volume = volume;
        audioSourceMandlgoAttach.volume = volume;
        audioSourceTitle.volume = volume;
    }

    /// <summary>
    /// Can stop only the FX, run and Mandlgo sources, which are the ones besides music that may
    /// loop; any other kind is ignored.
    /// </summary>
    public void Stop(AUDIOKIND kind)
    {
        if (kind == AUDIOKIND.AUDIOFX)
        {
            if (audioSourceFX.isPlaying)
                audioSourceFX.Stop();
        }
        else if (kind == AUDIOKIND.AUDIORUN)
        {
            if (audioSourceRun.isPlaying)
                audioSourceRun.Stop();
        }
        else if (kind == AUDIOKIND.AUDIOMANDLGO)
        {
            if (audioSourceMandlgo.isPlaying)
                audioSourceMandlgo.Stop();
        }
    }

    /// <summary>
    /// Stops the FX source only when its current clip's name equals clipname, so a caller can end a
    /// specific sound, such as the looping electric effect, without cutting off a different FX
    /// sound that has replaced it. Any kind other than AUDIOFX is ignored.
    /// </summary>
    public void StopByClip(AUDIOKIND kind, string clipname)
    {
        if (kind == AUDIOKIND.AUDIOFX)
        {
            if (audioSourceFX.isPlaying)
            {
                // string.Equals is ordinal and case-sensitive, so clipname must match exactly, for
                // example one of the names assigned in LoadClipsFromData.
                if (audioSourceFX.clip.name.Equals(clipname))
                {
                    audioSourceFX.Stop();
                }
            }
        }
    }

	/// <summary>
	/// Reports playback only for the FX and Mandlgo sources; every other kind returns false, even
	/// while its source is playing.
	/// </summary>
	public bool IsPlay(AUDIOKIND kind)
	{
		if(kind == AUDIOKIND.AUDIOFX)
		{
			return audioSourceFX.isPlaying;
		}
		else if (kind == AUDIOKIND.AUDIOMANDLGO)
        {
            return audioSourceMandlgo.isPlaying;
        }
		
		return false;
	}
	
    /// <summary>
    /// Halts the drive loop and the Mandlgo, FX and car-effect sources together. Music, voices,
    /// items, coins, bolts, pit-in, attach and title sounds are left to finish.
    /// </summary>
    public void ResetAll()
    {
        audioSourceRun.Stop();
        audioSourceMandlgo.Stop();
        audioSourceFX.Stop();
        audioSourceCarFX.Stop();
    }

    /// <summary>
    /// Fills every clip array, slot by enum slot, from assets in a Sound folder under Resources. It
    /// must run after Start has allocated the arrays and created the attach source. A path with no
    /// matching AudioClip leaves its slot null.
    /// </summary>
    void LoadClipsFromResources()
    {
        audioClipFX[(int)AUDIOFX.TAP] = Resources.Load("Sound/common_tap") as AudioClip;
        audioClipFX[(int)AUDIOFX.COUNT] = Resources.Load("Sound/dalligo_count") as AudioClip;
        audioClipFX[(int)AUDIOFX.CARSELECT] = Resources.Load("Sound/chago_car_select") as AudioClip;
        audioClipFX[(int)AUDIOFX.COIN] = Resources.Load("Sound/common_coin") as AudioClip;
        audioClipFX[(int)AUDIOFX.SHOP_COIN] = Resources.Load("Sound/chago_shop_switch_coingem") as AudioClip;
        audioClipFX[(int)AUDIOFX.SHOP_BUY] = Resources.Load("Sound/chago_shop_buy") as AudioClip;
        audioClipFX[(int)AUDIOFX.BTN] = Resources.Load("Sound/common_btn") as AudioClip;
        audioClipFX[(int)AUDIOFX.LEVELUP] = Resources.Load("Sound/common_levelup") as AudioClip;
        audioClipFX[(int)AUDIOFX.PITMACHINE_IN] = Resources.Load("Sound/dalligo_pitmachine_in") as AudioClip;
        audioClipFX[(int)AUDIOFX.PITMACHINE_OUT] = Resources.Load("Sound/dalligo_pitmachine_out") as AudioClip;
        audioClipFX[(int)AUDIOFX.PITMACHINE_BTN] = Resources.Load("Sound/dalligo_pitmachine_btn") as AudioClip;
        audioClipFX[(int)AUDIOFX.PITMACHINE_SELECT] = Resources.Load("Sound/dalligo_pitmachine_select") as AudioClip;
        // ELECTRIC reuses the spark asset also loaded for AUDIOMANDLGO.SPARK, so the same sound
        // can loop on either the FX source or the Mandlgo source.
        audioClipFX[(int)AUDIOFX.ELECTRIC] = Resources.Load("Sound/mandlgo_spark_object") as AudioClip;
        audioClipFX[(int)AUDIOFX.FANFARE] = Resources.Load("Sound/common_fanfare") as AudioClip;

        audioClipRun[(int)AUDIOCAR.RUN] = Resources.Load("Sound/dalligo_car_run_loop") as AudioClip;
        audioClipRun[(int)AUDIOCAR.BOOST] = Resources.Load("Sound/dalligo_car_run_booster") as AudioClip;
        audioClipRun[(int)AUDIOCAR.IDLE] = Resources.Load("Sound/dalligo_car_run_idle") as AudioClip;

        audioClipCarFX[(int)AUDIOCARFX.START] = Resources.Load("Sound/dalligo_carfx_start") as AudioClip;
        audioClipCarFX[(int)AUDIOCARFX.STOP] = Resources.Load("Sound/dalligo_carfx_stop") as AudioClip;
        audioClipCarFX[(int)AUDIOCARFX.DRIFT] = Resources.Load("Sound/dalligo_carfx_drift") as AudioClip;
        audioClipCarFX[(int)AUDIOCARFX.LINEMOVE] = Resources.Load("Sound/dalligo_carfx_linemove") as AudioClip;
        audioClipCarFX[(int)AUDIOCARFX.BOOST] = Resources.Load("Sound/dalligo_carfx_boost") as AudioClip;
        audioClipCarFX[(int)AUDIOCARFX.ACCEL] = Resources.Load("Sound/dalligo_carfx_accel") as AudioClip;
        audioClipCarFX[(int)AUDIOCARFX.BREAK] = Resources.Load("Sound/dalligo_carfx_break") as AudioClip;
        audioClipCarFX[(int)AUDIOCARFX.KLAXON] = Resources.Load("Sound/dalligo_carfx_klaxon") as AudioClip;

        // All seven coin slots, and below them all seven bolt slots, receive the same asset. With
        // this loader, the rapid-pickup sequence in Play therefore repeats one sound;
        // LoadClipsFromData loads a numbered file for each slot instead.
        for (int i=0; i<AUDIOCOINMAX; i++)
        {
            audioClipCoin[i] = Resources.Load("Sound/dalligo_item_coin") as AudioClip;
        }

        for (int i = 0; i < AUDIOBOLTMAX; i++)
        {
            audioClipBolt[i] = Resources.Load("Sound/dalligo_item_bolt") as AudioClip;
        }

        audioClipItem[(int)AUDIOITEM.ITEM] = Resources.Load("Sound/dalligo_item") as AudioClip;
        audioClipItem[(int)AUDIOITEM.ITEM_TRAP] = Resources.Load("Sound/dalligo_item_trap") as AudioClip;
        audioClipItem[(int)AUDIOITEM.ITEM_BOMB] = Resources.Load("Sound/dalligo_item_bomb") as AudioClip;
        audioClipItem[(int)AUDIOITEM.ITEM_BOOSTER] = Resources.Load("Sound/dalligo_item_booster") as AudioClip;
        audioClipItem[(int)AUDIOITEM.ITEM_CLOUD] = Resources.Load("Sound/dalligo_item_cloud") as AudioClip;
        audioClipItem[(int)AUDIOITEM.ITEM_COIN] = Resources.Load("Sound/dalligo_item_coin") as AudioClip;
        audioClipItem[(int)AUDIOITEM.ITEM_BOLT] = Resources.Load("Sound/dalligo_item_bolt") as AudioClip;
        audioClipItem[(int)AUDIOITEM.ITEM_EVENTDOOR] = Resources.Load("Sound/dalligo_special_in") as AudioClip;
        audioClipItem[(int)AUDIOITEM.ITEM_EVENTTILE] = Resources.Load("Sound/dalligo_special_sucess") as AudioClip;
        audioClipItem[(int)AUDIOITEM.ITEM_EVENTTILE_FAIL] = Resources.Load("Sound/dalligo_special_fail") as AudioClip;

        audioClipVoice[(int)AUDIOVOICE.FEVER] = Resources.Load("Sound/dalligo_voice_fever") as AudioClip;
        audioClipVoice[(int)AUDIOVOICE.SOCLOSE] = Resources.Load("Sound/dalligo_voice_soclose") as AudioClip;
        audioClipVoice[(int)AUDIOVOICE.NICE] = Resources.Load("Sound/dalligo_voice_nice") as AudioClip;
        audioClipVoice[(int)AUDIOVOICE.PITIN] = Resources.Load("Sound/dalligo_voice_pitin") as AudioClip;
        audioClipVoice[(int)AUDIOVOICE.BOOSTER] = Resources.Load("Sound/dalligo_voice_booster") as AudioClip;

        // HIGHSCORE, MANDLGO and DALLIGO depend on the language flag, which Start sets before
        // calling this method. For non-Korean players, these slots reuse files that are also
        // loaded into other arrays.
        if (isKorean)
        {
            audioClipVoice[(int)AUDIOVOICE.HIGHSCORE] = Resources.Load("Sound/dalligo_voice_highscore") as AudioClip;
            audioClipVoice[(int)AUDIOVOICE.MANDLGO] = Resources.Load("Sound/common_make") as AudioClip;
            audioClipVoice[(int)AUDIOVOICE.DALLIGO] = Resources.Load("Sound/chago_car_run") as AudioClip;
        }
        else
        {
            audioClipVoice[(int)AUDIOVOICE.HIGHSCORE] = Resources.Load("Sound/common_fanfare") as AudioClip;
            audioClipVoice[(int)AUDIOVOICE.MANDLGO] = Resources.Load("Sound/mandlgo_sucess_object") as AudioClip;
            audioClipVoice[(int)AUDIOVOICE.DALLIGO] = Resources.Load("Sound/mandlgo_car_ready") as AudioClip;
        }

        // Pit-in has no enum, so slots 0 and 1 are fixed here, and Play accepts only those two
        // indexes.
        audioClipPitin[0] = Resources.Load("Sound/mandlgo_sucess_object") as AudioClip;
        audioClipPitin[1] = Resources.Load("Sound/mandlgo_car_engine") as AudioClip;

        audioClipMandlgo[(int)AUDIOMANDLGO.DETACH] = Resources.Load("Sound/mandlgo_cut_object") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.DROP] = Resources.Load("Sound/mandlgo_drop_object") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.SELECT] = Resources.Load("Sound/mandlgo_select_object") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.SPARK] = Resources.Load("Sound/mandlgo_spark_object") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.FINALASSEM] = Resources.Load("Sound/mandlgo_car_engine") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.RUNNERMOVE] = Resources.Load("Sound/mandlgo_cut_scroll") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.AUTOMAKE] = Resources.Load("Sound/mandlgo_automake") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.MANUAL] = Resources.Load("Sound/mandlgo_manual") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.CARREADY] = Resources.Load("Sound/mandlgo_car_ready") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.VOICE_SUCCESS] = Resources.Load("Sound/mandlgo_voice_sucess") as AudioClip;
        audioClipMandlgo[(int)AUDIOMANDLGO.PITMACHINE_SLOT] = Resources.Load("Sound/dalligo_pitmachine_slot") as AudioClip;
        // The attach clip is assigned to its source once here, which is why Play takes no index
        // for AUDIOMANDLGOATTACH.
        audioClipMandlgoAttach = Resources.Load("Sound/mandlgo_sucess_object") as AudioClip;
        audioSourceMandlgoAttach.clip = audioClipMandlgoAttach;

        audioClipTitle[(int)AUDIOTITLE.TAP] = Resources.Load("Sound/title_tap") as AudioClip;
        audioClipTitle[(int)AUDIOTITLE.CAR] = Resources.Load("Sound/title_car") as AudioClip;
        audioClipTitle[(int)AUDIOTITLE.VOICE] = Resources.Load("Sound/title_voice") as AudioClip;
    }

    /// <summary>
    /// Coroutine that reloads the clip arrays from individual files in the documents Sound folder.
    /// It reads one file per step through a file URL and waits for each before starting the next.
    /// Slots are replaced one at a time, so until it finishes the arrays hold a mix of clips from
    /// both loaders. Unlike LoadClipsFromResources, it loads a numbered coin and bolt file for each
    /// slot, names only the FX clips, and ends with an mp3 title voice.
    /// </summary>
    IEnumerator LoadClipsFromData()
    {

        string soundpath = AppGlobal.self.pathForDocumentsFile("Sound/");
        string url = soundpath + "common_tap.wav";
        WWW www = new WWW("file://" + url);
        yield return www;

        audioClipFX[(int)AUDIOFX.TAP] = www.audioClip;
        // Naming the FX clips lets StopByClip match them by these exact strings; clips loaded
        // later in this method are not renamed here.
        audioClipFX[(int)AUDIOFX.TAP].name = "common_tap";

        url = soundpath + "dalligo_count.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.COUNT] = www.audioClip;
        audioClipFX[(int)AUDIOFX.COUNT].name = "dalligo_count";

        url = soundpath + "chago_car_select.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.CARSELECT] = www.audioClip;
        audioClipFX[(int)AUDIOFX.CARSELECT].name = "chago_car_select";

        url = soundpath + "common_coin.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.COIN] = www.audioClip;
        audioClipFX[(int)AUDIOFX.COIN].name = "common_coin";

        url = soundpath + "chago_shop_switch_coingem.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.SHOP_COIN] = www.audioClip;
        audioClipFX[(int)AUDIOFX.SHOP_COIN].name = "chago_shop_switch_coingem";

        url = soundpath + "chago_shop_buy.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.SHOP_BUY] = www.audioClip;
        audioClipFX[(int)AUDIOFX.SHOP_BUY].name = "chago_shop_buy";

        url = soundpath + "common_btn.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.BTN] = www.audioClip;
        audioClipFX[(int)AUDIOFX.BTN].name = "common_btn";

        url = soundpath + "common_levelup.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.LEVELUP] = www.audioClip;
        audioClipFX[(int)AUDIOFX.LEVELUP].name = "common_levelup";

        url = soundpath + "dalligo_pitmachine_in.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.PITMACHINE_IN] = www.audioClip;
        audioClipFX[(int)AUDIOFX.PITMACHINE_IN].name = "dalligo_pitmachine_in";

        url = soundpath + "dalligo_pitmachine_out.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.PITMACHINE_OUT] = www.audioClip;
        audioClipFX[(int)AUDIOFX.PITMACHINE_OUT].name = "dalligo_pitmachine_out";

        url = soundpath + "dalligo_pitmachine_btn.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.PITMACHINE_BTN] = www.audioClip;
        audioClipFX[(int)AUDIOFX.PITMACHINE_BTN].name = "dalligo_pitmachine_btn";

        url = soundpath + "dalligo_pitmachine_select.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.PITMACHINE_SELECT] = www.audioClip;
        audioClipFX[(int)AUDIOFX.PITMACHINE_SELECT].name = "dalligo_pitmachine_select";

        url = soundpath + "mandlgo_spark_object.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.ELECTRIC] = www.audioClip;
        audioClipFX[(int)AUDIOFX.ELECTRIC].name = "mandlgo_spark_object";

        url = soundpath + "common_fanfare.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipFX[(int)AUDIOFX.FANFARE] = www.audioClip;
        audioClipFX[(int)AUDIOFX.FANFARE].name = "common_fanfare";

        // Car-effect clips are split around the run and item loads here, but they still land in
        // their enum slots, so load order does not affect lookup.
        url = soundpath + "dalligo_carfx_klaxon.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipCarFX[(int)AUDIOCARFX.KLAXON] = www.audioClip;

        url = soundpath + "dalligo_car_run_loop.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipRun[(int)AUDIOCAR.RUN] = www.audioClip;

        url = soundpath + "dalligo_car_run_booster.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipRun[(int)AUDIOCAR.BOOST] = www.audioClip;

        url = soundpath + "dalligo_car_run_idle.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipRun[(int)AUDIOCAR.IDLE] = www.audioClip;

        for (int i = 0; i < AUDIOCOINMAX; i++)
        {
            // Each slot i gets dalligo_item_coin followed by i, so slot 3 reads
            // dalligo_item_coin3.wav. This is what gives each step of the rapid-pickup sequence in
            // Play a distinct sound.
            url = soundpath + "dalligo_item_coin" + i + ".wav";
            www = new WWW("file://" + url);
            yield return www;
            audioClipCoin[i] = www.audioClip;
        }

        for (int i = 0; i < AUDIOBOLTMAX; i++)
        {
            // Bolt slots follow the same numbered pattern, from dalligo_item_bolt0.wav to
            // dalligo_item_bolt6.wav.
            url = soundpath + "dalligo_item_bolt" + i + ".wav";
            www = new WWW("file://" + url);
            yield return www;
            audioClipBolt[i] = www.audioClip;
        }

        url = soundpath + "dalligo_item.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM] = www.audioClip;

        url = soundpath + "dalligo_item_trap.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM_TRAP] = www.audioClip;

        url = soundpath + "dalligo_item_bomb.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM_BOMB] = www.audioClip;

        url = soundpath + "dalligo_item_booster.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM_BOOSTER] = www.audioClip;

        url = soundpath + "dalligo_item_cloud.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM_CLOUD] = www.audioClip;

        // ITEM_COIN and ITEM_BOLT read the unnumbered coin and bolt files, separate from the
        // numbered files loaded for the pickup sequence.
        url = soundpath + "dalligo_item_coin.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM_COIN] = www.audioClip;

        url = soundpath + "dalligo_item_bolt.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM_BOLT] = www.audioClip;

        url = soundpath + "dalligo_special_in.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM_EVENTDOOR] = www.audioClip;

        url = soundpath + "dalligo_special_sucess.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM_EVENTTILE] = www.audioClip;

        url = soundpath + "dalligo_special_fail.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipItem[(int)AUDIOITEM.ITEM_EVENTTILE_FAIL] = www.audioClip;

        url = soundpath + "dalligo_carfx_start.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipCarFX[(int)AUDIOCARFX.START] = www.audioClip;

        url = soundpath + "dalligo_carfx_stop.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipCarFX[(int)AUDIOCARFX.STOP] = www.audioClip;

        url = soundpath + "dalligo_carfx_drift.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipCarFX[(int)AUDIOCARFX.DRIFT] = www.audioClip;

        url = soundpath + "dalligo_carfx_linemove.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipCarFX[(int)AUDIOCARFX.LINEMOVE] = www.audioClip;

        url = soundpath + "dalligo_carfx_boost.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipCarFX[(int)AUDIOCARFX.BOOST] = www.audioClip;

        url = soundpath + "dalligo_carfx_accel.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipCarFX[(int)AUDIOCARFX.ACCEL] = www.audioClip;

        url = soundpath + "dalligo_carfx_break.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipCarFX[(int)AUDIOCARFX.BREAK] = www.audioClip;

        url = soundpath + "dalligo_voice_fever.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipVoice[(int)AUDIOVOICE.FEVER] = www.audioClip;

        url = soundpath + "dalligo_voice_highscore.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipVoice[(int)AUDIOVOICE.HIGHSCORE] = www.audioClip;

        url = soundpath + "dalligo_voice_soclose.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipVoice[(int)AUDIOVOICE.SOCLOSE] = www.audioClip;

        url = soundpath + "dalligo_voice_nice.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipVoice[(int)AUDIOVOICE.NICE] = www.audioClip;

        url = soundpath + "dalligo_voice_pitin.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipVoice[(int)AUDIOVOICE.PITIN] = www.audioClip;

        url = soundpath + "dalligo_voice_booster.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipVoice[(int)AUDIOVOICE.BOOSTER] = www.audioClip;

		// The language split matches LoadClipsFromResources, except that HIGHSCORE above always
		// loads the voice file here, whatever the language.
		if(isKorean)
		{
			url = soundpath + "common_make.wav";
		}
		else
		{
			url = soundpath + "mandlgo_sucess_object.wav";
		}
        www = new WWW("file://" + url);
        yield return www;
        audioClipVoice[(int)AUDIOVOICE.MANDLGO] = www.audioClip;

		if(isKorean)
		{
			url = soundpath + "chago_car_run.wav";
		}
		else
		{
			url = soundpath + "mandlgo_car_ready.wav";
		}
        www = new WWW("file://" + url);
        yield return www;
        audioClipVoice[(int)AUDIOVOICE.DALLIGO] = www.audioClip;

        url = soundpath + "mandlgo_sucess_object.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipPitin[0] = www.audioClip;

        url = soundpath + "mandlgo_car_engine.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipPitin[1] = www.audioClip;

        url = soundpath + "mandlgo_cut_object.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.DETACH] = www.audioClip;

        url = soundpath + "mandlgo_drop_object.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.DROP] = www.audioClip;

        url = soundpath + "mandlgo_select_object.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.SELECT] = www.audioClip;

        url = soundpath + "mandlgo_spark_object.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.SPARK] = www.audioClip;

        url = soundpath + "mandlgo_car_engine.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.FINALASSEM] = www.audioClip;

        url = soundpath + "mandlgo_cut_scroll.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.RUNNERMOVE] = www.audioClip;

        url = soundpath + "mandlgo_automake.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.AUTOMAKE] = www.audioClip;

        url = soundpath + "mandlgo_manual.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.MANUAL] = www.audioClip;

        url = soundpath + "mandlgo_car_ready.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.CARREADY] = www.audioClip;

        url = soundpath + "mandlgo_voice_sucess.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.VOICE_SUCCESS] = www.audioClip;

        url = soundpath + "dalligo_pitmachine_slot.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipMandlgo[(int)AUDIOMANDLGO.PITMACHINE_SLOT] = www.audioClip;

        url = soundpath + "mandlgo_sucess_object.wav";
        www = new WWW("file://" + url);
        yield return www;
        // As in the Resources loader, the attach source gets its clip directly, so Play needs no
        // index for it.
        audioClipMandlgoAttach = www.audioClip;
        audioSourceMandlgoAttach.clip = audioClipMandlgoAttach;

        url = soundpath + "title_tap.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipTitle[(int)AUDIOTITLE.TAP] = www.audioClip;

        url = soundpath + "title_car.wav";
        www = new WWW("file://" + url);
        yield return www;
        audioClipTitle[(int)AUDIOTITLE.CAR] = www.audioClip;

        // The title voice is the only clip in this method read from an mp3 file; every other path
        // ends in .wav.
        url = soundpath + "title_voice.mp3";
        www = new WWW("file://" + url);
        yield return www;
        audioClipTitle[(int)AUDIOTITLE.VOICE] = www.audioClip;
    }
}
