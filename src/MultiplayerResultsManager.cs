/*
 * Shows the result of a finished multiplayer match. Setup rebuilds the match world from its seed.
 * If the previous result was already seen, it goes straight to the end page; otherwise it pushes
 * the results HUD and starts ShowCR. ShowCR plays the opponent's and the player's recorded runs as
 * puppets, with the opponent as the camera's primary target. It waits until both finish or
 * StopShow sets _stop, then removes the HUD and pushes an end page that carries zeros for the run
 * values.
 */
using System.Collections;

using UnityEngine;

using P31RestKit;

public class MultiplayerResultsManager : AutoSingleton<MultiplayerResultsManager>
{
    private MultiplayerMatch _match;
    private float _startTime;

    private MultiplayerResultsHud _hud;

    /// <summary>
    /// Set by StopShow and checked each frame by ShowCR's wait loop; nothing here resets it.
    /// </summary>
    private bool _stop;

    public void Setup(LoadConfigGame configGame)
    {
        this._match = (MultiplayerMatch)configGame.Match;
        
        CameraGame.Instance.Create();
        CameraBackground.Instance.Create();
        GameSpecialFXManager.Instance.Create();

        SeedUtil.SetSeed(this._match.Seed);
        WorldManager.Instance.Create(this._match.GameMode, false, true, false);

        GroundManager.Instance.OpponentDistance = this._match.Matchup.Opponent.Turn.Score;

        MusicManager.Instance.PlayMultiGameMusic();

        if (this._match.Matchup.IsPreviousResultSeen) {
            this.ShowResultScreen();
        } else {
            this._hud = MetroMenuPage.Create<MultiplayerResultsHud>();
            this._hud.Setup(this._match);
            MetroMenuStack.Instance.Push(this._hud, MetroAnimation.none);

            StartCoroutine(this.ShowCR());
        }
    }

    /// <summary>
    /// Seconds since ShowCR set _startTime.
    /// </summary>
    public float GetGameTimer()
    {
        return Time.time - this._startTime;
    }

    public void StopShow()
    {
        this._stop = true;
    }

    private IEnumerator ShowCR()
    {
        yield return new WaitForFixedUpdate();

        Screen.sleepTimeout = -1;

        this._startTime = Time.time;

        GameEvents.OnGameRecordStart();

        var replayVersion = Database.KeyValuesDB.Get(MULTIPLAYER.REPLAY_VERSION, 1);
        ReplayPuppet opponentPuppet = null;

        var opponentReplay = this._match.GetOpponentReplay();
        // Each replay is played only if it is present, non-empty and of the configured version
        // (default 1).
        if (opponentReplay != null && opponentReplay.GetLength() > 0 && opponentReplay.Version() == replayVersion) {

            opponentPuppet = ReplayPuppet.Create(
                this._match.Bike, 
                opponentReplay, 
                10f, 
                this._match.OpponentInfo._displayName,
                this._match.GetOpponentSkinsID(),
                false,
                this._match.Matchup.Opponent.Turn.Score);
            
            opponentPuppet.Play();
            CameraGame.Instance.SetTarget(opponentPuppet.GetTarget());
        }

        ReplayPuppet playerPuppet = null;

        var playerReplay = this._match.GetPlayerReplay();
        if (playerReplay != null && playerReplay.GetLength() > 0 && playerReplay.Version() == replayVersion) {

            playerPuppet = ReplayPuppet.Create(
                this._match.Bike,
                playerReplay,
                20f,
                this._match.PlayerInfo._displayName,
                SkinsManager.Instance.GetCurrentSkins(),
                false,
                0);
            
            playerPuppet.Play();
            
            // With both puppets, the opponent stays the primary camera target and the player
            // becomes the secondary one. With only the player's puppet, it becomes the primary
            // target.
            if (opponentPuppet != null) {
                CameraGame.Instance.SetSecondaryTarget(playerPuppet.GetTarget());
            } else {
                CameraGame.Instance.SetTarget(playerPuppet.GetTarget());
            }
        }

        // The wait, and the two-second pause below, happen only when both puppets exist. With one
        // puppet or none, the result screen follows at once.
        if (opponentPuppet != null && playerPuppet != null) {
            while (!this._stop && (!opponentPuppet.IsOver || !playerPuppet.IsOver)) {
                yield return null;
            }
        }

        if (MetroMenuStack.Instance.Peek() != null &&
            MetroMenuStack.Instance.Peek() is Hud) {
            MetroMenuStack.Instance.Pop();
        }

        if (opponentPuppet != null && playerPuppet != null) {
            yield return new WaitForSeconds(2f);
        }

        GameEvents.OnGameRecordEnd(this._match.Bike, this._match.Matchup.Player.Turn.Score);

        this.ShowResultScreen();
    }

    /// <summary>
    /// Bucks and stars are passed as the current balances. Score, distances, XP and stars picked up
    /// are all passed as 0.
    /// </summary>
    private void ShowResultScreen()
    {
        var lootManager = LootManager.Instance;

        var previousBucks = lootManager.Get(LootItemFactory.Create("buck")).Amount;
        var previousStars = lootManager.Get(LootItemFactory.Create("star")).Amount;
        
        var endRun = MetroMenuPage.Create<MetroMenuMultiplayerModeEndRun>();

        endRun.Setup(this._match.Bike, 0, 0, 0, LevelsManager.Instance.Current,
            0, previousBucks, previousStars, 0, MissionManager.GetStampCount(), null);
        MetroMenuStack.Instance.Push(endRun);
    }
}
