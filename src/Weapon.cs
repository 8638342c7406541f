using UnityEngine;

public class Weapon : MonoBehaviour
{
    public UI2DSprite icon;

    /// <summary>Shows that weapon on the icon.</summary>
    public void updateUI(WeaponData weaponData, Transform owner)
    {
        icon.sprite2D = Resources.Load<Sprite>("Icons/Weapon" + weaponData.Id);
    }
}
