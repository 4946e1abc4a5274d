/*
 * A list entry in a popup for picking a trouble type: it shows the type's name and passes that
 * type to Clicked when its button is pressed.
 */
using System;
using SyroLio.UI;
using ShadowPuzzles.Domain.Troubles;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles.CreateNewTrouble
{
    internal sealed class TroubleListPopUpItem : MGComponent
   {
        /// <summary>
        /// Public delegate field that the owning list assigns to receive the chosen type.
        /// </summary>
        public Action<TroubleType> Clicked; 

        #region Editor fields
        [SerializeField]
        private Button _btnItem = null;

        [SerializeField]
        private Text _txtDescription = null;
        #endregion


       private TroubleType _troubleType;

       public TroubleType TroubleType
       {
           get { return _troubleType; }
           // Setting the type also updates the label, with underscores shown as spaces, so a name
           // such as A_B appears as "A B".
           set
           {
               _troubleType = value;
               _txtDescription.text = TroubleType.ToString().Replace("_", " ");
           }
       }

       #region Override

		protected override void OnStart()
		{
			base.OnStart();
            _btnItem.onClick.AddListener( OnClick );
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();
            _btnItem.onClick.RemoveListener( OnClick );
		}

		#endregion

        /// <summary>
        /// Raises Clicked with the type most recently set.
        /// </summary>
        void OnClick()
        {
            Clicked.SafeInvoke( TroubleType );
        }
    }
}
