/*
 * Serves as the base popup that observes the AppModel singleton while it is open. It keeps
 * optional coins and lives labels in sync. Subclasses can use Model only after calling
 * base.OnStart.
 */
using System;
using SyroLio.UI;
using SyroLio.Core;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.PopUps
{
    internal abstract class UIPopUpControllerWithAppModel : UIAnimPopUpController, IObserver
    {
        private const string kTextCoins = "coins: {0}";
        private const string kTextLives = "lives: {0}";

        [SerializeField] private Text _txtCoins = null;
        [SerializeField] private Text _txtLives = null;
        protected AppModel Model;

        public override void OnStart(object[] args)
        {
            base.OnStart(args);
            Model = AppModel.Instance;
            Model.AddObserver(this);
            // Refreshes the labels at once instead of waiting for the first model change.
            OnObjectChanged(Model);
        }

        protected override void OnReleaseResources()
        {
            base.OnReleaseResources();
            Model.RemoveObserver(this);
        }

        public virtual void OnObjectChanged(Observable observable)
        {
            // Both labels are optional, and an unassigned one is skipped. The observable argument
            // is ignored and values are read from Model.
            if (_txtCoins != null)
            {
                _txtCoins.text = string.Format(kTextCoins, Model.Player.Coins);
            }
            if (_txtLives != null)
            {
                _txtLives.text = string.Format(kTextLives, Model.Player.Lives);
            }
        }
    }
}
