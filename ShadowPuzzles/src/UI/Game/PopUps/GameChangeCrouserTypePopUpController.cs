/*
 * Lets the player pick a CrouserType from a row of buttons and confirm it. The starting type
 * arrives in args[0] as an int, and each button's index in the list is used as its type. Clicking
 * a button updates the selection and moves a marker image onto that button. The select button
 * closes the popup, with Result holding the last choice.
 */
using ShadowPuzzles.Domain.Crouser;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.PopUps
{
    #region Usings

    #endregion

    internal sealed class GameChangeCrouserTypePopUpController : UIAnimPopUpController
    {
        private CrouserType _resultCrouse;

        [SerializeField]
        private List<Button> _lstCrouseBtns;
        [SerializeField]
        private Button _btnSelect;
        [SerializeField]
        private Image _imgCurrentCrouse;



        public override object Result
        {
            get
            {
                return this._resultCrouse;
            }
        }

        public override void OnStart(object[] args)
        {
            base.OnStart(args);

            // args[0] must be a boxed int, since it is unboxed to int before the cast to the enum.
            _resultCrouse = (CrouserType)((int)args[0]);

            _lstCrouseBtns.ForEach(item =>
            {
                // IndexOf gives the button's position, so the list order must match the enum
                // values. The local copy gives each click handler its own type.
                var crouserType = (CrouserType)_lstCrouseBtns.IndexOf(item);
                item.onClick.AddListener(() => this.OnCroseButtonClick(crouserType));
            });
            _btnSelect.onClick.AddListener(this.OnSelectCrouserClick);

            this.UpdateCrouseView();
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();

            _lstCrouseBtns.ForEach(item =>
            {
                item.onClick.RemoveAllListeners();
            });
            _btnSelect.onClick.RemoveAllListeners();
        }

        private void OnCroseButtonClick(CrouserType crouserType)
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();

            _resultCrouse = crouserType;
            this.UpdateCrouseView();
        }

        private void UpdateCrouseView()
        {
            // The marker is placed at the anchored position of the button whose index equals the
            // type, so a type outside the list range throws here.
            _imgCurrentCrouse.rectTransform.anchoredPosition = _lstCrouseBtns[(int)_resultCrouse].GetComponent<RectTransform>().anchoredPosition;
        }

        private void OnSelectCrouserClick()
        {
            MonoSingleton<SoundManager>.Instance.PlayTapEffect();
            this.Close();
        }
    }
}
