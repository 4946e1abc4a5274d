/*
 * Animates the fairy flying to a newly reached level, then hands over to the ready state. OnStart
 * reads the target level from args[0] and may play the lock animation once. It then runs
 * MoveFairyToNextLevelCommand toward the target's fairy position. When that command completes, a
 * target with no score also plays OpeningLevelAnimCommand. OnLevelOpen then applies
 * MapSceneReadyState with the target level, which opens that level's popups.
 */
using SyroLio.Core;
using ShadowPuzzles.UI.Map.Commands;
using ShadowPuzzles.UI.Map.Components;

namespace ShadowPuzzles.UI.Map.States
{    internal sealed class MapSceneShowOpeningNextLevelState : MapSceneState
    {
        #region private variables
        private int _targetLevel;

        private MapScrollItem _lockedLevel;
        #endregion

        #region public methods
        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            _targetLevel = (int)args[0];
            CreateLockedLevel();
            MoveFairyToNextLevelCommand.Parametrs parametrs = new MoveFairyToNextLevelCommand.Parametrs(1f,.5f, MapScroll.GetFairyPosForLevel(_targetLevel));
            Controller.StateMachine.Execute<MoveFairyToNextLevelCommand>(parametrs).AsyncToken.AddResponder(new Responder<StateCommand>(OnFairyMovedToTarget));
        }

        /// <summary>
        /// A level that already has a score skips the opening animation. OnLevelOpen is then called
        /// with null, which it does not use.
        /// </summary>
        private void OnFairyMovedToTarget(StateCommand command)
        {
            if (IsLastOpenLevel(_targetLevel))
                Controller.StateMachine.Execute<OpeningLevelAnimCommand>(MapScroll.GetLevelItemByIndex(_targetLevel),.6f).AsyncToken.AddResponder(new Responder<StateCommand>(OnLevelOpen));
            else
                OnLevelOpen(null);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Plays only for a target with a score of 0, and only while IsLastOpenLevelAnimPlayed is
        /// false. The flag is set right after the animation starts, so later runs skip it.
        /// </summary>
        private void CreateLockedLevel()
        {
            if (IsLastOpenLevel(_targetLevel) && !Model.Player.Statistic.IsLastOpenLevelAnimPlayed)
            {
                MapScroll.GetLevelItemByIndex(_targetLevel).LockLevelAnim();
                Model.Player.Statistic.IsLastOpenLevelAnimPlayed = true;
            }
        }

        private void OnLevelOpen(StateCommand command)
        {
            Controller.StateMachine.ApplyState<MapSceneReadyState>(_targetLevel);
        }
        #endregion
    }
}
