/*
 * Repeats a countdown that swaps tiles each time it ends and shortens the interval every cycle;
 * once the page stops playing, the countdown is not restarted.
 */
using UnityEngine;

public class Game2Timer : MonoBehaviour
{
	public Game2Node page;
	public TornefenTimer.Timer timer;
	int reductionTime;

	public void StartTimer(int timeLength, int reductionTime)
	{
		// A negative length leaves the timer as it was.
		if (timeLength < 0)
			return;
		gameObject.SetActive(true);
		timer.allLength = timeLength;
		this.reductionTime = reductionTime;
		timer.endAction = () =>
		  {
              //强制改变
              if (page.isPlaying)
              {
                  page.ExchangeElement();
                  // Shrinks by reductionTime down to the floor: 10 and 3 with floor 5 go 10, 7, 5.
                  if (timer.allLength > page.game2DataModel.currentConfig.exchangeTimeRange[1])
                      timer.allLength = Mathf.Max(timer.allLength - this.reductionTime, page.game2DataModel.currentConfig.exchangeTimeRange[1]);
                  timer.ResetTimer(true, 0);
              }
		  };
		// Starts the first cycle; each later cycle is restarted by the end handler.
		timer.ResetTimer(true,0);
	}
}
