using System;
using Billing;

/// <summary>
/// Sells a gift through the store; when it is paid the gift's hero is granted.
/// </summary>
public class GiftControler
{
    public static readonly GiftControler Instance = new GiftControler();

    public void ShowGiftDialog(GiftData gift, Action success, Action fail)
    {
        Store.Buy(gift.TalkingDataID, () =>
        {
            Util.GetItem(Item_Type.Character, gift.Gift1ExtraData, 1, false, HudType.None, true);
            success();
        }, error => fail());
    }
}
