/*
 * Singleton that plays background music and one-shot sound effects, all gated by GameDataManager's
 * EnableMusic flag. m_CurrentBgMusic is the one track being managed. Update stops it while music
 * is disabled. When enabled and the track has stopped, Update picks a random new one and plays it,
 * so tracks rotate. Every effect goes through PlayEffect, so disabling music also silences
 * effects.
 */
using UnityEngine;
using System.Collections.Generic;



public class AudioManager : HESingleton<AudioManager> {

    [SerializeField]
    private List<AudioSource> m_BgMusics;

    [SerializeField]
    private List<AudioSource> m_GetFoodSounds;

    [SerializeField]
    private AudioSource m_PerfectSound;

    [SerializeField]
    private AudioSource m_MissSound;


    [SerializeField]
    private AudioSource m_BtnClickSound ; 

    [SerializeField]
    private AudioSource m_GachaSound ; 

    [SerializeField]
    private AudioSource m_GiftSound ; 

    [SerializeField]
    private AudioSource m_LoginRewardSound ; 

    [SerializeField]
    private AudioSource m_SelectFoodSound ; 



    /// <summary>
    /// Chosen by ChooseBgMusic and used by Update and the volume methods, so those methods need it
    /// to be set by Start first.
    /// </summary>
    private AudioSource m_CurrentBgMusic;

	// Use this for initialization
	void Start () {
          PlayeMusic();
	}

    /// <summary>
    /// Runs each frame: once a track finishes, the first check swaps in a random track (possibly
    /// the same one), and the second starts it.
    /// </summary>
    void Update() {
        if (!GameDataManager.Instance.EnableMusic ) {

            if (m_CurrentBgMusic.isPlaying) {
                m_CurrentBgMusic.Stop() ;
            }

        }
        else {
            if (!m_CurrentBgMusic.isPlaying) {
                ChooseBgMusic() ;

            } 

            if (!m_CurrentBgMusic.isPlaying) {
                PlayeMusic();
            }

        }
                  
    }



    /// <summary>
    /// Kept separately so a track picked later still gets the current lowered or raised level, not
    /// only the track playing now.
    /// </summary>
    private float m_BgVolume = 0.6f;
    /// <summary>
    /// Random.Range with ints excludes the upper bound, so any index from 0 to Count-1 can come up;
    /// the list needs at least one entry.
    /// </summary>
    private AudioSource ChooseBgMusic() {
        
        m_CurrentBgMusic = m_BgMusics[Random.Range(0, m_BgMusics.Count)];
        m_CurrentBgMusic.volume = m_BgVolume;
        return m_CurrentBgMusic;
    }

    public void LowerVolume() {
        m_BgVolume = 0.4f;
        m_CurrentBgMusic.volume = 0.4f;
    }

    public void IncreaseVolume() {
        m_BgVolume = 0.6f;
        m_CurrentBgMusic.volume = 0.6f;
    }

    public void EnableMusic() {
        GameDataManager.Instance.EnableMusic = true;
    }
    public void DisableMusic() {
        GameDataManager.Instance.EnableMusic = false;
    }

    /// <summary>
    /// Keeps the current track unless there is none or it lacks a clip, then plays it through the
    /// same EnableMusic gate as effects.
    /// </summary>
    public void PlayeMusic()
    {
        if (m_CurrentBgMusic == null || m_CurrentBgMusic.clip == null)
        {
            m_CurrentBgMusic = ChooseBgMusic();
        }
        PlayEffect(m_CurrentBgMusic);
    }

    public void PlayMissEffect()
    {
        PlayEffect(m_MissSound);
    }

    public void PlayGetFoodEffect()
    {
        PlayEffect(m_GetFoodSounds[Random.Range(0, m_GetFoodSounds.Count)]);
    }

    public void PlayPerfectEffect()
    {
        PlayEffect(m_PerfectSound);
    }

    /// <summary>
    /// Stop before Play restarts the clip from the beginning even if it is already sounding.
    /// </summary>
    public void PlayEffect(AudioSource audio)
    {
        if (!GameDataManager.Instance.EnableMusic) 
        {
            return;
        }

        audio.Stop();
        audio.Play();
    }


    public void PlayBtnClickEffect() {
        PlayEffect(m_BtnClickSound);
    }

    public void PlayGachaEffect() {
        PlayEffect(m_GachaSound);
    }

    public void PlayGiftEffect() {
        PlayEffect(m_GiftSound);
    }

    public void PlayLoginRewardEffect() {
        PlayEffect(m_LoginRewardSound);
    }
    
    public void PlaySelectFoodEffect() {
        PlayEffect(m_SelectFoodSound);
    }
}
