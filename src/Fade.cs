/*
 * Moves an IFade's range between 0 and 1 by a fixed step each frame, and calls an optional
 * callback when the end is reached. FadeIn raises the range from 0 to 1, and FadeOut lowers it
 * from 1 to 0. Each call restarts from its end value and replaces any pending callback.
 */
using UnityEngine;
using System;

public class Fade : MonoBehaviour {
    IFade fade;
    int mode;
    System.Action action;
    float fadenum;
    float cutoutRange;
	// Use this for initialization
	void Start () {
        Init();
        fade.Range = cutoutRange;
	}

    void Init()
    {
        fade = GetComponent<IFade>();
    }

    /// <summary>
    /// Runs in the editor when serialized values change, so the IFade is looked up again before the
    /// range is pushed.
    /// </summary>
    void OnValidate()
    {
        Init();
        fade.Range = cutoutRange;
    }

	// Update is called once per frame
	void Update () {
        // Mode 1 rises, mode 2 falls and 0 is idle. Steps are per frame, not per second, so a step
        // of 0.05 takes about 20 frames.
        if (mode == 1)
        {
            cutoutRange += fadenum;
            fade.Range = cutoutRange;
            if (cutoutRange >= 1f)
            {
                mode = 0;
                cutoutRange = 1f;
                fade.Range = cutoutRange;
                // The callback runs after mode is reset to 0, so it can start another fade without
                // this branch overriding it.
                if (action != null)
                {
                    action();
                }
            }
        } else if (mode == 2)
        {
            cutoutRange -= fadenum;
            fade.Range = cutoutRange;
            if (cutoutRange <= 0f)
            {
                mode =  0;
                cutoutRange = 0f;
                fade.Range = cutoutRange;
                if (action != null)
                {
                    action();
                }
            }
        }
	}

    public void FadeOut(float _fadenum, System.Action _action)
    {
        cutoutRange = 1f;
        fadenum = _fadenum;
        action = _action;
        mode = 2;
    }

    public void FadeOut(float _fadenum)
    {
        cutoutRange = 1f;
        fadenum = _fadenum;
        action = null;
        mode = 2;
    }

    public void FadeIn(float _fadenum, System.Action _action)
    {
        cutoutRange = 0f;
        fadenum = _fadenum;
        action = _action;
        mode = 1;
    }

    public void FadeIn(float _fadenum)
    {
        cutoutRange = 0f;
        fadenum = _fadenum;
        action = null;
        mode = 1;
    }
}
