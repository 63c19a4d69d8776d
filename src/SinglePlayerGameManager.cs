/*
 * Runs a solo game. Setup builds the cameras, effects, powerups and bike, plus a world from a
 * reset seed, notifies the stats, mission and achievement managers, pushes the HUD and starts
 * PlayGameCR. The coroutine waits until the bike passes x = 20 or crashes. It then tracks progress
 * every frame for the one-minute sprint result, the 1k, 2k and 5k times and the distance at the
 * crash. Once the rider stops, it scores the run and credits stars and bucks. It then closes stats
 * and missions, awards XP, level-up and mission rewards, and pushes the end-of-run page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SinglePlayerGameManager : AutoSingleton<SinglePlayerGameManager>
{
    public Bike Bike { get; set; }
    private BikeController BikeController { get; set; }
    private LoadConfigGame _configGame;
    private float _startTime;
    
    public void Setup(LoadConfigGame configGame)
    {
        CameraGame.Instance.Create();
        CameraBackground.Instance.Create();
        GameSpecialFXManager.Instance.Create();

        // Stored before SpawnBike, which reads it to choose the bike.
        this._configGame = configGame;

        PowerupManager.Instance.Create();
        this.BikeController = this.SpawnBike();

        // Solo runs reset the seed instead of using a match seed.
        SeedUtil.ResetSeed();
        WorldManager.Instance.Create(this._configGame.Match.GameMode, true, true, true);

        MusicManager.Instance.PlaySoloGameMusic();

        GameStatsManager.Instance.OnGameStarted(this.Bike);
        MissionManager.Instance.OnGameStarted(this.Bike);
        AchievementsManager.Instance.OnGameStarted();

        var hud = MetroMenuPage.Create<SingleplayerGameHud>();
        hud.Setup(this._configGame.Match, this.BikeController);
        MetroMenuStack.Instance.Push(hud, MetroAnimation.none);

        StartCoroutine(this.PlayGameCR());
    }

    /// <summary>
    /// IsCreated is checked first, so Instance is not touched when no powerup manager exists.
    /// </summary>
    private void OnDestroy()
    {
        if (PowerupManager.IsCreated()) {
            PowerupManager.Instance.Cleanup();
        }
    }

    /// <summary>
    /// Uses the config's match bike, or a random unlocked bike when there is no config. The
    /// controller is looked up on the instance first, then on its children.
    /// </summary>
    private BikeController SpawnBike()
    {
        if (this._configGame != null) {
            this.Bike = this._configGame.Match.Bike;
        } else {
            Debug.Log("NO GAME CONFIG, USING RANDOM BIKE");
            this.Bike = BikesManager.Instance.GetRandomUnlockedBike();
        }

        var go = this.Bike.GameInstance;
        BikeController bikeController = go.GetComponent<BikeController>() ??
                                        go.GetComponentInChildren<BikeController>();

        bikeController.Setup(this.Bike);
        return bikeController;
    }

    private float GetGameTimer()
    {
        return Time.time - this._startTime;
    }

    private IEnumerator PlayGameCR()
    {
        AutoSingleton<Galtevo>.Instance.LogFlurryEvent("singlePlayerStart");

        yield return new WaitForFixedUpdate();

        // The clock starts after the first fixed update, so every milestone time is measured from
        // then.
        this._startTime = Time.time;

        var statsManager = GameStatsManager.Instance;
        var missionManager = MissionManager.Instance;

        CameraGame.Instance.SetTarget(this.BikeController.transform);

        GameEvents.OnGameRecordStart();
        GameEvents.OnGameSetupStarted();

        // Setup phase: half a second, then until the bike passes x = 20 or crashes.
        // OnGameSetupEnded marks its end.
        yield return new WaitForSeconds(0.5f);

        while (!this.BikeController.IsCrashed() && this.BikeController.Position.x <= 20f) {
            yield return null;
        }

        GameEvents.OnGameSetupEnded();

        // Each Maybe is set at most once, so its milestone is recorded and shown only the first
        // time it is reached.
        Maybe<float> time1k = new Maybe<float>();
        Maybe<float> time2k = new Maybe<float>();
        Maybe<float> time5k = new Maybe<float>();
        Maybe<int> startCrashDistance = new Maybe<int>();
        Maybe<int> oneMinuteSprintResult = new Maybe<int>();
        
        var timer = 0f;
        var maxProgress = 0f;

        // Runs until the bike has crashed and the rider has stopped. maxProgress holds this
        // frame's x, taken from the rider after a crash and from the bike before it.
        while (!this.BikeController.IsCrashed() || !this.BikeController.RiderController.HasStoppedMoving()) {
            timer = this.GetGameTimer();
            maxProgress = this.BikeController.IsCrashed() ? 
                this.BikeController.RiderController.Position.x : this.BikeController.Position.x;

            if (!oneMinuteSprintResult.IsSet()) {
                // Example: at 60 s with x = 734.6, the result is 735, and it is shown once as a
                // notification.
                if (timer >= 60f) {
                    var result = Mathf.RoundToInt(maxProgress);
                    oneMinuteSprintResult.Set(result);
                    AutoSingleton<MetroWidgetNotificationManager>.Instance.ShowAchievement(
                        "txt_otherOneMinute".Localize() + ": " + result + "m".Localize(), null, 0.8f);
                }
            }

            if (!time1k.IsSet()) {
                if (maxProgress >= 1000f) {
                    time1k.Set(timer);
                    statsManager.CurrentRun.Record1kTime(this.Bike, time1k.Get());
                    RoadSignManager.Instance.ShowBestTime(LeaderboardType.best1kTime, timer);
                }
            }

            if (!time2k.IsSet()) {
                if (maxProgress >= 2000f) {
                    time2k.Set(timer);
                    statsManager.CurrentRun.Record2kTime(this.Bike, time2k.Get());
                    RoadSignManager.Instance.ShowBestTime(LeaderboardType.best2kTime, timer);
                }
            }

            if (!time5k.IsSet()) {
                if (maxProgress >= 5000f) {
                    time5k.Set(timer);
                    statsManager.CurrentRun.Record5kTime(this.Bike, time5k.Get());
                    RoadSignManager.Instance.ShowBestTime(LeaderboardType.best5kTime, timer);
                }
            }

            // Taken on the first crashed frame the loop sees, from the run's max distance at that
            // moment.
            if (!startCrashDistance.IsSet() && this.BikeController.IsCrashed()) {
                startCrashDistance.Set(
                    Mathf.RoundToInt(statsManager.CurrentRun.GetValue(this.Bike,
                        GameStats.BikeStats.Type.maxDistance)));
            }

            yield return null;
        }

        var score = Mathf.RoundToInt(statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.maxDistance));
        // Example: crash at 600, rider stops at 630, so ragdollDistance is 30.
        var ragdollDistance = score - startCrashDistance.Get();
        statsManager.CurrentRun.RecordAfterCrashMaxDistance(this.Bike, ragdollDistance);
        AchievementsManager.Instance.CheckCrashDistanceAchievements(ragdollDistance);
        AchievementsManager.Instance.CheckScoreAchievement(score);

        if (MetroMenuStack.Instance.Peek() != null &&
            MetroMenuStack.Instance.Peek() is Hud) {
            MetroMenuStack.Instance.Pop();
        }

        statsManager.CurrentRun.RecordLongestRaceInTime(this.Bike, timer);

        var lootManager = LootManager.Instance;
        var rawStars = statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.starsPickedUp);
        // Stars are credited double when the starDoubler item is known, so 12 picked up gives 24.
        // rawStars, not the doubled amount, goes to the events and the end page.
        var starMultiplier = lootManager.KnowsItem(LootItemFactory.Create("starDoubler")) ? 2 : 1;
        AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create("star"), rawStars * starMultiplier));

        // This value is the bucks picked up, and it is credited as bucks.
        var bucksPickedUp = statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.bucksPickedUp);
        AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create("buck"), bucksPickedUp));

        // Read before EndGame is called, so the end page compares against the best as it stood
        // before that call.
        var previousBest = statsManager.Overall.GetMax(GameStats.BikeStats.Type.maxDistance);

        yield return new WaitForSeconds(1f);

        statsManager.EndGame(this.Bike);
        missionManager.EndGame(this.Bike);
        LeaderboardsManager.Instance.SubmitBestOneMinuteSprint(timer, oneMinuteSprintResult.Get());

        yield return null;

        var stunts = statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.numberOfStunts);
        AchievementsManager.Instance.CheckStuntsCount(stunts);

        // Read after this run's stars and bucks were added above and before XP and rewards are
        // redeemed.
        var previousBucks = lootManager.Get(LootItemFactory.Create("buck")).Amount;
        var previousStars = lootManager.Get(LootItemFactory.Create("star")).Amount;

        // Copied before AchieveCompletedMissions runs, so the end page gets the missions as they
        // were during the run.
        var currentMissions = new List<Mission>(this.Bike.CurrentMissions.ToArray());

        // cache this for later
        var previousLicenseID = MissionManager.GetCurrentLicenseID();
        // The stamp count before mission completion is what the end page receives.
        var previousStampCount = MissionManager.GetStampCount();

        // Its return value is passed to GetReward together with the stamp count after completion.
        var stampsBeforeCompletion = missionManager.AchieveCompletedMissions(this.Bike);

        var afterLicenseID = MissionManager.GetCurrentLicenseID();
        // A changed license ID after mission completion raises the unlock event.
        if (previousLicenseID != afterLicenseID) {
            GameEvents.OnLicenseUnlocked(afterLicenseID);
        }

        Preference.Save();

        // Taken before RegisterXP, so the end page receives the level as it was before this run's
        // XP.
        var previousLevel = LevelsManager.Instance.Current;

        var kvdb = Database.KeyValuesDB;
        // Same formula as multiplayer: 10 stunts and a score of 630 give 10 + 63 = 73 XP with the
        // default rates.
        var xpGained = Mathf.RoundToInt(kvdb.Get(XP.STUNT, 1f) * stunts + kvdb.Get(XP.ONEMETER, 0.1f) * score);

        if (LevelsManager.Instance.RegisterXP(xpGained)) { //We DO level up
            foreach (var rewards in LevelsManager.Instance.GetCurrentLevelUpRewards()) { // Redeem level up rewards
                rewards.ForEach(r => r.Redeem());
            }
        }

        List<Reward> missionUnlocks = missionManager.GetReward(MissionManager.GetStampCount(),
            stampsBeforeCompletion);

        // A null list means no mission unlocks.
        if (missionUnlocks != null) {
            missionUnlocks.ForEach(r => r.Redeem());
        }

        var starsPickedUpSingleJump = statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.starsPickedUpSingleJump);
        var totalStars = statsManager.Overall.GetValue(this.Bike, GameStats.BikeStats.Type.totalStars);
        GameEvents.OnGameEnded(score, rawStars, starsPickedUpSingleJump, 
            ragdollDistance, LevelsManager.Instance.Current.Value, totalStars, this.Bike.BikeConfig.BikeID);

        GameEvents.OnGameRecordEnd(this.Bike, score);

        // Waits one frame before pushing the end page.
        yield return null;

        var endRun = MetroMenuPage.Create<MetroMenuSingleModeEndRun>();
        endRun.Setup(this.Bike, score, startCrashDistance.Get(), previousBest, previousLevel,
            xpGained, previousBucks, previousStars, rawStars, previousStampCount, currentMissions);
        MetroMenuStack.Instance.Push(endRun, MetroAnimation.slideDown);
    }
}
