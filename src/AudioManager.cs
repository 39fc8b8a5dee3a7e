/*
 * Plays the game's music and sound effects through two AudioSources: musicSource loops the main
 * theme from Start, while sfxSource carries every one-shot effect and the per-level ambient clips.
 * Update copies the public volume fields onto both sources each frame, so those fields are the
 * values that count. Other components find this object by the name "AudioManager" and call its
 * play methods. Effects and ambient share sfxSource, so stopAambient silences both.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    [Header("Audio Sources")]
    public AudioSource musicSource;
    /// <summary>
    /// Shared source for all one-shot effects and the ambient clips. Anything playing on it stops
    /// together when stopAambient is called.
    /// </summary>
    public AudioSource sfxSource;

    /// <summary>
    /// Update pushes both values onto the sources each frame, so a change here or from other code
    /// takes effect on the next frame. AudioSource volume runs from 0 (silent) to 1 (full).
    /// </summary>
    [Header("Presistable volume settings")]
    public float musicVolume; // Declare musicVolume variable
    public float sfxVolume;   // Declare sfxVolume variable

    [Header("Audio Clips")]
    public AudioClip mainTheme;
    /// <summary>
    /// Played by playClick, which the briefing menu and the jammer toggles use as their click
    /// sound.
    /// </summary>
    public AudioClip wireCut;
    public AudioClip unscew;
    /// <summary>
    /// PlayBeep picks one of these three by its count argument.
    /// </summary>
    public AudioClip beep;
    public AudioClip beepx2;
    public AudioClip beepx4;
    public AudioClip explosion;

    [Header("Ambient Audio")]
    public AudioClip level1_pipeline;
    public AudioClip level2_transformer;
    public AudioClip level3_storage_room;
    public AudioClip level4_elevator_nocomp;
    public AudioClip level5_bridge_nocomp;
    public AudioClip level6_desert_nocomp;
    public AudioClip level7_tunnel_nocomp;
    public AudioClip level8_cafeteria_nocomp;
    public AudioClip level8_ventilation_shaft;
    public AudioClip level11_office_nocomp;
    public AudioClip level12_rooftop_nocomp;
    public AudioClip level13_serverroom_nocomp;
    public AudioClip level25_stage_nocomp;




    /// <summary>
    /// Music starts as soon as the component starts, so musicSource and mainTheme must already be
    /// assigned in the Inspector.
    /// </summary>
    void Start()
    {
        playMusic();
    }

    private void Update()
    {
        // Because the volumes are copied every frame, any volume set directly on a source lasts
        // only until the next Update.
        musicSource.volume = musicVolume;
        sfxSource.volume = sfxVolume;
    }

    public void playMusic()
    {
        // Calling Play again restarts the theme from its beginning rather than continuing it.
        musicSource.loop = true;
        musicSource.clip = mainTheme;
        musicSource.Play();
    }

    public void playClick()
    {
        // Loop is cleared before each effect, so the shared sfxSource is not left looping by
        // whatever used it before.
        sfxSource.loop = false;
        sfxSource.PlayOneShot(wireCut);
    }

    public void playUnscrew()
    {
        sfxSource.loop = false;
        sfxSource.PlayOneShot(unscew);
    }

    public void PlayBeep(int count)
    {
        // A count of 2 plays beepx2 and 4 plays beepx4. Any other value, such as 1, 3, 0 or a
        // negative, falls to the single beep clip.
        sfxSource.loop = false;
        // beep is default
        switch (count)
        {
            case 2:
                sfxSource.PlayOneShot(beepx2);
                break;
            case 4:
                sfxSource.PlayOneShot(beepx4);
                break;
            default:
                sfxSource.PlayOneShot(beep);
                break;
        }
    }

    public void playExplosion()
    {
        sfxSource.loop = false;
        sfxSource.PlayOneShot(explosion);
    }

    public void stopAambient()
    {
        // Stop halts everything on sfxSource, so a wire cut, beep or explosion still sounding is
        // cut off along with the ambient clip.
        sfxSource.Stop();
    }

    /// <summary>
    /// Ambient clips go through PlayOneShot on sfxSource, so they overlap with any effect already
    /// playing. Level numbers outside 1 to 36 match no case and play nothing.
    /// </summary>
    public void playAmbientAudioForLevel(int level)
    {
        switch (level)
        {
            case 1:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level1_pipeline);
                break;
            case 2:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level2_transformer);
                break;
            case 3:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level3_storage_room);
                break;
            case 4:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level4_elevator_nocomp);
                break;
            case 5:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level5_bridge_nocomp);
                break;
            case 6:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level6_desert_nocomp);
                break;
            case 7:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level7_tunnel_nocomp);
                break;
            case 8:
                sfxSource.loop = false;
                // Level 8 plays level8_ventilation_shaft, while level 9 uses
                // level8_cafeteria_nocomp.
                sfxSource.PlayOneShot(level8_ventilation_shaft);
                break;
            case 9:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level8_cafeteria_nocomp);
                break;
            case 10:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level5_bridge_nocomp);
                break;
            case 11:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level11_office_nocomp);
                break;
            case 12:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 13:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level13_serverroom_nocomp);
                break;
            case 14:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level8_cafeteria_nocomp);
                break;
            case 15:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 16:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level6_desert_nocomp);
                break;
            case 17:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level7_tunnel_nocomp);
                break;
            case 18:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 19:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level6_desert_nocomp);
                break;
            case 20:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level8_cafeteria_nocomp);
                break;
            case 21:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level7_tunnel_nocomp);
                break;
            case 22:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level5_bridge_nocomp);
                break;
            case 23:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level6_desert_nocomp);
                break;
            case 24:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 25:
                sfxSource.loop = false;
                // Levels 25 through 28 all share the stage clip.
                sfxSource.PlayOneShot(level25_stage_nocomp);
                break;
            case 26:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level25_stage_nocomp);
                break;
            case 27:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level25_stage_nocomp);
                break;
            case 28:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level25_stage_nocomp);
                break;
            case 29:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 30:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level8_cafeteria_nocomp);
                break;
            case 31:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 32:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 33:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 34:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 35:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
            case 36:
                sfxSource.loop = false;
                sfxSource.PlayOneShot(level12_rooftop_nocomp);
                break;
        }
    }
}
