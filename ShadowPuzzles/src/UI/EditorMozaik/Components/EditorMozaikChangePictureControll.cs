/*
 * Shows a list of every mozaik picture sprite and reports the one the user picks. On start the
 * component becomes the list's controller, so the list gets its row count, row height and rows
 * from it. Rows are reused from the list's queue. A pick forwards the sprite name through
 * SelectedNewSprite and hides the panel, as the back button also does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using SyroLio.UI.Controls;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;


namespace ShadowPuzzles.UI.EditorMozaik.Components
{
    public sealed class EditorMozaikChangePictureControll : MGComponent, MGListController
    {
        /// <summary>
        /// Returned as the height of every row, so all rows are spaced equally.
        /// </summary>
        private const int kDistanceBetweenElements = 320;

        [SerializeField] private MGList _mgList;
        [SerializeField] private Button _btnBack;

        public Action<string> SelectedNewSprite;
        /// <summary>
        /// Static, so the picture list is shared by every instance: every sprite of the MozaikPicture
        /// atlas.
        /// </summary>
        private static List<string> _lstAllImagesForMozaik = typeof(MozaikPictureAtlas).GetFields().Select(field => (string)field.GetValue(null)).ToList();

        protected override void OnStart ()
        {
            base.OnStart ();
            // Set before InvalidateData so the refreshed list has a controller to ask for its
            // rows.
            _mgList.ListController = this;
            _mgList.InvalidateData ();
            _btnBack.onClick.AddListener (OnBtnBackClick);
        }

        protected override void OnReleaseResources ()
        {
            base.OnReleaseResources ();
            foreach (var item in _mgList.RowList)
            {
                var chItem = item as EditorMozaikPictureItem;
                chItem.SelectedItem -= OnSelectedItem;
            }
            _btnBack.onClick.RemoveListener (OnBtnBackClick);
        }

        #region MGListController
        public MGComponent GetListRow (MGList list, int rowIndex)
        {
            // A dequeued row is reused and still holds its OnSelectedItem subscription, so the
            // handler is added only to new instances; adding it again would report one pick twice.
            var listRow = (EditorMozaikPictureItem)list.DequeueRow ();
            if (null == listRow)
            {
                listRow = PrefabFactory.CreateInstance<EditorMozaikPictureItem>();
                listRow.SelectedItem += OnSelectedItem;

            }
            // rowIndex indexes straight into the shared sprite list, so it must stay below
            // GetListRowCount.
            listRow.ItemSpriteName = _lstAllImagesForMozaik[rowIndex];
            return listRow;
        }

        public float GetListRowHeight (MGList list)
        {
            return kDistanceBetweenElements;
        }

        public int GetListRowCount ()
        {
            return _lstAllImagesForMozaik.Count;
        }
        #endregion

        private void OnSelectedItem (string spriteName)
        {
            if (SelectedNewSprite != null)
            {
                SelectedNewSprite (spriteName);
            }
            TurnState (false);
        }

        public void TurnState (bool on)
        {
            this.gameObject.SetActive (on);
        }

        private void OnBtnBackClick ()
        {
            TurnState (false);
        }
    }
}
