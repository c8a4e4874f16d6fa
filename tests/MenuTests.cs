/*
 * Checks menu and meta-game features: the menu background, screenshots, slow motion, decor,
 * explosions, the polygon mesh, sound, usage statistics, settings, progression, the wallet, the
 * shop, in-app purchases, achievements, the rate pop-up, ads and Facebook friends. Each test
 * starts a scene with Play.Menu or Play.NewGame and uses Play.Relaunch to show that a choice or
 * counter persists. Results are read from PlayerPrefs, Engine.Logs, GoogleAnalytics.Hits,
 * Advertisement.Shown and the singletons. The Facebook test points the FACEBOOK_ACCOUNT variable
 * at a temporary account file and restores it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Scans every scene object, unlike GameObject.Find, so inactive objects such as hidden wings
	/// are found too; First throws when there is no match.
	/// </summary>
	static GameObject Find(string name) { return Engine.SceneObjects().First(g => g.name == name); }
	/// <summary>
	/// The path is relative to the component's transform and must lead to a Text.
	/// </summary>
	static string Label(Component c, string path) { return c.transform.Find(path).GetComponent<Text>().text; }

	/// <summary>
	/// Each call counts one retry, through which PromoManager decides whether an ad is due.
	/// </summary>
	static void Retries(PromoManager promo, int n)
	{
		for (int i = 0; i < n; i++)
			promo.IncrementRetries();
	}

	[Fact]
	public void MenuBackgroundCyclesScreenShotAndSlowMoEasesBack()
	{
		Play.Menu();
		Camera cam = Camera.main;
		// The background colour cycles over time: red is 0.2 after 148 frames, and green is 0.2
		// after 600 more.
		Engine.RunFrames(148);
		Assert.Equal(0.2f, cam.backgroundColor.r, 3);
		Engine.RunFrames(600);
		Assert.Equal(0.2f, cam.backgroundColor.g, 3);
		Texture2D shot = TakeScreenShot.ScreenShot();
		// The screenshot matches the 480 by 800 screen. Its top-right pixel is the background
		// colour, and the camera's target texture is released afterwards.
		Assert.Equal(new[] { 480, 800 }, new[] { shot.width, shot.height });
		Assert.Equal(cam.backgroundColor, shot.GetPixel(479, 799));
		Assert.Null(cam.targetTexture);
		// Slow motion starts at half speed and eases back: just above 0.5 after one frame and back
		// to 1 after 120 more.
		Play.Get<TimeManager>("TimeManager").StartSlowMoEffect(0.5f, 1f);
		Assert.Equal(0.5f, Time.timeScale);
		Engine.RunFrames(1);
		Assert.InRange(Time.timeScale, 0.501f, 0.9f);
		Engine.RunFrames(120);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GameplayDecorExplosionsAndPolygonMesh()
	{
		Play.NewGame();
		RandomDecor decor = Play.Get<RandomDecor>("Decor");
		Assert.Equal("Decor B", decor.m_Renderer.sprite.name);
		HashSet<Color> colors = new HashSet<Color>();
		// Thirty randomizations produce exactly three distinct colours, so the decor picks from a
		// set of three.
		for (int i = 0; i < 30; i++)
		{
			decor.RandomizeColor();
			colors.Add(decor.m_Renderer.color);
		}
		Assert.Equal(3, colors.Count);
		ExplosionManager.Instance.PlayExplosion(new Vector3(1, 1, 0));
		ExplosionManager.Instance.PlayExplosion(new Vector3(2, 2, 0));
		Assert.Equal(new Vector3(1, 1, 0), Find("Explosion 1").transform.position);
		Assert.Equal(new Vector3(2, 2, 0), Find("Explosion 2").transform.position);
		Engine.RunFrames(61);
		// After 61 frames a third explosion reuses the object named "Explosion 1" rather than
		// creating a new one.
		ExplosionManager.Instance.PlayExplosion(new Vector3(3, 3, 0));
		Assert.Equal(new Vector3(3, 3, 0), Find("Explosion 1").transform.position);
		Mesh mesh = Play.Get<MeshFilter>("Polygon").sharedMesh;
		Assert.Equal(new Vector3(0, -3.5f, 1), mesh.vertices[0]);
		Assert.Equal(new Vector3(-15.5f, 27.5f, 1), mesh.vertices[1]);
		Assert.Equal(new Vector3(0, -3, 1), mesh.vertices[5]);
		// Twelve indices make four triangles.
		Assert.Equal(12, mesh.triangles.Length);
	}

	[Fact]
	public void SoundManagerPlaysAtVolumeLoopsStopsAndIsSilentWhenOff()
	{
		Play.Menu();
		SoundManager sound = SoundManager.Instance;
		AudioSource source = Play.Get<AudioSource>("Managers");
		AudioClip a = AudioClip.Create("A"), b = AudioClip.Create("B");
		source.volume = 0.4f;
		sound.Play(a);
		// PlayAtVolume takes a percentage of the source volume: 50 of 0.4 plays at 0.2, and the
		// source volume is back to 0.4 afterwards.
		sound.PlayAtVolume(b, 50);
		Assert.Equal(new[] { a, b }, source.Played);
		Assert.Equal(new[] { 0.4f, 0.2f }, source.Volumes);
		Assert.Equal(0.4f, source.volume);
		sound.PlayInLoop(a);
		Assert.True(source.loop && source.isPlaying && source.clip == a);
		sound.StopLooping();
		Assert.False(source.loop || source.isPlaying);
		// The count of 3 covers a, b and the looped a; with sound effects off, none of the three
		// calls plays or loops anything.
		UserConfig.SetSoundFX(false);
		sound.Play(a);
		sound.PlayAtVolume(a, 50);
		sound.PlayInLoop(b);
		Assert.Equal(3, source.Played.Count);
		Assert.False(source.isPlaying);
	}

	[Fact]
	public void UserIntelCountsSessionsTimeGamesAndKeepsFirstDay()
	{
		Play.NewGame();
		UserIntel intel = UserIntel.Instance;
		GameManager.Instance.Retry();
		Engine.RunFrames(57);
		Engine.Focus(false);
		Engine.Focus(true);
		Engine.RunFrames(30);
		Engine.Focus(false);
		// NewGame and Retry make two games; losing and regaining focus opens a second session.
		Assert.Equal(2, intel.GamesPlayedSinceSessionStart);
		Assert.Equal(2, intel.SessionCount);
		Assert.Equal(1.5f, intel.TotalTimeSpent, 3);
		// The average session time is the total over the sessions: 1.5 / 2 = 0.75.
		Assert.Equal(0.75f, intel.AverageSessionTime, 3);
		// Backdating the first session by three days shows up as three days since first launch
		// after a relaunch, which also opens a third session and resets the game count.
		PlayerPrefs.SetString("FirstSessionDateTime", DateTime.Now.AddDays(-3).ToString("O"));
		Play.Relaunch();
		Assert.Equal(3, UserIntel.Instance.DaysSinceFirstLaunch);
		Assert.Equal(3, UserIntel.Instance.SessionCount);
		Assert.Equal(0, UserIntel.Instance.GamesPlayedSinceSessionStart);
	}

	[Fact]
	public void SettingsProgressionAndWalletWithBalanceShown()
	{
		Play.Menu();
		// By default sound, ambient sound and vibration are on and Facebook auto-login is off.
		Assert.True(UserConfig.SoundFX && UserConfig.AmbiantSound && UserConfig.Vibration && !UserConfig.AutoConnectFacebook);
		UserConfig.SetSoundFX(false);
		UserConfig.SetAmbiantSound(false);
		UserConfig.SetVibration(false);
		UserConfig.SetFacebookAutoLogin(true);
		Assert.False(UserConfig.SoundFX || UserConfig.AmbiantSound || UserConfig.Vibration || !UserConfig.AutoConnectFacebook);
		UserProgression.UnlockPack(2);
		UserProgression.UnlockLevel(2, 3);
		Assert.True(UserProgression.IsPackUnlocked(2) && UserProgression.IsLevelUnlocked(2, 3));
		Assert.False(UserProgression.IsPackUnlocked(3) || UserProgression.IsLevelUnlocked(2, 4));
		UserProgression.SaveScoreForLevel(2, 3, 50);
		// A lower score does not replace a saved one unless the fourth argument forces it.
		UserProgression.SaveScoreForLevel(2, 3, 30);
		Assert.Equal(50f, UserProgression.GetScoreForLevel(2, 3));
		UserProgression.SaveScoreForLevel(2, 3, 30, true);
		Assert.Equal(30f, UserProgression.GetScoreForLevel(2, 3));
		UserWallet.AddMoneyToBalance(100);
		UserWallet.RemoveMoneyFromBalance(30);
		// The balance text shows 100 - 30 = 70 only once a few frames have run.
		Engine.RunFrames(7);
		Assert.Equal("70", Play.Text("Balance Text"));
		UserWallet.SetUserBalance(5);
		// Negative amounts are refused with one error each, so the balance stays 5.
		UserWallet.AddMoneyToBalance(-5);
		UserWallet.RemoveMoneyFromBalance(-5);
		Engine.RunFrames(7);
		Assert.Equal("5", Play.Text("Balance Text"));
		Assert.Equal(2, Engine.Logs.Count(l => l.StartsWith("Error: [UserWallet]")));
	}

	[Fact]
	public void ProgressionKeysFirstPackAndLevelOpenLevelsKeptPerPack()
	{
		Play.Menu();
		// Pack 0, and levels 0 and 1 of any pack, count as unlocked without being saved.
		Assert.True(UserProgression.IsPackUnlocked(0) && UserProgression.IsLevelUnlocked(4, 1) && UserProgression.IsLevelUnlocked(4, 0));
		UserProgression.UnlockLevel(0, 3);
		// A level unlocked in pack 0 stays locked in pack 1, and a score saved in pack 1 is not
		// read for pack 0.
		UserProgression.SaveScoreForLevel(1, 3, 9);
		Assert.True(UserProgression.IsLevelUnlocked(0, 3));
		Assert.False(UserProgression.IsLevelUnlocked(1, 3));
		Assert.Equal(0f, UserProgression.GetScoreForLevel(0, 3));
		Assert.True(PlayerPrefs.HasKey("unlock_level3") && PlayerPrefs.HasKey("score_pack1_level3"));
	}

	[Fact]
	public void ShopBuysEquipsShowsOwnedAndKeepsTheChoice()
	{
		Play.Menu();
		UserWallet.SetUserBalance(250);
		SC_Selector red = Play.Get<SC_Selector>("Red"), sharp = Play.Get<SC_Selector>("Sharp");
		// The first Action buys the Red item for 50 of the 250 coins, shows OWNED and hides its
		// Image child; the second equips it.
		red.Action();
		Assert.Equal(200, UserWallet.CurrentBalance);
		Assert.Equal("OWNED", Label(red, "PriceTag/Price Text"));
		Assert.False(red.transform.Find("Image").gameObject.activeSelf);
		red.Action();
		Assert.Equal(Color.red, Play.Get<SpriteRenderer>("Ship Preview").color);
		// Sharp goes the same way for 150, which leaves 50 and swaps the wing objects.
		sharp.EquipOrBuy();
		sharp.EquipOrBuy();
		Assert.Equal(50, UserWallet.CurrentBalance);
		Assert.True(Find("Sharp Wings").activeSelf);
		Assert.False(Find("Classic Wings").activeSelf);
		// After these two purchases GetPurchasesCompletionPercentage reports 100 / 3.
		Assert.Equal(100f / 3, ShopManager.Instance.GetPurchasesCompletionPercentage(), 3);
		Play.Relaunch();
		Assert.Equal(Color.red, Play.Get<SpriteRenderer>("Ship Preview").color);
		Assert.True(Find("Sharp Wings").activeSelf);
		Assert.False(Find("Classic Wings").activeSelf);
		Assert.Equal("OWNED", Label(Play.Get<SC_Selector>("Red"), "PriceTag/Price Text"));
	}

	[Fact]
	public void ShopRefusesShortCoinsAndSecondPurchaseButCountsConsumables()
	{
		Play.Menu();
		ShopItem red = Play.Get<ShopItem>("Red"), pack = Play.Get<ShopItem>("CoinPack");
		UserWallet.SetUserBalance(40);
		// Forty coins are too few for Red. With 120, one purchase leaves 70 and the second is
		// refused, so its count stays 1.
		ShopManager.Instance.BuyItem(red);
		Assert.False(UserWallet.IsPurchased(red.ItemId));
		UserWallet.SetUserBalance(120);
		ShopManager.Instance.BuyItem(red);
		ShopManager.Instance.BuyItem(red);
		Assert.Equal(70, UserWallet.CurrentBalance);
		Assert.Equal(1, PlayerPrefs.GetInt(red.ItemId));
		// The coin pack is a consumable: two shop buys and one UnlockIAP make a count of 3.
		ShopManager.Instance.BuyItem(pack);
		ShopManager.Instance.BuyItem(pack);
		InAppPurchase.UnlockIAP("coin_pack");
		Assert.Equal(3, PlayerPrefs.GetInt("coin_pack"));
	}

	[Fact]
	public void CoinPackPriceShownPurchaseCanceledUnlessPaid()
	{
		Play.Menu();
		Engine.RunFrames(2);
		InAppPurchase pack = Play.Get<InAppPurchase>("CoinPack");
		// The store price appears on the label after two frames.
		Assert.Equal("0.99", Label(pack, "Price Text"));
		// Unpaid, the purchase is reported to analytics as canceled with code -1005, nothing is
		// granted and nothing is consumed.
		pack.EquipOrBuy();
		Engine.RunFrames(1);
		Assert.Contains("IAP/Canceled/coin_pack/-1005", GoogleAnalytics.Hits);
		Assert.False(UserWallet.IsPurchased("coin_pack"));
		Assert.Empty(AndroidInAppPurchaseManager.instance.Consumed);
		// Paid, the pack is consumed, recorded as purchased and the shop plays one sound.
		AndroidInAppPurchaseManager.instance.Paid = true;
		pack.EquipOrBuy();
		Engine.RunFrames(1);
		Assert.Equal(new[] { "coin_pack" }, AndroidInAppPurchaseManager.instance.Consumed);
		Assert.True(UserWallet.IsPurchased("coin_pack"));
		Assert.Single(Play.Get<AudioSource>("ShopManager").Played);
	}

	[Fact]
	public void AchievementsByScoreGameCenterProgressAndConnection()
	{
		Play.NewGame();
		Assert.Contains("Game/Game Center/Connection Successful/0", GoogleAnalytics.Hits);
		// A score of 35 at game over unlocks these four achievements, in this order.
		GameManager.Instance.SetScore(35);
		GameManager.Instance.GameOver();
		Assert.Equal(new[] { "achievement_hello_world", "achievement_beginner", "achievement_confirmed", "achievement_expert" }, GooglePlayManager.Unlocked);
		NativeGameCenterManager center = NativeGameCenterManager.Instance;
		// Game Center keeps the submitted percentage, and ShowAchievements logs it.
		center.SubmitAchievement(40f, "ios_expert");
		center.ShowAchievements();
		Assert.Equal(40f, center.GetAchievementCompletion("ios_expert"));
		Assert.Contains("Log: [GameCenterManager] ios_expert: 40%", Engine.Logs);
	}

	[Theory]
	[InlineData(AndroidDialogResult.RATED, false, SystemLanguage.English, "Rate this game!")]
	[InlineData(AndroidDialogResult.DECLINED, false, SystemLanguage.English, "Rate this game!")]
	[InlineData(AndroidDialogResult.REMIND, true, SystemLanguage.French, "Noter ce jeu !")]
	public void RatePopUpAsksInTheSystemLanguageAndItsAnswerDecidesTheNextStart(AndroidDialogResult answer, bool asksAgain, SystemLanguage language, string title)
	{
		Play.Menu(language);
		Assert.Contains(Engine.Logs, l => l.StartsWith("Log: [AndroidRateUsPopUp] " + title + " - "));
		Assert.NotNull(AndroidRateUsPopUp.Current);
		// Rated or declined marks the game as rated, so no pop-up comes at the next start; Remind
		// leaves it unmarked, so the pop-up returns.
		AndroidRateUsPopUp.Answer(answer);
		Assert.Equal(!asksAgain, UserIntel.Instance.AlreadyRated);
		Play.Relaunch();
		Assert.Equal(asksAgain, AndroidRateUsPopUp.Current != null);
	}

	[Fact]
	public void AdsEveryXRetriesAfterDaysAndSessionsOnceWhenSetAndVidCoin()
	{
		Play.Menu();
		Assert.True(Advertisement.isReady());
		Assert.Equal("example-game-id", com.vidcoin.mini.VidCoin.GameId);
		GameConstants constants = GameConstants.Instance;
		PromoManager promo = PromoManager.Instance;
		// Each gate blocks ads in turn: the first session is less than a day old, then only one
		// session has started; no ad comes through the first eight retries.
		constants.DaysUntilFirstAd = 1;
		Retries(promo, 3);
		PlayerPrefs.SetString("FirstSessionDateTime", DateTime.Now.AddDays(-1).ToString("O"));
		constants.SessionCountUntilFirstAd = 2;
		Retries(promo, 3);
		Engine.Focus(true);
		Retries(promo, 2);
		Assert.Empty(Advertisement.Shown);
		Retries(promo, 1);
		// With UnityAdsOnlyOnce set, the list ends with only one regular ad plus the entry from
		// ShowInterstitialForReviewer.
		constants.UnityAdsOnlyOnce = true;
		Retries(promo, 3);
		promo.ShowInterstitialForReviewer();
		Assert.Equal(new[] { "", "review" }, Advertisement.Shown);
		// An empty VidCoin id makes a new VidCoinManualStarter log an error on its first frame.
		constants.VidCoinGameId = "";
		new GameObject("VidCoin", typeof(VidCoinManualStarter));
		Engine.RunFrames(1);
		Assert.Contains(Engine.Logs, l => l.StartsWith("Error: [VidCoinManualStarter]"));
	}

	[Fact]
	public void RetryingOnlyAfterRetryAndNoAdOnFirstRetryEvenEveryRetry()
	{
		Play.NewGame();
		Assert.False(GameManager.Instance.Retrying);
		// Even with an ad due on every retry, the first retry shows none and the second shows one.
		GameConstants.Instance.UnityAdsEveryXRetries = 1;
		GameManager.Instance.Retry();
		Engine.RunFrames(2);
		Assert.True(GameManager.Instance.Retrying);
		Assert.Empty(Advertisement.Shown);
		GameManager.Instance.Retry();
		Engine.RunFrames(2);
		Assert.Single(Advertisement.Shown);
	}

	[Fact]
	public void FacebookSignInPictureLeaderboardAndFriendsInGame()
	{
		string file = Path.GetTempFileName(), old = Environment.GetEnvironmentVariable("FACEBOOK_ACCOUNT");
		// Each line is id;name;score. Entry 1 is never spawned as a friend, so it stands for the
		// signed-in user.
		File.WriteAllLines(file, new[] { "1;Me;30", "2;Ann;50", "3;Bob;40", "4;Cy;10" });
		Environment.SetEnvironmentVariable("FACEBOOK_ACCOUNT", file);
		try
		{
			Play.Menu();
			// Until auto-login is enabled and the game relaunched, the default picture is shown.
			Assert.Equal("Default Profile", Play.Get<Image>("Profile Picture").sprite.name);
			UserConfig.SetFacebookAutoLogin(true);
			Play.Relaunch();
			Assert.True(SPFacebook.instance.IsLoggedIn);
			Sprite picture = Play.Get<Image>("Profile Picture").sprite;
			Assert.Same(SPFacebook.instance.userInfo.GetProfileImage(FacebookProfileImageSize.square), picture.texture);
			Engine.RunFrames(2);
			// Later frames keep the same sprite instead of replacing it.
			Assert.Same(picture, Play.Get<Image>("Profile Picture").sprite);
			FacebookFriendManager friends = FacebookFriendManager.Instance;
			// The next friend above a score: 5 gives id 4 (score 10), and 20 gives id 3 (score
			// 40).
			Assert.Equal("4", friends.GetNextLeaderboardFriendId(5));
			Assert.Equal("3", friends.GetNextLeaderboardFriendId(20));
			Assert.Equal(50, friends.GetScoreForId("2"));
			Play.Get<OLF_Starter>("Starter").StartNewGame();
			Engine.RunFrames(2);
			GameObject[] spawned = Engine.SceneObjects().Where(g => g.name == "Friend(Clone)").ToArray();
			Assert.Equal(new[] { "Ann 50", "Bob 40", "Cy 10" }, spawned.Select(f => Label(f.transform, "Friend Name") + " " + Label(f.transform, "Friend Score")));
			// Friends spawn at x 3 and at half their score in y: 50, 40 and 10 give 25, 20 and 5.
			Assert.Equal(new[] { new Vector3(3, 25, 0), new Vector3(3, 20, 0), new Vector3(3, 5, 0) }, spawned.Select(f => f.transform.position));
			Assert.Same(SPFacebook.instance.friends["2"].GetProfileImage(FacebookProfileImageSize.square), spawned[0].transform.Find("Friend Picture").GetComponent<Image>().sprite.texture);
			// A further call adds two more friends to the three already spawned.
			friends.SpawnInGameFriends(2);
			Assert.Equal(5, Engine.SceneObjects().Count(g => g.name == "Friend(Clone)"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("FACEBOOK_ACCOUNT", old);
			File.Delete(file);
		}
	}

	[Fact]
	public void FriendManagerAbortsWithoutGameplayOrFacebookInit()
	{
		Play.Menu();
		SPFacebook.instance.friendsIds.Add("2");
		// From the menu the spawn aborts, since there is no gameplay instance.
		FacebookFriendManager.Instance.SpawnInGameFriends(10);
		// A fresh, uninitialized SPFacebook makes lookups return an empty id; across the lookup
		// and the new game, two not-ready errors are logged and no friend spawns.
		SPFacebook.instance = new SPFacebook();
		SPFacebook.instance.friendsIds.Add("2");
		Assert.Equal("", FacebookFriendManager.Instance.GetNextLeaderboardFriendId(0));
		Play.Get<OLF_Starter>("Starter").StartNewGame();
		Engine.RunFrames(2);
		Assert.DoesNotContain(Engine.SceneObjects(), g => g.name == "Friend(Clone)");
		Assert.Contains("Error: [FacebookFriendManager] Gameplay.Instance is null. Aborting spawn of InGameFriends", Engine.Logs);
		Assert.Equal(2, Engine.Logs.Count(l => l.StartsWith("Error: [FacebookFriendManager] SPFacebook is not ready")));
	}
}
