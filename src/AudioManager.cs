/*
 * Plays the game's sound effects through the AudioSource on its own object. Awake stores the most
 * recently woken instance in a static field that other scripts read through Instance. Each play
 * method fires its clip once with PlayOneShot, so sounds can overlap.
 */
using UnityEngine;

//######################################

public class AudioManager : MonoBehaviour
{

    //######################################

    #region Variables

    public AudioClip raceBeep;
    public AudioClip raceGo;
    public AudioClip paint;
    public AudioClip decalInstall;
    public AudioClip wheelChange;
    public AudioClip clickEffect;
    private AudioSource audioSource;

    #endregion

    //######################################

    #region Singleton

    private static AudioManager instance;

    public static AudioManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // Instance stays null until Awake runs, and a second AudioManager to wake replaces the
        // first.
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }
    #endregion

    //######################################

    #region Main Methods

    public void PlayRaceBeep()
    {
        audioSource.PlayOneShot(raceBeep);
    }

    public void PlayRaceGo()
    {
        audioSource.PlayOneShot(raceGo);
    }

    public void playPaint()
    {
        audioSource.PlayOneShot(paint);
    }

    public void playDecalInstall()
    {
        audioSource.PlayOneShot(decalInstall);
    }

    public void playWheelChange()
    {
        audioSource.PlayOneShot(wheelChange);
    }

    public void playClickEffect()
    {
        audioSource.PlayOneShot(clickEffect);
    }

    #endregion
}
