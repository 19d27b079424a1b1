using System.Collections;
using UnityEngine;
using UnityEngine.UI;

//######################################

public class Fader : MonoBehaviour
{

    //######################################

    #region Variables

    /// <summary>
    /// Seconds from clear to dark, and again from dark to clear.
    /// </summary>
    public float fadeTime = 0.2f;
    private Image fadeImage;

    #endregion

    //######################################

    #region Singleton

    private static Fader instance;

    public static Fader Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
        fadeImage = GetComponent<Image>();
    }
    #endregion

    //######################################

    #region Main Methods

    /// <summary>
    /// The full-screen image is darkest at fadeTime, when the customization camera changes.
    /// </summary>
    public void CrossFadeAnim()
    {
        StopCoroutine("CrossFade");
        StartCoroutine("CrossFade");
    }

    IEnumerator CrossFade()
    {
        float timeTemp = 0f;
        while (timeTemp < fadeTime * 2)
        {
            timeTemp += Time.deltaTime;
            fadeImage.color = new Color(0, 0, 0, Mathf.Lerp(1f, 0f, System.Math.Abs(timeTemp - fadeTime) / fadeTime));
            yield return null;
        }
        fadeImage.color = new Color(0, 0, 0, 0);
    }

    #endregion
}
