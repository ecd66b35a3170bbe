// Stand-in for the ad network: a rewarded video that always plays to its end, after which the
// reward callback runs.
using System;

public class AdsManager
{
	public static AdsManager Instance { get; } = new AdsManager();

	public void ShowNonSkippableVideo(Action onFinished)
	{
		onFinished();
	}
}
