/*
 * Makes the cursor's arrows pulse. Their alpha runs between 0.1 and 1 in one-second linear tweens,
 * and each tween's completion starts the next one in the opposite direction, beginning with a fade
 * out from 1.
 */
using SyroLio.Extentions;
using SyroLio.UI;
using System.Collections.Generic;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator
{
    public sealed class CrouseArrowView : MGComponent
    {
        #region Consts

        const float kMinValue = 0.1f;
        const float kMaxValue = 1;

        #endregion

        #region Inspector

        [UnityEngine.SerializeField]
        List<Image> _lstImgArrow;

        #endregion

        #region API methods

        protected override void OnStart()
        {
            base.OnStart();
            _isIncrease = false;
            PlayAnim();
        }

        #endregion

        #region Methods

        void PlayAnim()
        {
            var fromValue = _isIncrease ? kMinValue : kMaxValue;
            var toValue = _isIncrease ? kMaxValue : kMinValue;
            gameObject.ValueTo(fromValue, toValue, iTween.EaseType.linear, 1, 0, OnUpdateAnim, PlayAnim);
            _isIncrease = !_isIncrease;
        }

        void OnUpdateAnim(float value)
        {
            // Every arrow gets the first arrow's colour with the new alpha, so the list must hold
            // at least one image, and the arrows end up sharing one tint.
            var arrowColor = _lstImgArrow[0].color;
            arrowColor.a = value;
            _lstImgArrow.ForEach(arrow=> arrow.color = arrowColor);
        }

        #endregion

        #region Additional

        bool _isIncrease = false;

        #endregion
    }
}
