/*
 * Runs the race clock shown on the timer text. Start disables the selected car's control and
 * visuals, then either runs the traffic-light countdown coroutine in play mode or starts at once.
 * After the start, Update turns the car components back on every frame. Until the finished flag is
 * set from outside, it adds frame time to currentTime and writes it as mm:ss:fff. Other code reads
 * the text and time, resets the time and sets the finished flag through the accessors.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//######################################

public class Timer : MonoBehaviour
{

    //######################################

    #region Variables

    private CarControl carControl;
    private CarVisuals carVisuals;
    private CarMain carMain;
    private bool isGameStarted;
    private bool isGameFinished;
    private float currentTime;
    private Text lapTimer;
    private GameObject trafficLight;

    #endregion


    //######################################

    #region Main Methods

    void Awake()
    {

        // Looked up in Awake so the countdown started in Start can use it; the coroutine needs
        // every light to have at least three children.
        trafficLight = GameObject.Find("TrafficLight");
    }

    void Start()
    {

        currentTime = 0;
        lapTimer = transform.Find("InGameCanvas/IndicatorGroup/TimerPanel/TimerText").GetComponent<Text>();
        lapTimer.text = "00:00:000";

        carMain = GameObject.Find("MAIN").GetComponent<CarMain>();
        carControl = carMain.getSelectedCar().GetComponent<CarControl>();
        // Both stay off until isGameStarted is true, so the car can't move or animate during the
        // countdown.
        carControl.enabled = false;
        carVisuals = carMain.getSelectedCar().GetComponent<CarVisuals>();
        carVisuals.enabled = false;



        if (GameManager.Instance.PlayMode)
        {
            StartCoroutine("StartPreTimer");
        }
        else
        {
            isGameStarted = true;
        }
    }

    /// <summary>
    /// Each light is lit from the last child to the first, one per second with a beep. The third
    /// child of every light is then lit together as the go signal. With 5 lights, go comes at 6 s.
    /// </summary>
    IEnumerator StartPreTimer()
    {
        for (int i = trafficLight.transform.childCount - 1; i >= 0; i--)
        {

            yield return new WaitForSeconds(1f);
            trafficLight.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
            AudioManager.Instance.PlayRaceBeep();

        }

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < trafficLight.transform.childCount; i++)
        {

            trafficLight.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
        }

        AudioManager.Instance.PlayRaceGo();

        isGameStarted = true;

        yield return new WaitForSeconds(1f);

        // The parent is hidden one second after go, then each lamp is switched back off so the
        // light is dark if shown again.
        trafficLight.SetActive(false);

        for (int i = 0; i < trafficLight.transform.childCount; i++)
        {

            trafficLight.transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
            trafficLight.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(1f);
    }

    void Update()
    {
        if (isGameStarted)
        {
            carControl.enabled = true;
            carVisuals.enabled = true;
            if (!GetIsGameFinished())
            {
                // Once finished the clock stops, but the text keeps being rewritten with the
                // frozen value.
                currentTime += Time.deltaTime;
            }

            // 75.5 seconds gives 1 minute, 15 seconds and 500 milliseconds.
            int minutes = (int)currentTime / 60;
            int seconds = (int)currentTime % 60;
            int milliseconds = (int)(currentTime * 1000f) % 1000;

            lapTimer.text = string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milliseconds);
        }
    }

    public string GetTimer()
    {
        // Returns the text from the latest Update, so it may lag currentTime by one frame.
        return lapTimer.text;
    }

    public void SetCurrentTime(float newTime)
    {
        // Update keeps counting from the new value unless the finished flag is set.
        currentTime = newTime;
    }
    public float GetCurrentTime()
    {
        return currentTime;
    }

    public bool GetIsGameStarted()
    {
        return isGameStarted;
    }

    public bool GetIsGameFinished()
    {
        return isGameFinished;
    }

    public void SetIsGameFinished(bool myGameFinished)
    {
        isGameFinished = myGameFinished;
    }

    #endregion
}
