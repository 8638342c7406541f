/*
 * Ten-second countdown for the gold level's bonus chest, started by StartTimeCount. Each frame it
 * measures battle PlayTime since the start, shows the time left with two decimals and drains the
 * given life bar along with it. Once time is up, extraReward_TimeOut is set and updating stops.
 */
using UnityEngine;

public class GoldLevel_ExtraTime : MonoBehaviour
{
    public UILabel Number;
    private float goldLevel_finalTime = 10.0f; //拿宝箱的时限
    private float goldLevel_finalTimeTemp;
    private float goldLevel_LastPlayTime;

    public bool extraReward_TimeOut = false;

    private LifeBar bossBlood;

    void Start()
    {
        Number.text = "10";
        gameObject.SetActive(false);
        extraReward_TimeOut = false;
    }

    void Update()
    {
        if (extraReward_TimeOut)
        {
            return;
        }
        // The flag is set on the frame after time runs out, so the last shown value stays on
        // screen.
        if (goldLevel_finalTimeTemp >= goldLevel_finalTime)
        {
            extraReward_TimeOut = true;
        }
        else
        {
            goldLevel_finalTimeTemp = BattleScene.Instance.PlayTime - goldLevel_LastPlayTime;
            // Example: 2.5 s after the start, 7.5 s remain and the bar is set to 7.5 / 10 = 0.75.
            // The clamp keeps the text from going below 0.
            float timeLeft = Mathf.Clamp(goldLevel_finalTime - goldLevel_finalTimeTemp, 0f, goldLevel_finalTime);
            decimal second = decimal.Round(decimal.Parse(timeLeft.ToString()), 2);
            Number.text = second.ToString();
            bossBlood.UpdateLifeBar((float)second / goldLevel_finalTime);
        }
    }

    public void StartTimeCount(LifeBar _bossBlood)
    {
        AudioManager.Instance.PlayMusic(AudioManager.ExtraRewardFilePath, 0);
        bossBlood = _bossBlood;
        bossBlood.UpdateLifeBar(1);
        // PlayTime at this moment is the baseline; bossBlood is set before the object is activated
        // because Update uses it.
        goldLevel_LastPlayTime = BattleScene.Instance.PlayTime;
        BattleUIController.Instance.questInfo.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
}
