/*
 * Shows floating "+text" overtake notices using a fixed ring of labels, each with its own fade
 * animator. Each Overtake call takes the next slot, placing its container right, left or centre by
 * the sign of aPosition. The label fades in over 0.1 s, then drifts 300 units up while fading out
 * over 1 s. Containers must have at least as many entries as OvertakeLabels.
 */
using UnityEngine;

public class UIOvertake : MonoBehaviour
{
    public UIWidget[] Containers;
	public UILabel[] OvertakeLabels;

	private FadeAnimatedEnable[] mOvertakeLabelsAE;

	private int index = 0;
	
	void Start()
	{
		mOvertakeLabelsAE = new FadeAnimatedEnable[OvertakeLabels.Length];
		for (int i = 0; i < OvertakeLabels.Length; i++)
		{
			OvertakeLabels[i].gameObject.SetActive(false);

			mOvertakeLabelsAE[i] = new FadeAnimatedEnable(OvertakeLabels[i]);
		}

		this.index = 0;
	}
	
	public void Overtake(int aPosition, string aText)
    {
        // A positive position puts the notice at x = 250, a negative one at x = -250, and zero at
        // the centre.
        if (aPosition > 0)
        {
            this.Containers[index].transform.localPosition = new Vector3(250, 0, 0);
        }
        else if (aPosition < 0)
        {
            this.Containers[index].transform.localPosition = new Vector3(-250, 0, 0);
        }
        else
        {
            this.Containers[index].transform.localPosition = new Vector3(0, 0, 0);
        }

        this.OvertakeLabels[index].text = "+" + aText;

        if (this.mOvertakeLabelsAE[index].IsRunning)
        {
            // Reusing a slot whose animation is still running cancels it first, so the new notice
            // restarts cleanly.
            this.mOvertakeLabelsAE[index].Cancel(dispatchCanceledEvent: true);
            this._overtakeAnim(index);
        }
        else
        {
            this._overtakeAnim(index);
        }

        this.index++;

        // The index wraps, so with 3 labels the slots go 0, 1, 2, 0 and the oldest notice is
        // reused.
        if (this.index >= OvertakeLabels.Length)
        {
            this.index = 0;
        }
	}

    private void _overtakeAnim(int index)
    {
        // Resets the label to its container origin, since the previous rise left it 300 units up.
        this.OvertakeLabels[index].gameObject.transform.localPosition = new Vector3(0, 0, 0);

        mOvertakeLabelsAE[index].Show(duration: 0.1f, onComplete: () =>
        {
            new TweenedPositionTransition(this.OvertakeLabels[index], new Vector3(0, 300, 0), 1.0f, easing: 2);
            mOvertakeLabelsAE[index].Hide(duration: 1.0f);
        });
    }
}
