/*
 * Runs the slam tutorial. Setup builds the cameras, effects, the configured bike and a world from
 * a reset seed, pushes the tutorial HUD and starts PlayGameCR. The coroutine shows an intro popup
 * with the game paused and then counts slams. A slam counts only when the bike has first risen at
 * least 5 above the ground and is then touching the ground while Input.Slam is true. Reaching the
 * target (default 3) shows a closing popup and calls the postGame callback, while a crash before
 * that reloads through LoadingManager.
 */
using System;
using System.Collections;
using UnityEngine;

public class SlamTutorialGameManager : AutoSingleton<SlamTutorialGameManager>
{
    public Bike Bike { get; set; }
    private BikeController BikeController { get; set; }
    /// <summary>
    /// Armed once the bike is 5 above the ground. Each counted slam disarms it, so one landing
    /// counts once and the next slam needs another climb.
    /// </summary>
    private bool _slamsAreMonitored;
    public int SlamCount { get; private set; }
    /// <summary>
    /// Called only after a successful tutorial; it may be null.
    /// </summary>
    private Action _postGame;
    
    public void Setup(LoadConfigGame configGame, Action postGame)
    {
        this._postGame = postGame;

        CameraGame.Instance.Create();
        CameraBackground.Instance.Create();
        GameSpecialFXManager.Instance.Create();

        this.Bike = configGame.Match.Bike;

        var go = this.Bike.GameInstance;
        this.BikeController = go.GetComponent<BikeController>() ?? go.GetComponentInChildren<BikeController>();
        this.BikeController.Setup(this.Bike);

        SeedUtil.ResetSeed();
        WorldManager.Instance.Create(configGame.Match.GameMode, true, false, false);

        MusicManager.Instance.PlaySoloGameMusic();

        var hud = MetroMenuPage.Create<SlamTutorialHud>();
        hud.Setup(configGame.Match, this.BikeController);
        MetroMenuStack.Instance.Push(hud, MetroAnimation.none);

        StartCoroutine(this.PlayGameCR());
    }

    private IEnumerator PlayGameCR()
    {
        var target = Database.KeyValuesDB.Get(TUTORIAL.SLAM_TARGET, 3);

        yield return new WaitForFixedUpdate();

        var statsManager = GameStatsManager.Instance;
        statsManager.OnGameStarted(this.Bike);

        CameraGame.Instance.SetTarget(this.BikeController.transform);

        yield return new WaitForSeconds(1.5f);

        // The pause is skipped while loading, yet the popup's callback still calls Resume.
        if (LoadingManager.Instance.IsLoading() == false) {
            PauseManager.Instance.Pause();
        }

        AutoSingleton<Galtevo>.Instance.LogFlurryEvent("slamTutorial_Intro");

        TutorialManager.ShowTutorialPopup(
            "txt_tutorialGameSlamPopupTitle".Localize(),
            "txt_tutorialGameSlamPopupDescription".Localize(),
            "txt_ok".Localize(),
            TutorialSpriteID.TUTORIALSLAM,
            () => PauseManager.Instance.Resume());

        this._slamsAreMonitored = false;

        while (!this.BikeController.IsCrashed() && (this.SlamCount < target)) {

            if (!this._slamsAreMonitored) {
                // Height is measured against the ground at the bike's x. For example, the bike at
                // y = 12 over ground at 6 gives 6, which arms counting.
                var groundHeight = GroundManager.Instance.GetGroundHeight(this.BikeController.Position.x);
                var elevationGain = this.BikeController.Position.y - groundHeight;

                if (elevationGain >= 5f) {
                    this._slamsAreMonitored = true;
                }
            }

            if (this._slamsAreMonitored && this.BikeController.IsTouchingGround() && this.BikeController.Input.Slam) {
                this.SlamCount++;

                AutoSingleton<Galtevo>.Instance.LogFlurryEvent("slamTutorial_count" + this.SlamCount);

                this._slamsAreMonitored = false;
            }

            yield return null;
        }

        // The closing popup is shown only when the target was reached, not after a crash.
        if (this.SlamCount >= target) {
            yield return new WaitForSeconds(1f);

            if (LoadingManager.Instance.IsLoading() == false) {
                PauseManager.Instance.Pause();
            }

            TutorialManager.ShowTutorialPopup(
                "txt_tutorialGameSlamConclusionPopupTitle".Localize(),
                "txt_tutorialGameSlamConclusionPopupDescription".Localize(),
                "txt_done".Localize(),
                TutorialSpriteID.SLAMTUTORIAL02,
                () => PauseManager.Instance.Resume());
            yield return new WaitForSeconds(1f);
        }

        if (MetroMenuStack.Instance.Peek() != null &&
            MetroMenuStack.Instance.Peek() is Hud) {
            MetroMenuStack.Instance.Pop();
        }

        yield return new WaitForSeconds(1f);

        statsManager.EndGame(this.Bike);

        // Success runs _postGame; a crash before the target calls LoadingManager.Reload instead.
        if (this.SlamCount >= target) {
            if (this._postGame != null) {
                this._postGame();
            }
        } else {
            LoadingManager.Instance.Reload();
        }
    }
}
