/*
 * Makes a set of images pulse by tweening their alpha back and forth between two values without
 * end. OnStart applies the start alpha and calls PlayAnim. Each tween calls PlayAnim again when it
 * completes, and each call flips the direction.
 */
using SyroLio.Extentions;
using SyroLio.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Menu.Components
{
    internal sealed class BlickView : MGComponent
    {
        #region private variables
        [SerializeField]
        private List<Image> _lstBlicks;

        [SerializeField]
        private float _animTime;

        [SerializeField]
        private float _startBlickValue;

        [SerializeField]
        private float _endBlickValue;

        private bool _isStartValue;
        #endregion

        #region public methods
        protected override void OnStart()
        {
            base.OnStart();
            UpdateValue(_startBlickValue);
            _isStartValue = true;
            PlayAnim();
        }
        #endregion
        #region private methods
        private void PlayAnim()
        {
            float fromValue = _isStartValue ? _startBlickValue : _endBlickValue;
            float toValue = _isStartValue ? _endBlickValue : _startBlickValue;
            gameObject.ValueTo(fromValue, toValue, iTween.EaseType.easeOutCubic, _animTime, 0, UpdateValue, PlayAnim);
            // Flipped after the tween is started, so the next call runs the other way.
            _isStartValue = !_isStartValue;
        }

        /// <summary>
        /// Also sets the images' RGB to white; only the alpha comes from the tween.
        /// </summary>
        private void UpdateValue(float value)
        {
            _lstBlicks.ForEach(item => item.color = new Color(1,1,1, value) );
        }


        #endregion
    }
}
