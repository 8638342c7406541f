/*
 * End-of-level reward slots that flip over to reveal an item. EndItem turns a SlotData into a UI
 * entry: it instantiates a template, shows the child for the item type and fills in count, name,
 * icon and quality. EndSlotUI holds one slot. Init sets its quality background, and TweenFlop
 * turns the slot edge-on, swaps its content and turns it back. SlotResault uses that flip to
 * reveal the item and grants it to the player at once, and DeletChild empties the slot for reuse.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndItem : ItemUIData
{
    public EndItem(SlotData s): base(s) { }

    public EndItem(Item_Type type, int extraData, int num, int quality, float probability, string text)
        : base(type, extraData, num, quality, probability, text) { }

    public override Transform InitUI(Transform item_Transform, Transform parent, int pos)
    {
        // Removes whatever the parent showed before, so each call replaces the previous entry.
        parent.DestroyAllChild();
        Transform itemT = Object.Instantiate(item_Transform);
        itemT.parent = parent;
        // pos sets only the local y offset; scale and rotation are reset so the copy does not
        // inherit the template's transform.
        itemT.localPosition = new Vector3(0, pos, 0);
        itemT.localScale = Vector3.one;
        itemT.localRotation = Quaternion.identity;
        itemT.name = "EndSlotItem";

        string childName = string.Empty;
        switch (this.Type)
        {
            case Item_Type.Gold:
                childName = "SlotGold";
                break;
            case Item_Type.Gem:
                childName = "SlotGem";
                break;
            case Item_Type.CharacterFragment:
                childName = "SlotCharacterFragment";
                break;
            case Item_Type.WeaponFragment:
                childName = "SlotWeaponFragment";
                break;
            case Item_Type.Character:
                childName = "SlotCharacter";
                break;
            case Item_Type.Weapon:
                childName = "SlotWeapon";
                break;
            case Item_Type.Experience:
                childName = "SlotExp";
                break;
            // Unknown types log a warning and fall back to the gold layout instead of leaving the
            // entry empty.
            default:
                Debug.LogWarning("UnKnown Slot Type:" + Type);
                childName = "SlotGold";
                break;
        }
        Transform itemRoot = itemT.SetChildActive(childName);
        UILabel spriteNumber = itemRoot.GetComponent<UILabel>();
        // The count is the default caption; the cases below replace it with a name for fragments,
        // characters and weapons.
        spriteNumber.text = "X" + Num;

        switch (this.Type)
        {
            case Item_Type.CharacterFragment:
                // A fragment's ExtraData goes through GetFragmentBaseID to get the id for the hero
                // lookup, while the Character case uses ExtraData directly.
                int heroID = FragmentUtils.GetFragmentBaseID(this.ExtraData);
                HeroData hData = DataManager.GetBaseHeroData(heroID);
                GameObject heroHeadGo = PoolManager.Instance.BorrowResource(hData.PrefabHeadPath);
                // The pooled head prefab is parented under the entry's Root child.
                itemRoot.FindChild("Root").AttachChild(heroHeadGo.transform, true);
                heroHeadGo.transform.localScale = Vector3.one;
                UI2DSprite[] heroHeadSprites = heroHeadGo.GetComponentsInChildren<UI2DSprite>();
                // Raising every sprite's depth by 20 draws the icon over the slot's own sprites.
                for (int j = 0; j < heroHeadSprites.Length; j++)
                {
                    heroHeadSprites[j].depth += 20;
                }

                spriteNumber.text = hData.Name;
                // For fragments, the name goes in the main label and the count moves to the Text
                // child.
                itemRoot.FindChild("Text").GetComponent<UILabel>().text = "碎片X" + Num;
                break;
            case Item_Type.WeaponFragment:
                int weaponID = FragmentUtils.GetFragmentBaseID(this.ExtraData);
                WeaponData wData = DataManager.GetBaseWeaponData(weaponID);
                GameObject weaponHeadGo = PoolManager.Instance.BorrowResource(wData.IconPrefab);
                itemRoot.FindChild("Root").AttachChild(weaponHeadGo.transform, true);
                weaponHeadGo.GetComponent<Weapon>().updateUI(wData, null);
                UI2DSprite[] weaponSprites = weaponHeadGo.GetComponentsInChildren<UI2DSprite>();
                for (int j = 0; j < weaponSprites.Length; j++)
                {
                    weaponSprites[j].depth += 20;
                }

                // Weapon fragments also show which piece they are, picked from the Which child by
                // the value from GetWhichFragment.
                Transform which = itemRoot.FindChild("Which");
                which.SetChildActive(FragmentUtils.GetWhichFragment(this.ExtraData).ToString());
                spriteNumber.text = wData.Name;
                itemRoot.FindChild("Text").GetComponent<UILabel>().text = "碎片X" + Num;
                break;
            case Item_Type.Character:
                HeroData hData1 = DataManager.GetBaseHeroData(this.ExtraData);
                GameObject heroHeadGo1 = PoolManager.Instance.BorrowResource(hData1.PrefabHeadPath);
                itemRoot.FindChild("Root").AttachChild(heroHeadGo1.transform, true);
                heroHeadGo1.transform.localScale = Vector3.one;
                UI2DSprite[] heroHeadSprites1 = heroHeadGo1.GetComponentsInChildren<UI2DSprite>();
                for (int j = 0; j < heroHeadSprites1.Length; j++)
                {
                    heroHeadSprites1[j].depth += 20;
                }

                spriteNumber.text = hData1.Name;
                break;
            case Item_Type.Weapon:
                WeaponData wData1 = DataManager.GetBaseWeaponData(this.ExtraData);
                GameObject weaponHeadGo1 = PoolManager.Instance.BorrowResource(wData1.IconPrefab);
                itemRoot.FindChild("Root").AttachChild(weaponHeadGo1.transform, true);
                weaponHeadGo1.GetComponent<Weapon>().updateUI(wData1, null);
                UI2DSprite[] weaponSprites1 = weaponHeadGo1.GetComponentsInChildren<UI2DSprite>();
                for (int j = 0; j < weaponSprites1.Length; j++)
                {
                    weaponSprites1[j].depth += 20;
                }

                spriteNumber.text = wData1.Name;
                break;
        }

        // The quality child is picked by the quality number as a string.
        itemRoot.FindChild("Quality").SetChildActive(Quality.ToString());
        return itemT;
    }
}

public class EndSlotUI : MonoBehaviour
{
    private SlotData _slotData;
    public bool isUse = false;

    public Transform root;
    public Transform qualityLight;
    public Transform item_Transform;
    public Sprite[] qualitiesBg;
    public UI2DSprite spriteBg;

    public bool ScaleIng = false;

    public SlotData slotData
    {
        get
        {
            return _slotData;
        }

        set
        {
            this._slotData = value;
        }
    }

    /// <summary>
    /// Falls back to its own transform when no root was assigned; DeletChild repeats this in case
    /// it runs before Start.
    /// </summary>
    void Start()
    {
        isUse = false;
        if (root == null)
        {
            root = this.transform;
        }
    }

    public void Init(SlotData slotData)
    {
        this._slotData = slotData;
        // A null slot returns after clearing the stored data, so the old background and light stay
        // in place.
        if (_slotData == null)
        {
            return;
        }
        if (spriteBg != null)
        {
            // Quality is 1-based here: quality 1 uses qualitiesBg[0], so the array needs one
            // sprite per quality.
            spriteBg.sprite2D = qualitiesBg[slotData.Quality - 1];
        }
        if (qualityLight != null)
        {
            qualityLight.SetChildActive(slotData.Quality.ToString());
        }
    }

    /// <summary>
    /// Reached only through TweenFlop, which runs it while the slot is edge-on.
    /// </summary>
    private void InitUI()
    {
        if (_slotData == null)
        {
            return;
        }
        EndItem itemData = new EndItem(_slotData);
        itemData.InitUI(item_Transform, root, 0);
    }

    /// <summary>
    /// Flip speed in degrees per second.
    /// </summary>
    private float speed = 800f;

    /// <summary>
    /// Turns root from 0 to 90 degrees around Y, runs the named step while the slot is edge-on and
    /// invisible, then turns it back to 0. Time comes from RealTime, so the flip still runs when
    /// the time scale changes. At 60 fps each frame turns about 13 degrees, so each half takes
    /// about 7 frames.
    /// </summary>
    public IEnumerator TweenFlop(string methodName, SlotData slotData = null)
    {
        // The passed data replaces the stored data, so a flop started without data, as for
        // "DeletChild", leaves _slotData null.
        this._slotData = slotData;
        float angle = 0f;
        while (angle < 90)
        {
            root.localEulerAngles = new Vector3(0, angle, 0);
            angle += RealTime.deltaTime * speed;
            yield return null;
        }
        // Any other name only flips the slot.
        if (methodName.Equals("InitUI"))
        {
            InitUI();
        }
        else if (methodName.Equals("DeletChild"))
        {
            DeletChild();
        }
        // Snaps to exactly 90 because the first loop can overshoot.
        angle = 90;
        while (angle > 0)
        {
            root.localEulerAngles = new Vector3(0, angle, 0);
            angle -= RealTime.deltaTime * speed;
            yield return null;
        }
        // Snaps to 0 because the last step can overshoot below zero.
        root.localEulerAngles = new Vector3(0, 0, 0);
    }

    public void DeletChild()
    {
        if (root == null)
        {
            root = this.transform;
        }
        root.DestroyAllChild();
        isUse = false;
        // The GET animation that SlotResault attaches is removed separately by name.
        transform.DestroyChild("GETAnim");
    }

    public void SlotResault()
    {
        if (_slotData == null)
        {
            return;
        }
        // Only the reveal starts here; the next lines grant the item at once, before the flip
        // finishes.
        StartCoroutine(TweenFlop("InitUI", _slotData));
        isUse = true;
        EndItem itemData = new EndItem(_slotData);
        Util.GetItem(itemData.Type, itemData.ExtraData, itemData.Num, false, HudType.None, true);
        AudioManager.PlaySound(AudioManager.OpenFilePath, 0.1f, 1);

        // Borrowed from the pool and attached to this transform, not to root.
        Transform tr = PoolManager.Instance.BorrowResource(PoolManager.GETAnimFilePath).transform;
        transform.AttachChild(tr, true);
    }
}
