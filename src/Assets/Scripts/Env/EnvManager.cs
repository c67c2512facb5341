/*
 * Keeps the lens-flare adjusters registered through Add and has each adjust its brightness after
 * every frame's updates. It also holds a sound level that SetSoundLevelSmoothly eases toward a
 * target, which GetSmoothSoundLevel reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnvManager : DRAVATROSingleManager<EnvManager> {
    CoroutineThread mSoundVolumeThread;
    DRAVATROSmoothDamp mSoundVolumeDamp;
    float mSmoothSoundVolume;
    List<ILensFlareAdjust> mLensFlareList;

    void Awake() {
        mSoundVolumeDamp = new DRAVATROSmoothDamp( );
    }

    // Update is called once per frame
    void LateUpdate () {
        // The list is created by the first Add, so until then LateUpdate does nothing.
        if (null == mLensFlareList) {
            return;
        }

        foreach (var it in mLensFlareList) {
            it.AdjustBrightness();
        }    
    }

    public void Add(ILensFlareAdjust adjuster) {
        if (null == mLensFlareList) {
            mLensFlareList = new List<ILensFlareAdjust>();
        }

        // A repeated adjuster is only logged and not added again, so each one runs once per frame.
        if (!mLensFlareList.Contains(adjuster)) {
            mLensFlareList.Add(adjuster);
        } else {
            Debug.Log("aha");
        }
    }

    public void SetSoundLevelSmoothly(float val, float time) {
        if (null == mSoundVolumeThread) {
            mSoundVolumeThread = new CoroutineThread();
        }

        mSoundVolumeThread.Cancel();

        // The run lasts 0.2 s longer than the smoothing time. Unscaled delta time keeps the easing
        // going while the time scale is zero, and the second callback sets the exact target.
        mSoundVolumeThread.Tick(this, time + 0.2f, () => {
            mSmoothSoundVolume = mSoundVolumeDamp.SmoothDamp(mSmoothSoundVolume, val, time, Mathf.Infinity, Time.unscaledDeltaTime);
        }, () => {
            mSmoothSoundVolume = val;
        });
    }

    public float GetSmoothSoundLevel() {
        return mSmoothSoundVolume;
    }
}
