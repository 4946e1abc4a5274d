/*
 * One row of the picture list. It shows a sprite name as text and that sprite as its image, and
 * raises SelectedItem with the name when its button is clicked. The name is kept only in the text
 * label, so the getter reads the label back.
 */
using System;
using SyroLio.Core;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using SyroLio.UI.Controls;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorMozaik.Components
{
    public sealed class EditorMozaikPictureItem : MGComponent
    {
        [SerializeField] private Button _btnChoseImg;
        [SerializeField] private Text _txtImageSpriteName;
        [SerializeField] private ExtendedImage _imgOfItem;

        public Action<string> SelectedItem;

        public string ItemSpriteName 
        {
            get{ return _txtImageSpriteName.text; }
            set 
            {
                _txtImageSpriteName.text = value;
                // Uses the getter, which returns the text just set.
                _imgOfItem.SetSprite (ItemSpriteName);
            }
        }

        protected override void OnStart ()
        {
            base.OnStart ();
            _btnChoseImg.onClick.AddListener (OnItemClick);
        }

        protected override void OnReleaseResources ()
        {
            base.OnReleaseResources ();
            _btnChoseImg.onClick.RemoveListener (OnItemClick);
        }

        private void OnItemClick ()
        {
            SelectedItem.SafeInvoke (ItemSpriteName);
        }
    }
}
