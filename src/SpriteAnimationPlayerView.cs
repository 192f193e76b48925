/*
 * Plays a list of frames by swapping the main texture on the UITexture's material. A coroutine
 * started on each enable polls every 0.02 seconds and advances one frame once IntervalTime has
 * built up. Non-looping playback ends with a fade that lowers alpha by AlphaRemoveSpeed per
 * interval, then disables the object and rewinds to frame 0. ImageList must be assigned in the
 * inspector and have at least one frame, because Awake counts it and InitAni reads frame 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteAnimationPlayerView : MonoBehaviour
{
    public Texture2D CurrentImage;
    public Material _Material;
    public UITexture _UITexture;
    public float IntervalTime = 1f;
    public float Alpha = 1f;
    public float AlphaRemoveSpeed = 0.1f;
    public List<Texture2D> ImageList;
    public bool Loop;
    public int MaxFrame;
    public int NowFrame;
    private float _elapseTime;
    public float LastUpdateTime;

    private void Awake()
    {
        this.MaxFrame = this.ImageList.Count;
        this.InitAni();
    }

    private void OnEnable()
    {
        base.StartCoroutine(this.AniUpdate());
        // The clock is reset on enable so that time spent disabled is not added to the frame
        // timer.
        this.LastUpdateTime = Time.time;
    }

    private IEnumerator AniUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.02f);
            if (this.ImageList != null)
            {
                // Elapsed time comes from Time.time differences, so it follows time scale, as
                // WaitForSeconds does.
                this._elapseTime += Time.time - this.LastUpdateTime;
                this.LastUpdateTime = Time.time;
                if (this._elapseTime > this.IntervalTime)
                {
                    // With 4 frames, MaxFrame is 4, so frames advance from 0 to 3; after that
                    // playback either loops to 0 or starts fading.
                    if (this.NowFrame < (this.MaxFrame - 1))
                    {
                        this.NowFrame++;
                        this._Material.SetTexture("_MainTex", this.ImageList[this.NowFrame]);
                    }
                    else if (this.Loop)
                    {
                        this.NowFrame = 0;
                        this._Material.SetTexture("_MainTex", this.ImageList[this.NowFrame]);
                    }
                    else
                    {
                        this.RemoveAni();
                    }
                    // The timer resets after every step, fade steps included. With
                    // AlphaRemoveSpeed 0.1 and IntervalTime 1, fading takes roughly ten seconds
                    // plus one more interval to disable.
                    this.Reset();
                }
            }
        }
    }

    private void InitAni()
    {
        this.NowFrame = 0;
        this.Alpha = 1f;
        this._elapseTime = 0f;
        this._Material = base.GetComponent<UITexture>().material;
        this._Material.SetTexture("_MainTex", this.ImageList[this.NowFrame]);
        this._UITexture = base.GetComponent<UITexture>();
        this._UITexture.alpha = 1f;
    }

    private void RemoveAni()
    {
        if (this.Alpha > 0f)
        {
            this.Alpha -= this.AlphaRemoveSpeed;
            this._UITexture.alpha = this.Alpha;
        }
        else
        {
            // Deactivating stops this coroutine, and OnEnable starts a new one. InitAni restores
            // frame 0 and full alpha for that next run.
            base.gameObject.SetActive(false);
            this.InitAni();
        }
    }

    public void Reset()
    {
        this._elapseTime = 0f;
    }
}
