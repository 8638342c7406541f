/*
 * Holds the game's fixed display text and its combo colours. GemsNotEnough takes the gold amount
 * as {0} and the gem amount as {1}, which is how ShowBuyGemsDialog fills it.
 */
using UnityEngine;

public class GlobalText
{
	public const string BigWheelNotOpened = "转盘尚未开启，请先通过更多关卡";
	public const string EndlessNotOpened = "无尽模式尚未开启，请先通过更多关卡";
	public const string BigWheelNoTimes = "今天的抽奖次数已用完";
	public const string ConnectFail = "连接服务器失败，请稍后再试";
	public const string GemsNotEnough = "金币或紫星不足（需要金币{0}，紫星{1}），去购买紫星吧";
	public const string TipGirlLottery1 = "运气不错哦！";
	public const string TipGirlLottery2 = "哇，是稀有奖励！";
	public const string TipGirlLottery3 = "传说奖励！太厉害了！";
	public static readonly string[] TipCombo1 = { "连击不错！", "继续保持！" };
	public const string TipCombo2 = "连击越来越厉害了！";
	public const string TipCombo3 = "无人能挡的连击！";
	public const string TipBoss = "强大的首领来了，小心！";
	/// <summary>
	/// Two placeholders: 3 and 10 give "3/10".
	/// </summary>
	public const string LevelText = "{0}/{1}";
	/// <summary>
	/// The top and bottom colour arrays each hold three entries.
	/// </summary>
	public static readonly Color[] ComboTopColor = { new Color (1, 1, 1), new Color (1, 0.9f, 0.3f), new Color (1, 0.5f, 0.2f) };
	public static readonly Color[] ComboBottomColor = { new Color (0.6f, 0.8f, 1), new Color (1, 0.6f, 0), new Color (1, 0.1f, 0.1f) };
}
