/*
 * Trouble that fades in a black shadow over every puzzle element and fades it out again when the
 * opposite effect runs. Fading goes through an iTween value tween on this object, whose callback
 * writes the alpha to each element's shadow image. The fade-out schedules completion after the
 * same duration, and game over or resource release stops any running tween.
 */
using SyroLio.Core;
using SyroLio.Extentions;

using ShadowPuzzles.UI.Game.Mozaik.Elements;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.Domain.Troubles;

using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.Trouble.Commands
{
    [Singletone]
    internal sealed class GameTroubleBlowShadowCommand : GameTroubleWithInfoCommand<TroubleBlowShadowInfo>
    {
        #region Public Property

        public override bool IsHasOppositeEffect
        {
            get
            {
                return true;
            }
        }

        public override int StepForOppositeEffect
        {
            get
            {
                // Step at which the opposite effect is due: with StepForAction 3 and
                // DurationInStep 2 it is 5.
                return TroubleInfo.StepForAction + TroubleInfo.DurationInStep;
            }
        }

        public override float EffectAnimTime
        {
            get
            {
                return AppConfig.Troubles.TroubleShadowAnimTime;
            }
        }

        #endregion

        #region Protected Methods

        protected override void StartMakeTrouble()
        {
            // Tweens alpha from 0 to 1 over EffectAnimTime with no delay. Unlike
            // MakeOppositeEffect it does not schedule finishing, so the command stays active while
            // the shadow is shown.
            iTweenExtention.ValueTo(this.gameObject, 0, 1, iTween.EaseType.linear, EffectAnimTime, 0, OnChangeShadowFade);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            iTween.Stop(gameObject);
        }

        #endregion

        #region Public Methods
        
        public override void MakeOppositeEffect()
        {
            base.MakeOppositeEffect();
            iTweenExtention.ValueTo(this.gameObject, 1, 0, iTween.EaseType.linear, EffectAnimTime, 0, OnChangeShadowFade);
            // Finishing is scheduled for when the fade-out tween ends.
            ScheduleUpdate(EffectAnimTime);
        }

        #endregion

        #region Private Methods

        protected override void OnScheduledUpdate()
        {
            base.OnScheduledUpdate();
            this.FinishCommand(true);
        }

        #endregion

        #region event handlers

        private void OnChangeShadowFade(float value)
        {
            foreach (var item in FieldController.Instance.LstPuzzlesElements)
            {
                // Only alpha varies and the colour stays black, so a value of 0 hides the shadow
                // and 1 shows it fully.
                item.View.ImgShadow.color = new Color(0, 0, 0, value);
            }
        }

        #endregion

        #region IGameState Implementation

        public override void OnGameOver(bool isWin)
        {
            base.OnGameOver(isWin);

            // The tween is stopped first so a pending callback cannot overwrite the reset to zero
            // alpha below.
            iTween.Stop(gameObject);

            OnChangeShadowFade(0);
        }
        #endregion
    }
}
