/*
 * Shows a loading overlay and forwards load progress to an output channel. Init runs once, from
 * Start or from the first read of LoadingAction, whichever comes first; it builds the fade
 * animator and hides the widget at once. The returned callback fades the widget in on its first
 * call and passes the progress scaled by 100 on every call.
 */
using System;
using UnityEngine;

public class UILoadingScene : MonoBehaviour
{
    #region ExposedToInspector
    public UIWidget RootWidget;
    #endregion
    #region Private
    private FadeAnimatedEnable mRootWidgetAE;
    private bool mShow;
    private bool mInitiated;
    private Action<float> mLoadingAction;
    #endregion

    /// <summary>
    /// Calls Init first, so the callback works even if read before Start.
    /// </summary>
    public Action<float> LoadingAction
    {
        get
        {
            Init();
            if (null == mLoadingAction)
            {
                mLoadingAction = OnSceneLoading;
            }
            return mLoadingAction;
        }
    }

    #region Monobehaviour
    void Start()
    {
        Init();
    }
    #endregion //Monobehaviour
    #region Private
    private void Init()
    {
        if (!mInitiated)
        {
            mShow = false;
            mRootWidgetAE = new FadeAnimatedEnable(RootWidget, 0.0f);
            HideWidget(0.0f, 0.0f);
            mInitiated = true;
        }
    }

    private void OnSceneLoading(float aProgress)
    {
        if (!mShow)
        {
            ShowWidget(0.1f, 0.0f);
        }

        // Progress 0.42 is sent as 42.
        DRAVATROSingleManager<OutputManager>.Instance.SetData(OutputManager.EOutputChannel.TWENTY, aProgress * 100.0f);
    }

    private void HideWidget(float duration, float delay, Action onComplete = null)
    {
        mRootWidgetAE.Hide(duration, delay, null);
    }

    private void ShowWidget(float duration, float delay, Action onComplete = null)
    {
        mShow = true;
        mRootWidgetAE.Show(duration, delay, null);
    }
    #endregion //Private
}
