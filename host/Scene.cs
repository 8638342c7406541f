// The host's scene: what the Unity editor would hold. It builds the objects and prefabs that the scripts in
// src/ expect and sets the values a designer sets in the inspector. No game logic lives here.
using System;
using System.Linq;
using Broadcast;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
	/// <summary>Starts anew: the old scene and the saved state go, then the scene loads and runs its first frame.</summary>
	public static void Build ()
	{
		// Each old root is destroyed so that a second Build starts from an empty scene.
		foreach (var root in Loop.Roots)
		{
			Object.Destroy (root);
		}
		// GameRunningData reads PlayerPrefs, so clearing them resets every saved value to its
		// default.
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		// Fresh ServerLogic and PoolManager instances replace any left from an earlier Build.
		ServerLogic.Instance = new ServerLogic ();
		PoolManager.Instance = new PoolManager ();
		// Registers each prefab path with Resources, so that later Resources.Load calls from the
		// scripts get these objects.
		Prefabs ();

		var ui = new GameObject ("UI Root");
		// The root stays inactive while it is built, so that, as in Unity, the scripts wake only
		// after every field below is set, when Build activates it at the end.
		ui.SetActive (false);
		// NGUI's root scales the screen's height to two world units.
		ui.transform.localScale = Vector3.one * (2f / Screen.height);
		var camera = Add<Camera> ("UICamera", ui.transform);
		camera.gameObject.AddComponent<UICamera> ();
		// Find searches the scene for the GameUI object just added, so Title becomes its child and
		// the controller's title.
		Add<GameUIControler> ("GameUI", ui.transform).title = Add<UILabel> ("Title", Find ("GameUI").transform);
		Add<HudManager> ("Hud", ui.transform);
		var audio = Add<AudioManager> ("Audio", ui.transform);
		audio.soundSource = Add<AudioSource> ("Sound", audio.transform);
		audio.musicSource = Add<AudioSource> ("Music", audio.transform);

		var battleUI = Add<BattleUIController> ("BattleUI", ui.transform);
		battleUI.uiCamera = camera;
		battleUI.questInfo = Add<UILabel> ("QuestInfo", battleUI.transform).transform;
		var combo = Add<Combo> ("Combo", battleUI.transform);
		combo.Bg = Add<TweenScale> ("Bg", combo.transform).gameObject;
		// The combo background's tween grows it to 1.2 times its size.
		combo.Bg.GetComponent<TweenScale> ().to = Vector3.one * 1.2f;
		combo.Number = Add<UILabel> ("Number", combo.Bg.transform);
		combo.Number.gameObject.AddComponent<TweenScale> ();
		// LianJi gets the children 0, 1 and 2.
		combo.LianJi = Children (Add<Transform> ("LianJi", combo.Bg.transform), 0, 2);
		Add<ScoreCount> ("Score", battleUI.transform).Number = Add<UILabel> ("Number", Find ("Score").transform);
		var damage = Add<Effect_Damaged> ("DamageEffect", battleUI.transform);
		damage._damageEffect = Add<Transform> ("Damage", damage.transform).gameObject;
		// RandomBlood gets the four marks 0 to 3.
		Children (Add<Transform> ("RandomBlood", damage._damageEffect.transform), 0, 3);
		var bossBlood = Bar<LifeBar> ("BossBlood", battleUI.transform);
		// The boss bar and its shadow bar are siblings, and each gets its own Life child through
		// Bar.
		bossBlood.subsidiaryLifebar = Bar<LifeBar> ("BossBloodShadow", battleUI.transform);
		var heroBlood = Bar<HeroLifeBar> ("HeroBlood", battleUI.transform);
		heroBlood.lifeui = Add<UI2DSprite> ("Fill", heroBlood.transform);
		heroBlood.lifeText = Add<UILabel> ("Text", heroBlood.transform);
		Add<GoldLevel_ExtraTime> ("GoldTime", battleUI.transform).Number = Add<UILabel> ("Number", Find ("GoldTime").transform);

		var joystick = Add<VirtualJoystick> ("Joystick", battleUI.transform);
		// Joystick position in the UI root's units, left of and below the centre.
		joystick.transform.localPosition = new Vector3 (-450, -200, 0);
		joystick.gameObject.AddComponent<UI2DSprite> ();
		joystick._camera = camera;
		joystick.knob = Add<UI2DSprite> ("Knob", joystick.transform).gameObject;
		joystick.knobMoveScale = 60;
		joystick.deadX = joystick.deadY = 0.2f;
		joystick.PressSprite = Sprite ("Joystick/Press");
		joystick.ReleaseSprite = Sprite ("Joystick/Release");
		// The extra type puts a UI2DSprite on the button object itself, next to the RollButton.
		var roll = Add<RollButton> ("Roll", battleUI.transform, typeof (UI2DSprite));
		roll.rollButtonMask = Add<UI2DSprite> ("Mask", roll.transform);
		roll.percent = Add<UILabel> ("Percent", roll.transform);
		roll.roll = Sprite ("Button/Roll");
		roll.sprint = Sprite ("Button/Sprint");
		var fire = Add<FireButton> ("Fire", battleUI.transform, typeof (UI2DSprite));
		fire.axisName = "Fire1";
		fire.buttonMode = true;
		fire.rollButton = roll;
		fire.PressSprite = Sprite ("Button/FirePress");
		fire.ReleaseSprite = Sprite ("Button/Fire");
		// The Skill button gets only its axis name, with no sprite and no button mode.
		Add<FireButton> ("Skill", battleUI.transform).axisName = "Skill";
		var dao = Add<DaoButton> ("Dao", battleUI.transform, typeof (UI2DSprite));
		dao.axisName = "Dao";
		dao.buttonMode = true;
		dao.lockMask = Add<Transform> ("Lock", dao.transform).gameObject;
		// The lock mask starts hidden.
		dao.lockMask.SetActive (false);
		dao.lightRoot = Add<Transform> ("Light", dao.transform).gameObject;
		Add<PartnerGiftButton> ("PartnerGift", battleUI.transform);

		var battle = new GameObject ("Battle");
		// The battle root is built inactive for the same reason as the UI root.
		battle.SetActive (false);
		var scene = battle.AddComponent<BattleScene> ();
		// Level id 2 with an escape quest, and below, a hero of type 100 with auto battle and an
		// enemy of type 1.
		scene.levelData.Id = 2;
		scene.quest.objectives = new QuestObjective_Escape ();
		scene.hero = Add<Hero> ("Hero", battle.transform, typeof (BoxCollider2D));
		scene.hero.type = 100;
		scene.hero.autoBattle = true;
		Add<Character> ("Enemy", battle.transform, typeof (BoxCollider2D)).type = 1;
		Add<CompleteAircraft> ("Aircraft", battle.transform, typeof (BoxCollider2D));

		// The battle is activated before the UI, and then one frame of 1/30 s runs.
		battle.SetActive (true);
		ui.SetActive (true);
		Loop.Frame (1 / 30f);
	}

	private static void Prefabs ()
	{
		Prefab<BaseWin> ("Prefabs/Hud/PanelMain");
		Prefab<BaseWin> ("Prefabs/Hud/PanelEndLess");
		var simple = Prefab<SimpleDialog> ("Prefabs/Hud/PanelSimpleDialog");
		simple.tips = Add<UILabel> ("Tips", simple.transform);
		var dialog = Prefab<DialogUIControl> ("Prefabs/Hud/PanelDialog");
		dialog.content = Add<UILabel> ("Content", dialog.transform);

		var center = Prefab<ActiveCenterUIControler> ("Prefabs/Hud/PanelActiveCenter");
		center.activityRoot = Add<Transform> ("Pages", center.transform);
		center.Tips = Children (Add<Transform> ("Tips", center.transform), 0, 3);
		center.leftButton = Add<Transform> ("Left", center.transform);
		center.rightButton = Add<Transform> ("Right", center.transform);
		// Resources.Load returns the object that Prefab just registered, so Picture becomes a
		// child of that prefab.
		Prefab<ActiveCenterItem> (PoolManager.ActivityScrollViewFilePath).picture = Add<UI2DSprite> ("Picture", Resources.Load<GameObject> (PoolManager.ActivityScrollViewFilePath).transform);
		Prefab<ActiveCenterItem> (PoolManager.Activity2ScrollViewFilePath);

		// The item view: a child per item type, each with its quality marks and what its type shows.
		var itemView = Prefab<Transform> ("Prefabs/UI/ItemView");
		foreach (var type in new[] { "SlotGold", "SlotGem", "SlotExp", "SlotCharacter", "SlotWeapon", "SlotCharacterFragment", "SlotWeaponFragment" })
		{
			var slot = Add<UILabel> (type, itemView).transform;
			// Each slot gets quality marks 1 to 5.
			Children (Add<Transform> ("Quality", slot), 1, 5);
			// StartsWith also matches the fragment types, so four of the seven slots get a Root.
			if (type.StartsWith ("SlotCharacter") || type.StartsWith ("SlotWeapon"))
			{
				Add<Transform> ("Root", slot);
			}
			if (type.EndsWith ("Fragment"))
			{
				Add<UILabel> ("Text", slot);
			}
		}
		// Only SlotWeaponFragment gets Which, with the marks 0 to 4.
		Children (Add<Transform> ("Which", itemView.Find ("SlotWeaponFragment")), 0, 4);
		// Hero and hero-fragment slot rows each register a head prefab, and a fragment's ExtraData
		// is mapped to its base hero id first.
		foreach (var hero in DataManager.SlotDatas.Objects.Where (s => s.Type == (int)Item_Type.Character || s.Type == (int)Item_Type.CharacterFragment))
		{
			int id = hero.Type == (int)Item_Type.Character ? hero.ExtraData : FragmentUtils.GetFragmentBaseID (hero.ExtraData);
			Prefab<UI2DSprite> (DataManager.GetBaseHeroData (id).PrefabHeadPath).sprite2D = Sprite ("Head/" + id);
		}
		foreach (var weapon in DataManager.SlotDatas.Objects.Where (s => s.Type == (int)Item_Type.Weapon || s.Type == (int)Item_Type.WeaponFragment))
		{
			int id = weapon.Type == (int)Item_Type.Weapon ? weapon.ExtraData : FragmentUtils.GetFragmentBaseID (weapon.ExtraData);
			// Weapon rows are handled the same way, giving each icon prefab a UI2DSprite as its
			// icon.
			var icon = Prefab<Weapon> (DataManager.GetBaseWeaponData (id).IconPrefab);
			icon.icon = icon.gameObject.AddComponent<UI2DSprite> ();
		}
		Prefab<Transform> (PoolManager.GETAnimFilePath);
		Prefab<Warning> (PoolManager.WarningFilePath);

		var card = Prefab<EndSlotUI> ("Prefabs/UI/EndSlot");
		card.spriteBg = card.gameObject.AddComponent<UI2DSprite> ();
		// Five quality backgrounds, Card/Quality1 to Card/Quality5, at indices 0 to 4.
		card.qualitiesBg = Enumerable.Range (1, 5).Select (q => Sprite ("Card/Quality" + q)).ToArray ();
		card.qualityLight = Children (Add<Transform> ("Light", card.transform), 1, 5);
		card.root = Add<Transform> ("Item", card.transform);
		// The card and the big-wheel item share one item view prefab.
		card.item_Transform = itemView;
		var result = Prefab<PanelSlotResaultControler> ("Prefabs/Hud/PanelSlotResult");
		result.grid = Add<Transform> ("Grid", result.transform);
		// The result panel makes its cards from the EndSlot prefab.
		result.cardPrefab = card.gameObject;

		Prefab<ItemUIShow> (PoolManager.BigWheelItemFilePath).item_Transform = itemView;
		var wheelWin = Prefab<BigWheelUIControler> ("Prefabs/Hud/PanelBig_Wheel");
		var wheel = wheelWin.mainSlot = Add<BigWheel> ("Wheel", wheelWin.transform, typeof (AudioSource));
		// The AudioSource comes from the extra type passed to Add, on the wheel object itself.
		wheel.audioSource = wheel.GetComponent<AudioSource> ();
		// Eight items spaced 200 apart, with a scroll speed scale of 720.
		wheel.item_Space = 200;
		wheel.itemCount = 8;
		wheel.scrollSpeedScale = 720;
		wheel.Slot_Root = Add<Transform> ("Slots", wheel.transform);
		wheel.TurnRoot = Add<Transform> ("TurnRoot", wheel.transform);
		wheel.timesUI = Add<Transform> ("Times", wheel.transform);
		wheel.lotterysUI = Add<UILabel> ("Lotterys", wheel.transform);
		wheel.OneSlotCost = Add<UILabel> ("OneCost", wheel.transform);
		wheel.TenSlotCost = Add<UILabel> ("TenCost", wheel.transform);
	}

	/// <summary>A scene object by path: its name anywhere in the scene, active or not, then child names after '/'.</summary>
	public static GameObject Find (string path)
	{
		string[] names = path.Split ('/');
		// The first segment is searched by name anywhere under each root, and the first root with
		// a match wins. For example, "GameUI/Title" finds GameUI at any depth, then its direct
		// child Title.
		Transform found = Loop.Roots.Select (r => Search (r.transform, names[0])).FirstOrDefault (t => t != null);
		// The loop stops at the first missing segment, so the result is null.
		for (int i = 1; i < names.Length && found != null; i++)
		{
			found = found.Find (names[i]);
		}
		return found == null ? null : found.gameObject;
	}

	private static Transform Search (Transform t, string name)
	{
		// The search is depth first: a node is checked before its children, and children are
		// checked in order.
		if (t.name == name)
		{
			return t;
		}
		for (int i = 0; i < t.childCount; i++)
		{
			Transform found = Search (t.GetChild (i), name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>A new object under parent, with a T and the other components given.</summary>
	private static T Add<T> (string name, Transform parent, params Type[] more) where T : Component
	{
		var go = new GameObject (name);
		go.transform.parent = parent;
		foreach (var type in more)
		{
			go.AddComponent (type);
		}
		// An extra type that already is a T is reused instead of adding a second one.
		// Add<Transform> returns the new object's own transform, since every GameObject has one.
		return go.GetComponent<T> () ?? go.AddComponent<T> ();
	}

	private static T Prefab<T> (string path) where T : Component
	{
		// The object is named after the last path segment, so "Prefabs/Hud/PanelMain" gives
		// "PanelMain". It has no parent.
		var go = new GameObject (path.Substring (path.LastIndexOf ('/') + 1));
		Resources.Register (path, go);
		return go.GetComponent<T> () ?? go.AddComponent<T> ();
	}

	private static T Bar<T> (string name, Transform parent) where T : LifeBar
	{
		var bar = Add<T> (name, parent);
		// Every bar gets a Life child.
		bar.life = Add<Transform> ("Life", bar.transform);
		return bar;
	}

	/// <summary>Children named first..last, the marks that SetChildActive picks from.</summary>
	private static Transform Children (Transform parent, int first, int last)
	{
		// Both ends are inclusive: 1 and 5 give the five children "1" to "5".
		for (int i = first; i <= last; i++)
		{
			Add<Transform> (i.ToString (), parent);
		}
		return parent;
	}

	private static Sprite Sprite (string path)
	{
		// "Joystick/Press" loads "Sprites/Joystick/Press".
		return Resources.Load<Sprite> ("Sprites/" + path);
	}
}
