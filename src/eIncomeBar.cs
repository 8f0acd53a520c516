/*
 * Shows a countdown for an item maturing on the game timer, refreshing the fill and an hh:mm:ss
 * label on Initialize and again every frame.
 */
using UnityEngine;

public class eIncomeBar : MonoBehaviour
{
	public UISprite barSprite;
	public UILabel timeLbl;
	int maturityTime;
	int startTime;
	public UIWidget barWidget;
	public UIWidget barBgWidget;
	public UIWidget barLblWidget;
	public UIWidget barIconWidget;
	bool destroyOnComplete;
	
	public void Initialize(int maturityTime, int startTime, bool destroyOnComplete = false)
	{
		this.maturityTime = maturityTime;
		this.startTime = startTime;
		this.destroyOnComplete = destroyOnComplete;
		UpdateTimer();
	}
	
	void Update()
	{
		UpdateTimer();
	}
	
	void UpdateTimer()
	{
		// Time left is clamped to 0..maturityTime. Example: start 1000, maturity 3600 and timer
		// 2800 give 1800 seconds left, fill 0.5 and the label 00:30:00.
		int timeLeft = Mathf.Max(startTime + maturityTime - Singleton<cData>.Instance.GameData.GameTimer, 0);
		timeLeft = Mathf.Min(timeLeft, maturityTime);
		float ratio = (float)(maturityTime - timeLeft) / maturityTime;
		barSprite.fillAmount = ratio;
		if(ratio > 1)
		{
			barSprite.fillAmount = 1;
		}
		System.TimeSpan timeSpan = new System.TimeSpan(0,0, timeLeft); 
		timeLbl.text = string.Format("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		if(timeLeft == 0 && destroyOnComplete)
		{
			Destroy(gameObject);
		}
	}
}
