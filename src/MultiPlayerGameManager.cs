/*
 * Runs one multiplayer turn: Setup builds the cameras, effects and the player's bike, and a world
 * seeded with the match seed, then starts PlayGameCR. The coroutine plays the opponent's recorded
 * run as a puppet and records the player's own run, forcing a crash once the configured time limit
 * passes. After the rider stops, it scores the run and sends the turn with the replay through
 * BackendMatchupManager. It then waits for either backend handler to set _turnSet before it pushes
 * the end-of-run page. If the app is paused before PlayGameCR has sent the turn,
 * OnApplicationPause sends one without a replay.
 */
using System.Collections;
using UnityEngine;
using P31RestKit;

public class MultiPlayerGameManager : AutoSingleton<MultiPlayerGameManager>
{
    private Bike Bike { get; set; }
    private BikeController BikeController { get; set; }
    private MultiplayerMatch _match;
    private float _startTime;
    /// <summary>
    /// Rounded max distance at the moment of the crash, before the ragdoll slides on. It stays 0
    /// until the crash, and OnApplicationPause checks that to choose which distance to send.
    /// </summary>
    private int _bikeDistance;
    /// <summary>
    /// Set by either backend handler; PlayGameCR polls it to get past the wait on the loading
    /// overlay.
    /// </summary>
    private bool _turnSet;
    /// <summary>
    /// True once PlayGameCR has issued SetTurn, so a later pause submits nothing more.
    /// </summary>
    private bool _turnSent;

    private MultiplayerGameHud _hud;

    public void Setup(LoadConfigGame configGame)
    {
        CameraGame.Instance.Create();
        CameraBackground.Instance.Create();
        GameSpecialFXManager.Instance.Create();

        // The cast throws if Match is another match type. It must run before SpawnBike and the
        // coroutine, which both read _match.
        this._match = ((MultiplayerMatch)configGame.Match);
        this._turnSet = false;
        this._turnSent = false;

        this.BikeController = this.SpawnBike();

        // The seed is set before WorldManager.Create so the generated world follows the match
        // seed.
        SeedUtil.SetSeed(this._match.Seed);
        WorldManager.Instance.Create(this._match.GameMode, true, true, true);

        // Turn scores are rounded max distances (see PlayGameCR), which is why the opponent's
        // score can be used as a ground distance.
        GroundManager.Instance.OpponentDistance = this._match.Matchup.Opponent.Turn.Score;

        MusicManager.Instance.PlayMultiGameMusic();

        GameStatsManager.Instance.OnGameStarted(this.Bike);
        AchievementsManager.Instance.OnGameStarted();

        this._hud = MetroMenuPage.Create<MultiplayerGameHud>();
        this._hud.Setup(this._match, this.BikeController);
        MetroMenuStack.Instance.Push(this._hud, MetroAnimation.none);

        // Started last, so the HUD, world and bike all exist when the coroutine first runs.
        StartCoroutine(this.PlayGameCR());
    }

    /// <summary>
    /// Takes the match's bike, or a random unlocked bike when there is no match. The controller is
    /// looked up on the instance itself first, then on its children.
    /// </summary>
    private BikeController SpawnBike()
    {
        if (this._match != null) {
            this.Bike = this._match.Bike;
        } else {
            Debug.Log("NO GAME CONFIG, USING RANDOM BIKE");
            this.Bike = BikesManager.Instance.GetRandomUnlockedBike();
        }

        var go = this.Bike.GameInstance;
        go.name = "Bike";

        var bikeController = go.GetComponent<BikeController>() ?? go.GetComponentInChildren<BikeController>();
        bikeController.Setup(this.Bike);
        
        return bikeController;
    }

    /// <summary>
    /// Seconds since PlayGameCR recorded _startTime; the value has no meaning before that
    /// coroutine's first fixed update.
    /// </summary>
    public float GetGameTimer()
    {
        return Time.time - this._startTime;
    }

    private IEnumerator PlayGameCR()
    {
        yield return new WaitForFixedUpdate();

        // -1 is Unity's never-sleep value, so the screen stays on during the run.
        Screen.sleepTimeout = -1;

        this._startTime = Time.time;

        // The opponent is replayed only for a non-empty replay whose version equals the configured
        // replay version (default 1); otherwise the player rides alone.
        var opponentReplay = this._match.GetOpponentReplay();
        if (opponentReplay != null && opponentReplay.GetLength() > 0 && opponentReplay.Version() ==
            Database.KeyValuesDB.Get(MULTIPLAYER.REPLAY_VERSION, 1)) {
            ReplayPuppet.Create(
                this.Bike,
                opponentReplay,
                10f,
                this._match.OpponentInfo._displayName,
                this._match.GetOpponentSkinsID(),
                true,
                this._match.Matchup.Opponent.Turn.Score).Play();
        }

        GameEvents.OnGameRecordStart();
        // The recorder sits on the player's bike object, and its replay is sent with the turn
        // below.
        var recorder = this.BikeController.gameObject.AddComponent<ReplayRecorder>();
        recorder.StartRecording();

        var statsManager = GameStatsManager.Instance;

        CameraGame.Instance.SetTarget(this.BikeController.transform);

        // Time limit in seconds from the key-value store, 45 when unset.
        const float defaultMultiplayerTime = 45f;
        var multiplayerTime = Database.KeyValuesDB.Get(MULTIPLAYER.TIMER, defaultMultiplayerTime);
        var timer = 0f;

        // The loop ends only by a crash. Reaching the limit calls Crash, and the loop exits once
        // IsCrashed reports it. timer keeps the last elapsed time for the longest-race stat.
        while (!this.BikeController.IsCrashed()) {
            timer = GetGameTimer();

            if (timer >= multiplayerTime) {
                this.BikeController.Crash();
            }

            yield return null;
        }

        // Captured at the crash, before the rider stops, so the ragdoll slide can be measured
        // separately below.
        this._bikeDistance = Mathf.RoundToInt(statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.maxDistance));

        while (!this.BikeController.RiderController.HasStoppedMoving()) {
            yield return null;
        }

        var score = Mathf.RoundToInt(statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.maxDistance));
        // Example: crash at 812, rider stops at 840, so score is 840 and ragdollDistance is 28.
        var ragdollDistance = score - this._bikeDistance;
        statsManager.CurrentRun.RecordAfterCrashMaxDistance(this.Bike, ragdollDistance);
        AchievementsManager.Instance.CheckCrashDistanceAchievements(ragdollDistance);
        AchievementsManager.Instance.CheckScoreAchievement(score);

        // Pops the game HUD only if it is still the top page.
        if (MetroMenuStack.Instance.Peek() != null &&
            MetroMenuStack.Instance.Peek() is Hud) {
            MetroMenuStack.Instance.Pop();
        }

        statsManager.CurrentRun.RecordLongestRaceInTime(this.Bike, timer);

        var starsPickedUp = statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.starsPickedUp);
        var previousBest = statsManager.Overall.GetMax(GameStats.BikeStats.Type.maxDistance);

        // Recording goes on for two more seconds after the rider stops.
        yield return new WaitForSeconds(2f);

        recorder.StopRecording();

        statsManager.EndGame(this.Bike);

        yield return null;

        var stunts = statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.numberOfStunts);
        AchievementsManager.Instance.CheckStuntsCount(stunts);

        var kvdb = Database.KeyValuesDB;
        // XP is the stunt rate (default 1) times stunts plus the per-meter rate (default 0.1)
        // times score, rounded. For example, 4 stunts and a score of 840 give 4 + 84 = 88.
        var xpGained = Mathf.RoundToInt(kvdb.Get(XP.STUNT, 1f) * stunts + kvdb.Get(XP.ONEMETER, 0.1f) * score);
        // Subscribed just before the request; they are removed only in OnDestroy.
        BackendEvents.TurnSetSuccessEvent += this.OnSetTurnSuccess;
        BackendEvents.TurnSetFailedEvent += this.OnSetTurnFail;
        // From this point on, OnApplicationPause sends nothing.
        this._turnSent = true;
        // The retry count sent is the larger of the match's count and the player's count; the
        // crash distance and the recorded replay go with the score.
        BackendMatchupManager.Instance.SetTurn(score, xpGained, starsPickedUp,
            Mathf.Max(this._match.RetryCount, this._match.GetPlayerRetryCount()), this._bikeDistance, recorder.GetReplay());
        // The turn handlers pop this overlay.
        MetroMenuStack.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());

        // Success and failure both set _turnSet, so the end page appears either way.
        while (!this._turnSet) {
            yield return null;
        }

        var lootManager = LootManager.Instance;

        // Balances are read after the turn is set and passed to the end page as the previous
        // amounts.
        var previousBucks = lootManager.Get(LootItemFactory.Create("buck")).Amount;
        var previousStars = lootManager.Get(LootItemFactory.Create("star")).Amount;

        var starsPickedUpSingleJump = statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.starsPickedUpSingleJump);
        var totalStars = statsManager.Overall.GetValue(this.Bike, GameStats.BikeStats.Type.totalStars);
        GameEvents.OnGameEnded(score, starsPickedUp, starsPickedUpSingleJump,
            Mathf.RoundToInt(ragdollDistance), LevelsManager.Instance.Current.Value, totalStars, this.Bike.BikeConfig.BikeID);
        GameEvents.OnGameRecordEnd(this.Bike, score);

        var endRun = MetroMenuPage.Create<MetroMenuMultiplayerModeEndRun>();
        endRun.Setup(this.Bike, score, this._bikeDistance, previousBest, LevelsManager.Instance.Current,
            xpGained, previousBucks, previousStars, starsPickedUp, MissionManager.GetStampCount(), null);
        MetroMenuStack.Instance.Push(endRun, MetroAnimation.slideDown);

        // Preferences are saved after the end page has been pushed.
        Preference.Save();
    }

    /// <summary>
    /// Removes the backend handlers so events raised after destruction no longer reach this
    /// instance.
    /// </summary>
    private void OnDestroy()
    {
        BackendEvents.TurnSetSuccessEvent -= this.OnSetTurnSuccess;
        BackendEvents.TurnSetFailedEvent -= this.OnSetTurnFail;
    }

    /// <summary>
    /// When the app is paused before the turn is sent, the current progress is submitted without a
    /// replay.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause) {
            if (this._turnSent == false) {
                var statsManager = GameStatsManager.Instance;

                // Uses whatever the current run holds at the moment of the pause.
                var score = Mathf.RoundToInt(statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.maxDistance));
                var starsPickedUp = statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.starsPickedUp);

                var stunts = statsManager.CurrentRun.GetValue(this.Bike, GameStats.BikeStats.Type.numberOfStunts);
                var kvdb = Database.KeyValuesDB;
                var xpGained = Mathf.RoundToInt(kvdb.Get(XP.STUNT, 1f) * stunts + kvdb.Get(XP.ONEMETER, 0.1f) * score);

                // No turn is sent without a match.
                if (this._match != null) {

                    // _bikeDistance is still 0 until the crash is measured, so in that case the
                    // current score is sent as the crash distance.
                    if (this._bikeDistance > 0) {
                        BackendMatchupManager.Instance.SetTurn(score, xpGained, starsPickedUp,
                            Mathf.Max(this._match.RetryCount, this._match.GetPlayerRetryCount()), this._bikeDistance, null);
                    }
                    else {
                        BackendMatchupManager.Instance.SetTurn(score, xpGained, starsPickedUp,
                            Mathf.Max(this._match.RetryCount, this._match.GetPlayerRetryCount()), score, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pops the loading overlay and releases PlayGameCR. The guard makes a repeated event do
    /// nothing.
    /// </summary>
    private void OnSetTurnSuccess()
    {
        if (!this._turnSet) {
            MetroMenuStack.Instance.Pop();
            this._turnSet = true;
        }
    }

    private void OnSetTurnFail()
    {
        if (!this._turnSet) {
            MetroMenuStack.Instance.Pop();
            this._turnSet = true;
        }
    }
}
