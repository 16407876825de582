/*
 * Drives a splash sequence as a small state machine that Update advances once per frame using
 * TimeMgr time. When showSplash is set, Awake shows "Logo1" and starts a coroutine that swaps in
 * "Logo2" after 1.5 seconds and starts the fade in. Update then moves through fade in, waiting and
 * fade out. While a state is active, it writes the current alpha into the sprite color each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fades the splash texture in, holds it for waitTime seconds or until any key, then fades out
/// and loads sceneWaitLoad.
/// </summary>
public class SplashScreen : MonoBehaviour
{
    public bool showSplash = false;
    public float fadeSpeed;
    public float waitTime;
    public bool waitForInput;
    public string sceneWaitLoad;
    public UITexture splashSprite;
    private int logoNum;
    private float _timeFadingInFinished;
    private float _alpha;
    private FadeStatus _status;
  
    private Texture2D LoadSprite(string spriteName)
    {
        // Textures are read from a "texture" folder under Resources, and a missing one yields
        // null.
        return Resources.Load(string.Format("texture/{0}",spriteName)) as Texture2D;
    }

    void Awake()
    {
         
        if (showSplash)
        {
            _status = FadeStatus.None;
            logoNum = 1;
            logoNum = 2;
            if (logoNum == 2)
            {
                splashSprite.mainTexture = LoadSprite("Logo1");
                splashSprite.MakePixelPerfect();
                StartCoroutine(DisplayMMLogo());
            }
            else if (logoNum == 1)
            {
                splashSprite.mainTexture = LoadSprite("Logo2");
                splashSprite.MakePixelPerfect();
                _alpha = 0.0f;
                _status = FadeStatus.FadeIn;
            }
        }
    }

    IEnumerator DisplayMMLogo()
    {
        yield return new WaitForSeconds(1.5f);
        splashSprite.mainTexture = LoadSprite("Logo2");
        splashSprite.MakePixelPerfect();
        _status = FadeStatus.FadeIn;
    }

    void Update()
    {
        // With showSplash off, the sprite keeps whatever color it has and no scene is loaded.
        if (!showSplash)
            return;
        switch (_status)
        {
            case FadeStatus.FadeIn:
                _alpha += fadeSpeed * TimeMgr.deltaTime;
                // Alpha rises by fadeSpeed per second, so with fadeSpeed 2 the fade in lasts about
                // half a second. Any overshoot above 1 is clamped back to 1.
                if (_alpha > 1.0f)
                {
                    _status = FadeStatus.FadeWaiting;
                    _timeFadingInFinished = TimeMgr.time;
                    _alpha = 1.0f;
                }
                break;
            case FadeStatus.FadeWaiting:
                // waitForInput picks the exit: either waitTime seconds after the fade in ended, or
                // the first frame any key is held.
                if ((!waitForInput && TimeMgr.time >= _timeFadingInFinished + waitTime) ||
                    (waitForInput && Input.anyKey))
                {
                    _status = FadeStatus.FadeOut;
                }
                break;
            case FadeStatus.FadeOut:
                // With an empty sceneWaitLoad the state never leaves FadeOut and alpha keeps
                // falling below zero.
                _alpha -= fadeSpeed * TimeMgr.deltaTime;
                // The level load is requested once, when the fade out ends.
                if (_alpha < 0.0f && sceneWaitLoad != string.Empty)
                {
                    Application.LoadLevel(sceneWaitLoad);
                    _status = FadeStatus.None;
                }
                break;
        }

        // In the None state the color is left alone, so the logo shown before the fade in keeps
        // its own alpha.
        if (_status != FadeStatus.None)
        {
            Color alphaColor = splashSprite.color;
            alphaColor.a = _alpha;
            splashSprite.color = alphaColor;
        }
    }
}
