using UnityEngine;

/// <summary>
/// Timing shared by the action scripts: a play runs over fTime seconds from where the object is
/// when played, once, repeated or back and forth (looptype). fEndTime ends a repeating play after
/// that many seconds; -1 keeps it going until Stop.
/// </summary>
public abstract class ActionScript : MonoBehaviour
{
	public float fTime = 1f;
	public LOOPTYPE looptype = LOOPTYPE.none;
	public float fEndTime = -1f;

	public bool isPlay;

	float fTimer;
	float fDone;
	int nCycle;

	public void Play()
	{
		fTimer = 0f;
		fDone = 0f;
		nCycle = 0;
		Begin();
		isPlay = true;
	}

	public void Stop()
	{
		isPlay = false;
	}

	// Called when a play starts, to note where the object is.
	protected abstract void Begin();

	// Moves the object on from progress 'from' to progress 'to' (0 is the start, 1 the end).
	protected abstract void Apply(float from, float to);

	void Update()
	{
		if (!isPlay) return;

		fTimer += Time.deltaTime;
		float t = fTime > 0f ? fTimer / fTime : 1f;
		float p;

		if (looptype == LOOPTYPE.none)
		{
			p = Mathf.Clamp01(t);
			if (t >= 1f) isPlay = false;
		}
		else if (looptype == LOOPTYPE.loop)
		{
			int cycle = (int)t;
			p = t - cycle;
			if (cycle > nCycle)
			{
				// A new round starts from the beginning again.
				Apply(fDone, 1f);
				fDone = 0f;
				nCycle = cycle;
			}
		}
		else
		{
			float m = t % 2f;
			p = m <= 1f ? m : 2f - m;
		}

		Apply(fDone, p);
		fDone = p;

		if (looptype != LOOPTYPE.none && fEndTime > 0f && fTimer >= fEndTime) isPlay = false;
	}
}
