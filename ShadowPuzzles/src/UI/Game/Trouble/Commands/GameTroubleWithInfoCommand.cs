/*
 * Shared start logic for trouble commands that carry a TroubleInfo of type T. The start reads the
 * info, fixes the result of the correctness check, announces the start and, when the trouble is
 * correct, plays the shadow action and sets a time after which OnUpdate runs StartMakeTrouble
 * once.
 */
using UnityEngine;

using SyroLio.Core;
using ShadowPuzzles.Domain.Troubles;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    /// <summary>
    /// Базовый класс для обработки команд проблемы с деталями( детали храняться в Info и доступны наследникам)
    /// туда же выношлена общая логика вызова детали
    /// </summary>
    public abstract class GameTroubleWithInfoCommand<T> : GameTroubleCommand where T : TroubleInfo
    {
        /// <summary>
        /// Time since level load at which the trouble may begin; null when no start is pending.
        /// </summary>
        private float? _timeForTrouble;

        protected abstract void StartMakeTrouble();

        protected T TroubleInfo { get; private set; }
        protected bool IsTroubleCorrectInStart { get; private set; }

        protected sealed override void OnStart(object[] args)
        {
            base.OnStart(args);

            // Uses as, so a first argument of another type leaves TroubleInfo null.
            TroubleInfo = args[0] as T;
            // Stored so later steps, such as the opposite effect, see the result from start time.
            IsTroubleCorrectInStart = IsTroubleCorrect;
            this.TroubleStarted.SafeInvoke(this);
            if (IsTroubleCorrectInStart)
            {
                MonoSingleton<SoundManager>.Instance.PlayEffect(SoundEffect.ShadowAction, false);
                this.Controller.GameController.Demon.ApplyState(animationsyur.EShadowState.Action, true, 1);
                this.Controller.GameController.Demon.PlayTroubleEffect(this.Model.GameType);
                // Example: at 12.0 seconds with a 1.5-second action animation, StartMakeTrouble
                // runs on the first update after 13.5.
                _timeForTrouble = UnityEngine.Time.timeSinceLevelLoad + AppConfig.Game.TimeOfShadowActionAnim;
            }
            else if (!IsHasOppositeEffect)
            {
                FinishCommand(true);
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (_timeForTrouble != null && _timeForTrouble < UnityEngine.Time.timeSinceLevelLoad)
            {
                // Cleared before the call so the trouble starts only once.
                _timeForTrouble = null;
                StartMakeTrouble();
            }
        }
    }
}
