// The host's part, not the game's code: builds the scene "Main" in code, with the objects, names,
// prefabs and Inspector values that the Unity editor's scene would hold. Art is left out: the
// materials, clips and images are blank placeholders.
using System;
using System.Linq;
using IndigoBunting.SocialSharing;
using UnityEngine;
using UnityEngine.UI;

public static class MainScene
{
	/// <summary>The radius of the ring round the tube's axis that the ship and the planets sit on.</summary>
	public const float ring = 10;

	static GameObject prefabs;
	static AirshipFactory.AirshipEntry[] airships;
	static GalaxyEntry[] galaxies;
	static GameObject[] planetBlocks;

	/// <summary>The angle round the tube's axis, 0 to 360 degrees; D turns the ship to larger angles.</summary>
	public static float Angle(Vector3 p)
	{
		// Atan2 gives -180 to 180 degrees; adding 360 and taking the remainder maps that onto 0 to
		// 360, and z is ignored. For example, (0, -10) gives -90 + 360 = 270, and (0, 10) gives
		// 450 % 360 = 90.
		return (MathF.Atan2(p.y, p.x) * 180 / MathF.PI + 360) % 360;
	}

	public static void Build()
	{
		// The prefab holder survives scene loads, so the templates are made on the first Build
		// only. The scene objects below are made anew on every call.
		if (prefabs == null)
			BuildPrefabs();

		// On a reload, SingletonHub's Awake destroys this second hub. The values set on it below
		// then go with it, and the first hub keeps its own.
		var hub = New("SingletonHub", null, typeof(SingletonHub), typeof(Game), typeof(RollyVortexGameDelegate), typeof(GalaxyHub),
			typeof(SkyboxRotator), typeof(AudioManager), typeof(AudioSource), typeof(AirshipWarehouse), typeof(WormholeStore),
			typeof(StoreProductProvider), typeof(AdManager));
		// With no galaxy name selected, GalaxyHub.SelectedGalaxy falls back to galaxies[0], which
		// is MilkyWay here.
		hub.GetComponent<GalaxyHub>().galaxies = galaxies;
		var products = hub.GetComponent<StoreProductProvider>();
		products.category = StoreProduct.Category.Airship;
		// Each pid is "airship." plus the lowercased model id; for example, "Swift" gives
		// "airship.swift". Falcon and Ghost get no product. Nova is the only one with a nonzero
		// limitedLevel and Comet the only one with a limitedDate.
		products.products = new[] {
			Product("Swift", StoreProduct.PriceType.Money, 15),
			Product("Titan", StoreProduct.PriceType.Money, 60),
			Product("Phantom", StoreProduct.PriceType.VideoRewardAD, 1),
			Product("Nova", StoreProduct.PriceType.Money, 10, 3),
			Product("Comet", StoreProduct.PriceType.Money, 10, 0, new DateTime(2099, 1, 1)) };
		hub.GetComponent<WormholeStore>().productProviders = new[] { products };
		// As a child of the hub, the factory lives and dies with it across loads. defaultModelId
		// names the Falcon entry built in BuildPrefabs.
		var factory = New("AirshipFactory", hub.transform, typeof(AirshipFactory)).GetComponent<AirshipFactory>();
		factory.defaultModelId = "Falcon";
		factory.aireships = airships;

		// Both movers are switched off at first, so neither moves until something enables its
		// MovingGameItem. The game controller holds both in movingWithPlayer.
		var road = New("PipeRoadController", null, typeof(PipeRoadController), typeof(MovingGameItem)).GetComponent<MovingGameItem>();
		var generator = New("PlanetGenerator", null, typeof(PlanetGenerator), typeof(MovingGameItem)).GetComponent<MovingGameItem>();
		// The generator starts 300 units ahead along z.
		generator.transform.position = new Vector3(0, 0, 300);
		generator.GetComponent<PlanetGenerator>().planetPrefabs = planetBlocks;
		road.enabled = generator.enabled = false;
		New("GameController", null, typeof(GameController), typeof(MainGameController)).GetComponent<MainGameController>().movingWithPlayer = new[] { road, generator };

		var ui = New("UI", null, typeof(RectTransform));
		// Of all the panels, only StartPanel starts active.
		var start = Panel<StartPanel>("StartPanel", ui, true);
		start.gameObject.AddComponent<Animator>().AddClip("HidePanel", 0.5f, "OnHidePanelCompleted");
		// Program's click command finds buttons by object name among active objects, which is why
		// every button name here is distinct, such as SettingClose, AirshipClose and GalaxyClose.
		Click("Start", start, start.OnClickStart);
		Click("Setting", start, start.OnClickSetting);
		Click("Airship", start, start.OnClickAirship);
		Click("Galaxy", start, start.OnClickGalaxy);

		var setting = Panel<SettingPanel>("SettingPanel", ui, false);
		setting.gameObject.AddComponent<Animator>().AddClip("ClosePanel", 0.5f, "OnClosed");
		setting.gameObject.AddComponent<SocialSharing>();
		setting.shareImage = new Texture2D();
		// The On and Off images sit under the sound button, and soundButtonImage points at the
		// button's transform, which holds both.
		var sound = Click("Sound", setting, setting.OnClickSound);
		Picture("On", sound);
		Picture("Off", sound);
		setting.soundButtonImage = sound.transform;
		setting.voteButton = Click("Vote", setting, setting.OnClickVote);
		setting.shareButton = Click("Share", setting, setting.OnClickShare);
		setting.closeButton = Click("SettingClose", setting, setting.OnClickClose);

		var shop = Panel<SelectAirshipPanel>("SelectAirshipPanel", ui, false);
		// There is one item per airship model, plus one for ShipModelItem.unlockLaterModelId. That
		// makes seven ships and eight items. Each item object is named after its id, so "click
		// Swift" reaches it.
		foreach (var id in airships.Select(a => a.modelId).Append(ShipModelItem.unlockLaterModelId))
		{
			var item = Widget(id, shop, typeof(ShipModelItem), typeof(Button)).GetComponent<ShipModelItem>();
			item.modelId = id;
			item.GetComponent<Button>().onClick.AddListener(item.OnClicked);
			// Border, AD and Price repeat under every item, so a lookup by one of these names
			// alone cannot pick out a given item.
			item.seletedBorder = Picture("Border", item);
			item.adLabel = Picture("AD", item);
			item.priceView = Label("Price", item);
		}
		shop.flyButton = Click("Fly", shop, shop.OnClickFly);
		// With withText set, the button gets a child Text named "Text" to carry its caption.
		shop.purchaseButton = Click("Purchase", shop, shop.OnClickPurchase, true);
		// ButtonClickEffect adds its listener in Awake, which for this button under the inactive
		// shop panel runs only once the panel is first shown. The listener reads effectClip at
		// click time.
		shop.purchaseButton.gameObject.AddComponent<ButtonClickEffect>().effectClip = new AudioClip { name = "Purchased" };
		shop.playVideoAdButton = Click("PlayAD", shop, shop.OnClickPlayAd, true);
		shop.tipsText = Label("Tips", shop);
		Click("AirshipClose", shop, shop.OnClickClose);

		var galaxyPanel = Panel<SelectGalaxyPanel>("SelectGalaxyPanel", ui, false);
		// An empty name stands for the extra item, whose object is named ComingSoon. An empty
		// galaxyName matches no entry in GalaxyHub.SelectedGalaxy, which then falls back to
		// galaxies[0].
		foreach (var name in galaxies.Select(g => g.name).Append(""))
		{
			var item = Widget(name == "" ? "ComingSoon" : name, galaxyPanel, typeof(GalaxyItem), typeof(Button)).GetComponent<GalaxyItem>();
			item.galaxyName = name;
			item.selectedBorder = Picture("Border", item);
			item.GetComponent<Button>().onClick.AddListener(item.OnClicked);
		}
		Click("GalaxyClose", galaxyPanel, galaxyPanel.OnClickClose);

		var tips = Panel<OperateTipsPanel>("OperateTipsPanel", ui, false);
		tips.gameObject.AddComponent<AudioSource>();
		// Only these two labels get text; the others start with null.
		Label("Mobile", tips, "Swipe to turn, touch to fire; a touch starts");
		Label("PC", tips, "A/D to turn, Space to fire; any key starts");

		var hud = Panel<HUDController>("HUD", ui, false);
		hud.expAdditionText = Label("Exp", hud);

		var pause = Panel<PausePanel>("PausePanel", ui, false);
		pause.pauseButton = Click("Pause", pause, pause.OnPauseClick);
		pause.resumeButton = Click("Resume", pause, pause.OnResumeClick);

		var over = Panel<GameOverPanel>("GameOverPanel", ui, false);
		over.gameObject.AddComponent<Animator>();
		over.gameObject.AddComponent<AudioSource>();
		over.expText = Label("EXP", over);
		over.playerExpText = Label("YourEXP", over);
		over.nextExpText = Label("NextEXP", over);
		over.rewardGotText = Label("Diamonds", over);
		over.replayButton = Click("Replay", over, over.OnClickReplay);
		over.rankButton = Click("Ranking", over, over.OnClickRanking);
		Click("Home", over, over.OnClickHome);
	}

	/// <summary>The prefabs are assets: built once an app run, under an inactive holder kept across loads.</summary>
	static void BuildPrefabs()
	{
		// The holder is switched off before any child is added, so every template is inactive in
		// the hierarchy and its Awake, Start and Update never run on the template itself.
		prefabs = New("Prefabs", null);
		prefabs.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(prefabs);
		// The arguments are speed along z, turn, gun count, damage per shot and range. For
		// example, Titan moves at 45, turns at 150 and has three guns, each doing 20 damage at
		// range 80.
		airships = new[] {
			Ship("Falcon", 50, 180, 1, 20, 100), Ship("Swift", 60, 220, 2, 15, 100), Ship("Titan", 45, 150, 3, 20, 80),
			Ship("Phantom", 70, 200, 1, 30, 120), Ship("Nova", 55, 240, 2, 20, 110), Ship("Comet", 80, 200, 1, 25, 150),
			Ship("Ghost", 65, 260, 2, 25, 100) };
		// PlanetSingle revolves at 15 degrees per second with one planet at angle 0. PlanetPair
		// stands still with planets at 0 and 180, on opposite sides of the tube.
		planetBlocks = new[] { Block("PlanetSingle", 15, 0), Block("PlanetPair", 0, 0, 180) };
		// Each Entry holds material, priority, reward range and health range. Lava, for example,
		// has priority 3, 1 to 3 diamonds and 20 to 40 health. Gold's ranges have equal ends, so
		// its reward is always 10 and its health 20.
		galaxies = new[] {
			Galaxy("MilkyWay", Entry("Lava", 3, 1, 3, 20, 40), Entry("Ice", 1, 4, 6, 40, 60), Entry("Gold", 0, 10, 10, 20, 20)),
			Galaxy("Andromeda", Entry("Crystal", 2, 2, 4, 30, 50), Entry("Moss", 1, 1, 2, 10, 20)) };
	}

	static AirshipFactory.AirshipEntry Ship(string id, float speed, float turn, int guns, int damage, float range)
	{
		var ship = New(id, prefabs.transform, typeof(PlayerController), typeof(PlayerMovement), typeof(Revolution), typeof(PlayerStatus),
			typeof(Animator), typeof(SphereCollider));
		var movement = ship.GetComponent<PlayerMovement>();
		movement.speed = new Vector3(0, 0, speed);
		movement.angleSpeedDegree = turn;
		var body = ship.GetComponent<SphereCollider>();
		body.isTrigger = true;
		// The body sits one ring radius below the axis, at (0, -10, 0), which Angle reads as 270
		// degrees. Main is put at the same spot because the ship's root stays on the axis, where
		// the angle means nothing.
		body.center = new Vector3(0, -ring, 0);
		body.radius = 1;
		New("Center", ship.transform);
		var main = New("Main", ship.transform);
		main.transform.localPosition = body.center;
		var gunHolder = New("Guns", main.transform);
		for (int i = 0; i < guns; ++i)
		{
			var gun = New("Gun", gunHolder.transform, typeof(PlayerShooting), typeof(LineRenderer), typeof(AudioSource)).GetComponent<PlayerShooting>();
			// The guns are spaced one unit apart, centred on Main. Three guns get x of -1, 0 and
			// 1, two get -0.5 and 0.5, and one gets 0. The 2f keeps the halving from rounding
			// down.
			gun.transform.localPosition = new Vector3(i - (guns - 1) / 2f, 0, 0);
			gun.damagePerShot = damage;
			gun.range = range;
		}
		New("Dead", ship.transform, typeof(AudioSource));
		return new AirshipFactory.AirshipEntry { modelId = id, prefab = ship };
	}

	static GameObject Block(string name, float angleSpeed, params float[] angles)
	{
		var block = New(name, prefabs.transform, typeof(PlanetBlockBase), typeof(Revolution));
		block.GetComponent<Revolution>().angleSpeed = angleSpeed;
		New("Center", block.transform);
		foreach (var angle in angles)
		{
			var planet = New("Planet", block.transform, typeof(SinglePlanet), typeof(PlanetHealth), typeof(SphereCollider), typeof(Animator));
			planet.tag = "Planet";
			planet.layer = LayerMask.NameToLayer("Shootable");
			// The planet starts at (0, -ring, 0) and is turned about the z axis by angle. Angle 0
			// keeps it at (0, -10, 0), 270 degrees by Angle; angle 180 moves it to (0, 10, 0), 90
			// degrees.
			planet.transform.localPosition = Quaternion.AngleAxis(angle, Vector3.forward) * new Vector3(0, -ring, 0);
			planet.GetComponent<SphereCollider>().radius = 3;
			New("Sphere", planet.transform, typeof(Renderer), typeof(Rotator));
			New("HitParticle", planet.transform, typeof(ParticleSystem));
			var reward = New("Reward", planet.transform, typeof(PlanetReward), typeof(SphereCollider), typeof(AudioSource));
			reward.tag = "PlanetReward";
			// At zero scale the reward is invisible, and its trigger sphere has no size either
			// until the scale is raised.
			reward.transform.localScale = Vector3.zero;
			reward.GetComponent<SphereCollider>().isTrigger = true;
			reward.GetComponent<SphereCollider>().radius = 3;
			reward.GetComponent<AudioSource>().clip = new AudioClip { name = "Diamond" };
		}
		return block;
	}

	static GalaxyEntry Galaxy(string name, params PlanetEntry[] entries)
	{
		// The pipe template is named after its galaxy, for example MilkyWayPipe.
		var pipe = New(name + "Pipe", prefabs.transform, typeof(BlackHolePipe));
		New("Center", pipe.transform);
		var trail = New("Trail", pipe.transform, typeof(TrailRenderer), typeof(Revolution));
		// The trail runs at ring + 2 = 12 from the axis, just outside the ring the ship and
		// planets use. At 90 degrees per second it goes round once every 4 seconds, leaving a
		// 2-second trail.
		trail.transform.localPosition = new Vector3(0, ring + 2, 0);
		trail.GetComponent<TrailRenderer>().time = 2;
		trail.GetComponent<Revolution>().angleSpeed = 90;
		// The galaxy object carries its sky material, named for example MilkyWaySky, its single
		// pipe template and its planet entries.
		var galaxy = New(name, prefabs.transform, typeof(Skybox), typeof(DefaultPipePrefabProvider), typeof(PlanetEntries), typeof(DefaultPlanetEntryProvider));
		galaxy.GetComponent<Skybox>().material = new Material(name + "Sky");
		galaxy.GetComponent<DefaultPipePrefabProvider>().prefabs = new[] { pipe };
		galaxy.GetComponent<PlanetEntries>().entries = entries;
		return new GalaxyEntry { name = name, prefab = galaxy };
	}

	static PlanetEntry Entry(string material, int priority, int rewardMin, int rewardMax, int healthMin, int healthMax)
	{
		return new PlanetEntry {
			planetMaterial = new Material(material), priority = priority,
			reward = new RangeInteger { start = rewardMin, end = rewardMax },
			health = new RangeInteger { start = healthMin, end = healthMax } };
	}

	/// <summary>
	/// Unlimited products keep limitedLevel 0 and limitedDate at default(DateTime).
	/// </summary>
	static StoreProduct Product(string modelId, StoreProduct.PriceType priceType, int price, int limitedLevel = 0, DateTime limitedDate = default(DateTime))
	{
		return new StoreProduct {
			pid = "airship." + modelId.ToLowerInvariant(), modelId = modelId, type = StoreProduct.Category.Airship,
			priceType = priceType, price = price, limitedLevel = limitedLevel, limitedDate = limitedDate };
	}

	static GameObject New(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		// Passing false keeps the local position, rotation and scale, so a new object starts at
		// its parent's origin. A null parent leaves it at the scene root.
		go.transform.SetParent(parent, false);
		return go;
	}

	static GameObject Widget(string name, Component parent, params Type[] components)
	{
		// RectTransform is put first in the list, so the object has it before its other components
		// are added.
		return New(name, parent.transform, components.Prepend(typeof(RectTransform)).ToArray());
	}

	static T Panel<T>(string name, GameObject ui, bool active) where T : Component
	{
		var panel = Widget(name, ui.transform, typeof(T));
		// The panel's component was added while active. An inactive panel's children, added later,
		// wait for the panel to be shown before their Awake runs.
		panel.SetActive(active);
		return panel.GetComponent<T>();
	}

	static Text Label(string name, Component parent, string text = null)
	{
		var label = Widget(name, parent, typeof(Text)).GetComponent<Text>();
		// A null text leaves the label empty, and Program's show command then skips it.
		label.text = text;
		return label;
	}

	static Image Picture(string name, Component parent)
	{
		return Widget(name, parent, typeof(Image)).GetComponent<Image>();
	}

	static Button Click(string name, Component parent, Action onClick, bool withText = false)
	{
		var button = Widget(name, parent, typeof(Button)).GetComponent<Button>();
		button.onClick.AddListener(onClick);
		if (withText)
			Label("Text", button);
		return button;
	}
}
