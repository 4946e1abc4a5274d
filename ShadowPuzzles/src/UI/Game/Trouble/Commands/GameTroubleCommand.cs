using SyroLio.Core;

using UnityEngine;

using ShadowPuzzles.UI.Game.Trouble.States;
using SyroLio.Utils;
using ShadowPuzzles.Domain;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    /// <summary>
    /// Базовый класс для обработки команд проблемы
    /// </summary>
    public abstract class GameTroubleCommand : GameTroubleState
    {
        /// <summary>
        /// Raised from OnStart before the correctness branch, so subscribers are notified even for
        /// troubles that will be ignored.
        /// </summary>
        public System.Action<GameTroubleCommand> TroubleStarted;

        #region Protected Methods

        protected GameTroubleCommand()
        {
        }

        #endregion

        #region Public Property

        /// <summary>
        /// Defaults: a 0.5 s animation, no opposite effect, and an undo step of 0, which is only
        /// meaningful when IsHasOppositeEffect is true.
        /// </summary>
        public virtual float EffectAnimTime
        {
            get { return 0.5f; }
        }

        public virtual bool IsHasOppositeEffect
        {
            get { return false; }
        }

        public virtual int StepForOppositeEffect
        {
            get { return 0; }
        }

        //Проверка корректности проблемы в текущей ситуации (для некоторых заранее ясно что команда будет не корректна и можно ab priori сразу закончить ее)
        public virtual bool IsTroubleCorrect
        {
            get { return true; }
        }

        #endregion

        #region Public Methods

        public virtual void MakeOppositeEffect()
        {
        }

        #endregion

        #region IGameState Implementation

        /// <summary>
        /// Hook for cleaning up visual effects when the game ends mid-trouble.
        /// </summary>
        public virtual void OnGameOver(bool isWin)
        {
        }

        #endregion
    }
}
