/*
 * Offers the partner gift for purchase: gift record 12 names a hero, and the dialog opens only if
 * the player does not own that hero yet.
 */
using UnityEngine;
using Broadcast;

public class PartnerGiftButton : MonoBehaviour
{
    public int heroId;
    public int index;
    public void OnClick()
    {
        GiftData giftData = DataManager.GiftDatas.GetObject(12);

        // heroId is updated on every click, even when the hero is already owned.
        heroId = giftData.Gift1ExtraData;
        if (Util.IsHaveHero(giftData.Gift1ExtraData))
        {
            return;
        }
        
        GiftControler.Instance.ShowGiftDialog(giftData, BuyGiftSuccess, BuyGiftFail);
        // Reports the click, passing the gift's id field in a one-element array.
        CollectInfoManager.Click_GiftIAP_BattleRole(new string[] { giftData.TalkingDataID });
    }

    private void BuyGiftSuccess()
    {
        Debug.Log("BuyPartnerGiftSuccess");
    }

    private void BuyGiftFail()
    {

    }
}
