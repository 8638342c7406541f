/*
 * Boss warning that pauses the game while shown. ShowWarning borrows it from the pool and calls
 * WarningStart, which saves the current time scale and sets it to 0. WarningFinish restores that
 * scale, returns the object to the pool and, from level 2 on, shows a boss tip. WarningFinish must
 * follow WarningStart, since timeBefore is set only there.
 */
using UnityEngine;
using Broadcast;

public class Warning : MonoBehaviour
{
    private float timeBefore;

    public void WarningStart()
    {
        this.gameObject.SetActive(true);
        transform.parent = BattleUIController.Instance.uiCamera.transform.parent; //让警告picNode脱离物体树
        // Reset after reparenting so the warning sits centred at normal size under its new parent.
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        AudioManager.PlaySound(AudioManager.warningFilePath, 0.1f, 1);
        timeBefore = TimeManager.GetTimeScale();
        TimeManager.SetTimeScale(0);
    }

    public void WarningFinish()
    {
        TimeManager.SetTimeScale(timeBefore);
        PoolManager.Instance.ReturnResource(PoolManager.WarningFilePath, gameObject);

        if (BattleScene.Instance.levelData.Id >= 2) // 教学关不提示
        {
            BroadcastMsg.Instance.Broadcast<string>(MSG_HUD.SHOW_GIRL_TIP.ToString(),
                  GlobalText.TipBoss);
        }
    }

    public static void ShowWarning()
    {
        // Skips when time is already stopped, so a second warning cannot save 0 as the scale to
        // restore.
        if (TimeManager.GetTimeScale() == 0)
        {
            return;
        }
        GameObject warningGo = PoolManager.Instance.BorrowResource(PoolManager.WarningFilePath);
        warningGo.GetComponent<Warning>().WarningStart();
    }
}
