/*
 * Builds the two levels in code, in place of scenes and prefabs, by creating game objects, adding
 * components and setting their fields. Register gives Engine one build method for each level name.
 * Gameplay first builds the enemy and shot templates and registers each with Engine as a named
 * resource. Small helpers each create one configured object and return it, so the level methods
 * can set more fields on the result. Objects refer to one another through references assigned
 * here, so an object must exist before any field that points to it is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// Stands in for the Unity scenes "Menu" and "Gameplay" and the prefabs under Resources.
public static class Levels {

	/// <summary>
	/// Program calls this before it loads Menu, so both level names are known to Engine by the
	/// first load.
	/// </summary>
	public static void Register() {
		Engine.RegisterLevel("Menu", Menu);
		Engine.RegisterLevel("Gameplay", Gameplay);
	}

	// The prefabs under Resources, registered while the level is built so that none of their scripts wakes.
	static void Prefabs() {
		// The arguments after the name are life and starting speed: a Normal foe has 1 life and
		// speed 0.5, and a Tank has 5 life and speed 0.2.
		Foe<Enemy>("Normal", 1f, 0.5f);
		Agile agile = Foe<Agile>("Agile", 1f, 0f);
		agile.Amplitude = 2f;
		agile.FlightDuration = 3f;
		agile.OscillationFrequency = 2f;
		// A Kamikaze starts at speed 2 and has a SpeedTarget of 6.
		Kamikaze kamikaze = Foe<Kamikaze>("Kamikaze", 1f, 2f);
		kamikaze.SpeedTarget = 6f;
		kamikaze.BoostSoundVolume = 100f;
		kamikaze.BoostSound = AudioClip.Create("Boost");
		Foe<Tank>("Tank", 5f, 0.2f);
		Foe<Raptor>("Raptor", 2f, 0f).FlightDuration = 4f;
		// The arguments after the name are damage, velocity and the side of the square collider: a
		// Bullet does 1 damage at velocity 10 with a 0.2 box. These names are the strings that Gun
		// later passes as BulletName ("Bullet", "Pellet", "Shockwave"), so renaming one means
		// renaming the other.
		Shot<Bullet>("Bullet", 1f, 10f, 0.2f);
		Shot<Bullet>("Pellet", 1f, 8f, 0.15f);
		Shot<Shockwave>("Shockwave", 2f, 4f, 0.5f).SizeIncrement = 2f;
	}

	static void Menu() {
		MainCamera();
		Obj("Managers", null, 0, 0, typeof(UserIntel), typeof(GameConstants), typeof(AudioSource), typeof(SoundManager), typeof(PromoManager), typeof(AchievementManager),
			typeof(NativeGameCenterManager), typeof(FacebookFeaturesManager), typeof(FacebookFriendManager), typeof(VidCoinManualStarter));
		Obj("TimeManager", null, 0, 0, typeof(TimeManager));
		Obj("GameManager", null, 0, 0, typeof(GameManager));
		GameObject shop = Obj("ShopManager", null, 0, 0, typeof(AudioSource), typeof(ShopManager));
		// The buy sound is the AudioSource that the same Obj call put on the shop object.
		shop.GetComponent<ShopManager>().buySound = shop.GetComponent<AudioSource>();
		Obj("Starter", null, 0, 1, typeof(OLF_Starter));
		Label("Current Wave Text", null, 0, 0.5f, "").gameObject.AddComponent<CurrentWaveMenuWidget>();
		Label("Balance Text", null, 2, 4.5f, "").gameObject.AddComponent<UserBalanceWidget>();
		Obj("Profile Picture", null, -2, 4.5f, typeof(Image), typeof(ProfilePicture)).GetComponent<ProfilePicture>().DefaultSprite = Blank("Default Profile");

		// The ShopCustom_Color on the preview is what SC_Category.Apply finds and recolours when a
		// colour is chosen.
		Transform preview = Obj("Ship Preview", null, 0, -2, typeof(SpriteRenderer), typeof(ShopCustom_Color)).transform;
		GameObject classic = Obj("Classic Wings", preview, 0, 0, typeof(SpriteRenderer));
		GameObject sharp = Obj("Sharp Wings", preview, 0, 0, typeof(SpriteRenderer));
		// Sharp wings start hidden. Choosing a Looks selector activates only its
		// ConcernedGameObject, so classic wings show until a choice is applied.
		sharp.SetActive(false);
		// SC_Category builds its PlayerPrefs key and the selector ids from these object names, for
		// example "Colors" + "Red" gives "ColorsRed", so renaming a category or selector loses the
		// saved choice.
		Transform colors = Obj("Colors", null, -1, -3, typeof(SC_Category)).transform;
		// The third argument is the price: White costs 0, Red 50 and Blue 100.
		Selector<SC_Selector_Color>(colors, "White", 0).ItemColor = Color.white;
		Selector<SC_Selector_Color>(colors, "Red", 50).ItemColor = Color.red;
		Selector<SC_Selector_Color>(colors, "Blue", 100).ItemColor = Color.blue;
		Transform looks = Obj("Looks", null, 1, -3, typeof(SC_Category)).transform;
		Selector<SC_Selector_GameObject>(looks, "Classic", 0).ConcernedGameObject = classic;
		Selector<SC_Selector_GameObject>(looks, "Sharp", 150).ConcernedGameObject = sharp;

		InAppPurchase iap = Obj("CoinPack", null, 0, -4, typeof(InAppPurchase)).GetComponent<InAppPurchase>();
		// UpdateAllIAPPriceDisplay trims and lower-cases this id and compares it with each product
		// SKU, so it must match the SKU given to addProduct below.
		iap.ItemId = "coin_pack";
		iap.Consumable = true;
		// InAppPurchase.Start takes this child through GetComponentInChildren<Text> as its price
		// label.
		Label("Price Text", iap.transform, 0, 0, "");
		// A later retrieval of product details lists this product with the price "0.99".
		AndroidInAppPurchaseManager.instance.addProduct("coin_pack", "0.99");
	}

	static void Gameplay() {
		// The templates are built and registered first, ahead of every object in this level.
		Prefabs();
		MainCamera();
		Transform hud = Obj("HUD", null, 0, 0).transform;
		Text score = Label("Score Text", hud, 0, 4.5f, "0");
		Label("Gun Name Text", hud, 0, -4.7f, "");
		GameObject over = Obj("Game Over Screen", null, 0, 0);
		Label("Retry Button", over.transform, 0, -1, "Retry");
		// The screen and its Retry label are built active and then hidden. GameManager.GameOver
		// shows them again with SetActive(true).
		over.SetActive(false);
		GameManager gm = Obj("GameManager", null, 0, 0, typeof(GameManager)).GetComponent<GameManager>();
		// ShowHUD, SetScore and GameOver use these three references without null checks, so all
		// three must be set.
		gm.HUD = hud.gameObject;
		gm.ScoreText = score;
		gm.GameOverScreen = over;

		Label("Tuto", null, 0, 0, "Hold a finger on the screen to fire").gameObject.AddComponent<Tuto>();
		Text wave = Label("Wave Text", hud, 0, 2, "");
		// The wave and checkpoint widgets are wired the same way: the Text on their own object, an
		// Animation added beside it and a sound clip. Both are then handed to EnemyManager.
		WaveNumberWidget waveWidget = wave.gameObject.AddComponent<WaveNumberWidget>();
		waveWidget.m_WaveText = wave;
		waveWidget.waveTextAnimation = wave.gameObject.AddComponent<Animation>();
		waveWidget.Sound = AudioClip.Create("Wave");
		Text checkpoint = Label("Checkpoint Text", hud, 0, 1, "Checkpoint!");
		CheckpointWidget checkpointWidget = checkpoint.gameObject.AddComponent<CheckpointWidget>();
		checkpointWidget.m_WaveText = checkpoint;
		checkpointWidget.waveTextAnimation = checkpoint.gameObject.AddComponent<Animation>();
		checkpointWidget.Sound = AudioClip.Create("Checkpoint");
		EnemyManager em = Obj("EnemyManager", null, 0, 0, typeof(EnemyManager)).GetComponent<EnemyManager>();
		em.m_WaveNumberWidget = waveWidget;
		em.m_CheckpointWidget = checkpointWidget;
		// The cast holds because RectTransform was among the components requested, so the object's
		// transform is a RectTransform. The spawn zone sits 6.5 units above the manager and is 5
		// wide by 1 tall.
		em.SpawnOutine = (RectTransform)Obj("Spawn Zone", em.transform, 0, 6.5f, typeof(RectTransform)).transform;
		em.SpawnOutine.sizeDelta = new Vector2(5, 1);

		Transform explosions = Obj("ExplosionManager", null, 0, 0, typeof(ExplosionManager)).transform;
		// Four explosions, for i = 1 to 4, are placed at y = -20, far below the play area that the
		// limits further down enclose.
		for (int i = 1; i <= 4; i++)
			Obj("Explosion " + i, explosions, 0, -20, typeof(Animator), typeof(Explosion));

		Transform complete = Obj("ShipComplete", null, 0, -3.5f, typeof(Animation)).transform;
		Ship ship = Obj("Ship", complete, 0, 0, typeof(BoxCollider2D), typeof(Ship)).GetComponent<Ship>();
		// The ship's collider is a 0.8 square. Its parent ShipComplete places it at y = -3.5.
		ship.GetComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
		ship.DeathSound = AudioClip.Create("Ship Death");
		ship.Canon = Obj("Canon", ship.transform, 0, 0, typeof(SpriteRenderer));
		Shield shield = Obj("Shield", ship.transform, 0, 0, typeof(ParticleSystem), typeof(Shield)).GetComponent<Shield>();
		shield.m_ParticleSystem = shield.GetComponent<ParticleSystem>();
		shield.ShieldHit = AudioClip.Create("Shield Hit");
		shield.ShieldLastHit = AudioClip.Create("Shield Last Hit");
		shield.ShieldShatter = AudioClip.Create("Shield Shatter");
		shield.ShieldRecharge = AudioClip.Create("Shield Recharge");
		ship.EquippedShield = shield;
		// Gun takes the template name and the fire frequency: the Blaster uses "Bullet" at 0.25
		// and the Shotgun uses "Pellet" at 0.5.
		Weapon blaster = Gun<Weapon>("Blaster", ship.transform, "Bullet", 0.25f);
		Shotgun shotgun = Gun<Shotgun>("Shotgun", ship.transform, "Pellet", 0.5f);
		shotgun.Spread = 0.3f;
		// The rifle names no template and has frequency 0. It gets the Laser object built below
		// through m_LaserBullet.
		LaserRifle rifle = Gun<LaserRifle>("Laser Rifle", ship.transform, null, 0f);
		rifle.MagnitudeSwing = 4f;
		rifle.SwingSound = AudioClip.Create("Swing");
		Laser laser = Obj("Laser", rifle.transform, 0, 0, typeof(Rigidbody2D), typeof(Laser)).GetComponent<Laser>();
		laser.Damage = 0.1f;
		laser.HitMarker = AudioClip.Create("Hit");
		laser.EndSound = AudioClip.Create("Laser End");
		GameObject beam = Obj("Laser Beam", laser.transform, 0, 0, typeof(BoxCollider2D));
		beam.transform.localRotation = Quaternion.Euler(90, 0, 0);
		beam.GetComponent<BoxCollider2D>().size = new Vector2(0.2f, 12);
		// The beam is 0.2 wide and 12 long, and its offset of 6 makes it extend from the laser's
		// origin out to 12 units along its local y.
		beam.GetComponent<BoxCollider2D>().offset = new Vector2(0, 6);
		beam.SetActive(false);
		laser.m_LaserBeam = beam;
		rifle.m_LaserBullet = laser;
		// Only the blaster is equipped at start. All three main guns go into GunManager.Available
		// further down.
		ship.EquippedWeapon = blaster;
		ship.SecondaryWeapon = Gun<Weapon>("Shockwave Gun", ship.transform, "Shockwave", 1f);
		// Power takes a duration: DoubleGun lasts 5, KillAllEnemies 0 and SlowDownTime 3.
		ship.EquippedPowerUp = Power<DoubleGun>("DoubleGun", ship.transform, 5f);
		Power<KillAllEnemies>("KillAllEnemies", ship.transform, 0f);
		SlowDownTime slow = Power<SlowDownTime>("SlowDownTime", ship.transform, 3f);
		slow.TargetTimeScale = 0.5f;
		slow.TransitionDuration = 1f;
		Power<SuperShield>("SuperShield", ship.transform, 5f);
		Obj("GunManager", null, 0, 0, typeof(GunManager)).GetComponent<GunManager>().Available.AddRange(new Weapon[] { blaster, shotgun, rifle });

		FacebookFriendInformations friend = Obj("Friend", null, 0, 0, typeof(FacebookFriendInformations)).GetComponent<FacebookFriendInformations>();
		friend.TextUsingName.Add(Label("Friend Name", friend.transform, 0, 0.3f, ""));
		friend.TextUsingScore.Add(Label("Friend Score", friend.transform, 0, -0.3f, ""));
		friend.ImagesUsingProfilePicture.Add(Obj("Friend Picture", friend.transform, -0.5f, 0, typeof(Image)).GetComponent<Image>());
		// The friend row is built like a scene object, passed to Engine.MakeAsset, and then given
		// to Gameplay as FriendModel.
		Engine.MakeAsset(friend.gameObject);
		Obj("Gameplay", null, 0, 0, typeof(Gameplay)).GetComponent<Gameplay>().FriendModel = friend;

		// Enemy walls are 2 thick. The bottom one spans y -8 to -6 and the side ones sit at x =
		// ±12. Bullet walls centred at x = ±4.5 and y = ±6.5 leave an open area from -3.5 to 3.5
		// across and from -5.5 to 5.5 up.
		Limit<EnemyLimit>("Enemy Limit Bottom", 0, -7, 30, 2);
		Limit<EnemyLimit>("Enemy Limit Left", -12, 0, 2, 30);
		Limit<EnemyLimit>("Enemy Limit Right", 12, 0, 2, 30);
		Limit<ScreenLimit>("Bullet Limit Top", 0, 6.5f, 12, 2);
		Limit<ScreenLimit>("Bullet Limit Left", -4.5f, 0, 2, 16);
		Limit<ScreenLimit>("Bullet Limit Right", 4.5f, 0, 2, 16);
		Limit<ScreenLimit>("Bullet Limit Bottom", 0, -6.5f, 12, 2);

		RandomDecor decor = Obj("Decor", null, 0, 0, typeof(SpriteRenderer), typeof(RandomDecor)).GetComponent<RandomDecor>();
		decor.ChangeColor = decor.ChangeSprite = true;
		decor.m_Renderer = decor.GetComponent<SpriteRenderer>();
		decor.Colors.AddRange(new Color[] { Color.white, Color.green, Color.blue });
		// Each Blank call makes its own texture, so these three sprites differ only in their
		// names.
		decor.Sprites.AddRange(new Sprite[] { Blank("Decor A"), Blank("Decor B"), Blank("Decor C") });
		Polygon2DTools poly = Obj("Polygon", null, 0, 0, typeof(MeshFilter), typeof(Polygon2DTools)).GetComponent<Polygon2DTools>();
		poly.Zoffset = 1f;
		poly.tp1 = Obj("P1", poly.transform, 0, -3.5f).transform;
		poly.tp2 = Obj("P2", poly.transform, -0.5f, -2.5f).transform;
		poly.tp3 = Obj("P3", poly.transform, 0.5f, -2.5f).transform;
		poly.tp4 = Obj("P4", poly.transform, 0, -3).transform;
	}

	/// <summary>
	/// The parent is set before the position, so x and y are offsets from the parent. Without a
	/// parent they are world coordinates, and z is always 0.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x, float y, params Type[] components) {
		GameObject go = new GameObject(name, components);
		if (parent != null)
			go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static Text Label(string name, Transform parent, float x, float y, string text) {
		Text t = Obj(name, parent, x, y, typeof(Text)).GetComponent<Text>();
		t.text = text;
		return t;
	}

	static Sprite Blank(string name) {
		// Makes a 4 by 4 texture whose pivot is at its centre.
		Sprite s = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	/// <summary>
	/// Both levels call this, so each level gets its own camera. The "MainCamera" tag is what
	/// Camera.main looks for, and z = -10 puts the camera in front of the objects at z = 0.
	/// </summary>
	static void MainCamera() {
		GameObject go = Obj("Main Camera", null, 0, 0, typeof(Camera), typeof(Animation), typeof(BackgroundColor));
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0, 0, -10);
		BackgroundColor bg = go.GetComponent<BackgroundColor>();
		bg.m_TargetCamera = go.GetComponent<Camera>();
		bg.SecondsFromColorToNext = 5f;
		bg.Colors.AddRange(new Color[] { new Color(0.1f, 0.1f, 0.3f), new Color(0.3f, 0.1f, 0.3f), new Color(0.1f, 0.3f, 0.3f) });
	}

	/// <summary>
	/// A selector object gets the selector component with its price, an Image, and a PriceTag 0.3
	/// below holding a Price Text label with a coin image 0.3 to its right.
	/// </summary>
	static T Selector<T>(Transform category, string name, int price) where T : SC_Selector {
		GameObject go = Obj(name, category, 0, 0);
		T s = go.AddComponent<T>();
		s.ItemPrice = price;
		Obj("Image", go.transform, 0, 0, typeof(Image));
		Transform text = Label("Price Text", Obj("PriceTag", go.transform, 0, -0.3f).transform, 0, 0, "").transform;
		Obj("Coin Image", text, 0.3f, 0, typeof(Image));
		return s;
	}

	/// <summary>
	/// Each gun sits 0.5 above the ship. Its AudioSource clip is named after the gun, and that same
	/// source becomes GunSound.
	/// </summary>
	static T Gun<T>(string name, Transform ship, string bullet, float frequency) where T : Weapon {
		GameObject go = Obj(name, ship, 0, 0.5f, typeof(AudioSource));
		go.GetComponent<AudioSource>().clip = AudioClip.Create(name);
		T w = go.AddComponent<T>();
		w.BulletName = bullet;
		w.Frequency = frequency;
		w.GunSound = go.GetComponent<AudioSource>();
		return w;
	}

	static T Power<T>(string name, Transform ship, float duration) where T : PowerUp {
		T p = Obj(name, ship, 0, 0).AddComponent<T>();
		p.PowerUpDuration = duration;
		// Every power-up gets the same cooldown of 5, whatever its duration.
		p.CooldownTotal = 5f;
		return p;
	}

	/// <summary>
	/// T is the behaviour added beside the collider. The collider's size is the wall's width and
	/// height.
	/// </summary>
	static void Limit<T>(string name, float x, float y, float width, float height) where T : Component {
		Obj(name, null, x, y, typeof(BoxCollider2D), typeof(T)).GetComponent<BoxCollider2D>().size = new Vector2(width, height);
	}

	static T Foe<T>(string name, float life, float speed) where T : Enemy {
		// Uses new GameObject rather than Obj, so the template has no parent and keeps its default
		// position. It carries the "Enemy" tag and a 0.6 square collider.
		GameObject go = new GameObject(name, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ParticleSystem));
		go.tag = "Enemy";
		go.GetComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
		T e = go.AddComponent<T>();
		e.Life = life;
		e.StartingSpeed = speed;
		e.m_ParticleSystem = go.GetComponent<ParticleSystem>();
		e.SpawnSound = AudioClip.Create(name + " Spawn");
		e.DeathSound = AudioClip.Create(name + " Death");
		Engine.RegisterResource(name, go);
		return e;
	}

	static T Shot<T>(string name, float damage, float velocity, float size) where T : Bullet {
		// Shot templates carry the "Bullet" tag, and their square collider side is the size
		// argument.
		GameObject go = new GameObject(name, typeof(Rigidbody2D), typeof(BoxCollider2D));
		go.tag = "Bullet";
		go.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
		T b = go.AddComponent<T>();
		b.Damage = damage;
		b.Velocity = velocity;
		b.m_Rigidbody2D = go.GetComponent<Rigidbody2D>();
		b.HitMarker = AudioClip.Create("Hit");
		Engine.RegisterResource(name, go);
		return b;
	}
}
