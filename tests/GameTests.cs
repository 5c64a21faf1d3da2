/*
 * Each test loads a level through GamePlay, drives it with the example's commands, and checks
 * objects by name, component fields and the captured console output. Start points standard output
 * at a fresh StringWriter before loading, so Count sees only that test's lines, including scene
 * loads and ad shows. Do runs semicolon-separated commands in order, and each wait advances the
 * shared clock. Statics such as PlayerPrefs and Time carry over between tests; only the scene is
 * rebuilt.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each thing the scripts do, through the example's scene and commands, then their rules.
// The engine's state is static: the tests stay in this one class, which xunit runs in sequence.
public class GameTests
{
	static StringWriter output;

	static void Start(int level)
	{
		Console.SetOut(output = new StringWriter());
		GamePlay.Load(level);
	}

	static void Do(string commands)
	{
		// Trim drops the space after each semicolon; without it the first word would be empty and
		// match no command.
		foreach (var c in commands.Split(';')) GamePlay.Command(c.Trim().Split(' '));
	}

	static bool Active(string name) => GamePlay.Find(name).activeSelf;
	static T Get<T>(string name) => GamePlay.Find(name).GetComponent<T>();
	/// <summary>
	/// Splitting on the text gives one more piece than there are occurrences: two occurrences give
	/// three pieces, so the count is 2.
	/// </summary>
	static int Count(string text) => output.ToString().Split(text).Length - 1;

	[Fact]
	public void LevelStartShowsInstructionsThenTheLevelAndItsRider()
	{
		Start(3);
		// Waits of 2.9 and then 0.2 seconds bracket the three-second mark at which the
		// instructions give way to the level.
		Do("wait 2.9");
		Assert.True(Active("Instruction3"));
		Assert.False(Active("Level3"));
		Do("wait 0.2");
		Assert.False(Active("Instruction3"));
		Assert.True(Active("Level3"));
		// Level 3 is child 2 of Levels, and its rider is that level's child 0.
		var rider = GamePlay.Find("Levels").transform.GetChild(2).GetChild(0);
		Assert.Same(rider, Get<BikeCamera>("MainCamera").target);
		Assert.Same(rider, Get<BikeCamera>("MainCamera").BikerMan);
		Assert.Same(rider, Get<MapCanvasController>("Map").playerTransform);
	}

	[Fact]
	public void LevelSelectionIgnoresNumbersOutside1To6()
	{
		Start(1);
		// Selections 0 and 7 leave only level 1 active, while 6 activates level 6 beside it.
		Do("wait 3.1; send GameController Level_slection 0; send GameController Level_slection 7; send GameController Level_slection 6");
		Assert.Equal(new[] { 1, 6 }, Enumerable.Range(1, 6).Where(i => Active("Level" + i)));
	}

	[Fact]
	public void PauseAndResume()
	{
		Start(1);
		Do("wait 0.1; send GameController _Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Active("Pause"));
		// While paused, timeScale 0 makes deltaTime 0, so 170 seconds (the Time Up count below)
		// cannot drain the time bar.
		Do("wait 170; send GameController _Resume");
		Assert.False(Active("Fail"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(Active("Pause"));
	}

	[Fact]
	public void BackLoadsTheMainMenu()
	{
		Start(1);
		var loading = GamePlay.Find("Loading");
		Do("wait 0.1; send GameController _Pause; send GameController _Back");
		Assert.True(loading.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Loaded scene MainMenu", output.ToString());
		Assert.Null(GamePlay.Find("GameController"));
	}

	[Theory, InlineData(1, true), InlineData(2, false)]
	public void LevelEndFreezesAndPromptsRatingOnOddLevelsOnly(int level, bool prompt)
	{
		Start(level);
		Do("wait 0.1; send GameController _LevelEnd");
		Assert.True(Active("LevelComplete"));
		Assert.Equal(prompt, Active("RateUs"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RetryLoadsTheSameLevelAgain()
	{
		Start(2);
		var loading = GamePlay.Find("Loading");
		Do("wait 3.1; send GameController _Retry; wait 0.1");
		Assert.True(loading.activeSelf);
		// Two loads: the first from Start and the one the retry triggers.
		Assert.Equal(2, Count("Loaded scene GamePlay"));
		Assert.True(Active("Instruction2"));
	}

	[Theory, InlineData(2, 3), InlineData(6, 6)]
	public void NextLevelStaysAt6AndUnlocksTheOneAfter(int level, int next)
	{
		Start(level);
		PlayerPrefs.SetInt("UnlockLevels", 5);
		Do("wait 0.1; send GameController _Next; wait 0.1");
		Assert.Equal(next, PlayerPrefs.GetInt("LevelNo"));
		// UnlockLevels starts at 5. Finishing level 2 leaves it at 5, and finishing level 6 raises
		// it to 7, while the level number stays at 6.
		Assert.Equal(Math.Max(5, level + 1), PlayerPrefs.GetInt("UnlockLevels"));
		Assert.True(Active("Instruction" + next));
	}

	[Theory, InlineData("send GameController _BikeHealth", 34, "Health Down"), InlineData("wait 1", 170, "Time Up")]
	public void HealthAndTimeBarsFailTheLevelOnlyWhenTheClampReaches0(string command, int times, string reason)
	{
		Start(1);
		// After the 0.1 wait, times − 1 commands leave the bar above 0, and the last one brings it
		// to 0: 34 health messages or 170 one-second waits.
		Do("wait 0.1;" + string.Join(";", Enumerable.Repeat(command, times - 1)));
		Assert.False(Active("Fail"));
		Do(command);
		Assert.True(Active("Fail"));
		Assert.Equal(reason, Get<Text>("FailLine2").text);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void RatingPromptYesOpensTheUrlAndNoHidesIt()
	{
		Start(1);
		Do("wait 0.1; send GameController _LevelEnd; send GameController OnYes");
		Assert.False(Active("RateUs"));
		Assert.Contains("OpenURL", output.ToString());
		Do("send GameController _LevelEnd; send GameController OnNo");
		Assert.False(Active("RateUs"));
		Assert.Equal(1, Count("OpenURL"));
	}

	[Fact]
	public void CarChaseEndsOnceAtExactlyZeroDamage()
	{
		Start(1);
		var car = Get<CarCollisionDetection>("Car");
		Do("wait 0.1; hit Car; hit Car");
		Assert.Equal(1, car.CarDamage);
		// Each hit takes 0.43333334 off the bar: two hits leave about 0.1333, and hits three and
		// four take damage from 3 to −1 with the bar clamped at 0.
		Assert.Equal(1 - 2 * 0.43333334f, Get<Image>("CarBar").fillAmount, 4);
		Do("hit Car; hit Car");
		Assert.Equal(-1, car.CarDamage);
		Assert.Equal(0, Get<Image>("CarBar").fillAmount);
		Assert.Equal(5, Get<SWS.splineMove>("Car").paused);
		Do("wait 2.9");
		Assert.False(Active("LevelComplete"));
		Do("wait 0.2");
		Assert.True(Active("LevelComplete"));
		Do("send GameController _Resume; wait 2");
		Assert.Null(GamePlay.Find("Car"));
		// Although damage went past 0, the ending log line appears only once.
		Assert.Equal(1, Count("level6"));
	}

	[Fact]
	public void PrisonerDiesOnTheFourthHit()
	{
		Start(1);
		var bar = Get<Image>("PrisonerBar");
		Do("wait 0.1");
		foreach (var fill in new[] { 0.75f, 0.5f, 0.25f })
		{
			Do("hit Prisoner");
			Assert.Equal(fill, bar.fillAmount);
			Assert.False(Active("DeathCamera"));
		}
		Do("hit Prisoner");
		Assert.Equal(0, bar.fillAmount);
		Assert.True(Active("DeathCamera"));
		Assert.Same(GamePlay.Find("Prisoner").transform, Get<UnityStandardAssets.Utility.SmoothFollow>("DeathCamera").target);
		Assert.True(Active("PrisonerBlood"));
		Assert.False(Get<SWS.splineMove>("Prisoner").enabled);
		Assert.True(Get<Animator>("Prisoner").GetBool("is_die"));
		Do("wait 3.1");
		Assert.True(Active("LevelComplete"));
		Do("send GameController _Resume; wait 2");
		Assert.Null(GamePlay.Find("Prisoner"));
	}

	[Fact]
	public void ShooterKillsAnEnemyInTwoShotsAndRestoresItsAimOnExit()
	{
		Start(1);
		var ik = Get<IKControl>("Shooter");
		var rest = ik.rightHandObj;
		Do("wait 0.1; enter Shooter enemy");
		Assert.True(Active("FiringGun"));
		Assert.False(Active("IdleGun"));
		Assert.Same(GamePlay.Find("enemyAim").transform, ik.rightHandObj);
		// At one shot a second, the timer passes 1 s within these 63 frames, so the first shot
		// lands and halves the bar; the next second's shot kills.
		Do("wait 1.05");
		Assert.Equal(0.5f, Get<Image>("enemyBar").fillAmount);
		Assert.True(Active("enemyBlood"));
		Do("wait 1");
		Assert.False(Get<BoxCollider>("enemy").enabled);
		Assert.True(Get<Animator>("enemy").GetBool("is_die"));
		Assert.Equal(5, Get<SWS.splineMove>("enemy").paused, 1);
		Do("wait 1.05");
		Assert.True(Active("LevelComplete"));
		Do("exit Shooter enemy");
		Assert.Same(rest, ik.rightHandObj);
		Assert.True(Get<RayCastEffect>("Shooter").flag);
		Assert.True(Active("IdleGun"));
		Assert.False(Active("FiringGun"));
	}

	[Fact]
	public void Level4EndsOnlyWhenBothEnemiesDied()
	{
		Start(4);
		// Killing the first enemy on level 4 alone must not complete the level; only the second
		// death does.
		Do("wait 3.1; enter Shooter enemy; wait 3.1; exit Shooter enemy");
		Assert.False(Active("LevelComplete"));
		Assert.False(Active("DeathCamera"));
		Do("enter Shooter enemy1; wait 3.1");
		Assert.True(Active("LevelComplete"));
		Assert.True(Active("DeathCamera"));
	}

	[Fact]
	public void GunFiresABulletEachFrameThatLivesFiveSeconds()
	{
		Start(1);
		Do("enter Shooter enemy; wait 1");
		// 60 frames with the gun firing leave one bullet clone per frame.
		Assert.Equal(60, Engine.objects.Count(o => o.name == "Bullet(Clone)"));
		Do("exit Shooter enemy; wait 5.1");
		// After 5.1 seconds every clone's five-second delayed destroy has passed.
		Assert.Equal(0, Engine.objects.Count(o => o.name == "Bullet(Clone)"));
	}

	[Fact]
	public void HintTriggerShowsTheText()
	{
		Start(1);
		Do("enter Hint Rider");
		Assert.True(Active("HintText"));
	}

	[Fact]
	public void SpinnerTurns100DegreesASecond()
	{
		Start(1);
		var spinner = GamePlay.Find("Spinner").transform;
		Do("wait 0.1");
		var from = spinner.eulerAngles.y;
		Do("wait 1");
		Assert.Equal(100, spinner.eulerAngles.y - from, 1);
	}

	[Fact]
	public void AudioClampsVolumesAndPlaysEachClipOnItsOwnSource()
	{
		Start(1);
		var audio = Get<Z.ZAudioManager>("Audio");
		Assert.Same(audio, Z.ZAudioManager.Instance);
		var sources = GamePlay.Find("Audio").components.OfType<AudioSource>().ToArray();
		audio.SoundVolume = 1.5f;
		audio.MusicVolume = -0.2f;
		// Setting 1.5 clamps to 1 and −0.2 clamps to 0; source 0 carries sounds and source 1
		// music.
		Assert.Equal(new[] { 1f, 0f }, sources.Select(s => s.volume));
		var sound = new AudioClip();
		audio.PlaySound(sound);
		Assert.Same(sound, sources[0].clip);
		Assert.True(sources[0].isPlaying);
		Assert.False(sources[1].isPlaying);
		var music = new AudioClip();
		audio.PlayMusic(music);
		Assert.Same(music, sources[1].clip);
		Assert.True(sources[1].isPlaying);
	}

	[Fact]
	public void RewardedVideoLoadsWithTheSettingsIdAndShowsOnlyWhenLoaded()
	{
		Start(1);
		var ads = Get<AdmobRewardedIntertstitial>("Ads");
		ads.show();
		Do("wait 0.1");
		Assert.Equal(0, Count("Ad shown: rewarded video"));
		Assert.True(ads.isAdAvailable);
		Assert.Equal(1, Count("ID:" + Z.ZSettings.Instance.GetAdmobRewadedAdId()));
		ads.Load();
		Z.ZSettings.Instance.AdmobRewardedAdId = "";
		// With one rewarded video loaded, two shows in a row display it once, and the empty id
		// makes the next load fail.
		Do("send Ads show; send Ads show; wait 0.1");
		Assert.Equal(1, Count("Ad shown: rewarded video"));
		Assert.Contains("HandleAdFailedToLoad", output.ToString());
		Assert.False(ads.isAdAvailable);
		ads.Load();
		// Three "ID:" lines: the load at startup and the two Load calls.
		Assert.Equal(3, Count("ID:"));
	}

	[Fact]
	public void LevelCompleteShowsBothAdsEachTimeItIsEnabled()
	{
		Start(1);
		Do("wait 0.1; send GameController _LevelEnd");
		// Hiding LevelComplete and ending again re-enables it, which shows both ads a second time.
		GamePlay.Find("LevelComplete").SetActive(false);
		Do("wait 0.1; send GameController _LevelEnd");
		Assert.Equal(2, Count("Ad shown: interstitial"));
		Assert.Equal(2, Count("Ad shown: banner"));
	}

	[Fact]
	public void LogViewerDrawsEachGuiPass()
	{
		Start(1);
		Do("wait 1");
		// One second is 60 frames, each with one OnGUI pass.
		Assert.Equal(60, Get<Reporter>("LogViewer").drawPasses);
	}
}
