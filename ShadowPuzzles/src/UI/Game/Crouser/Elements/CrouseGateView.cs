/*
 * Draws a gate. The sprite is picked by the element's Type from a fixed list of eight colours.
 * SetDirection turns the gate toward the half of the field it lies in. Both lookup tables are
 * static and are filled once by the static constructor.
 */
using SyroLio.Extentions;
using SyroLio.UI.Atlas;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ShadowPuzzles.UI.Game.Crouser.Elements
{
    public class CrouseGateView : PuzzleElementView
    {
        #region Fields

        static List<string> _spritesNames = null;
        static Dictionary<MoveDirection, float> _mappingDirectionToElementAngle = null;

        #endregion

        #region Inspector

        [SerializeField]
        private ExtendedImage _mainImage;

        #endregion

        #region View

        static CrouseGateView()
        {
            _spritesNames = new List<string>();
            // Order matters: model.Type indexes this list, so Type must be 0 to 7.
            _spritesNames.Add(Crouse_GatesAtlas.Sides_Red);
            _spritesNames.Add(Crouse_GatesAtlas.Sides_Blue);
            _spritesNames.Add(Crouse_GatesAtlas.Sides_GreenCold);
            _spritesNames.Add(Crouse_GatesAtlas.Sides_Yellow);
            _spritesNames.Add(Crouse_GatesAtlas.Sides_Violet);
            _spritesNames.Add(Crouse_GatesAtlas.Sides_Pink);
            _spritesNames.Add(Crouse_GatesAtlas.Sides_Orange);
            _spritesNames.Add(Crouse_GatesAtlas.Sides_GreenHot);

            _mappingDirectionToElementAngle = new Dictionary<MoveDirection, float>();
            // Z rotation in degrees for each facing; the unrotated art faces right.
            _mappingDirectionToElementAngle.Add(MoveDirection.Right,0);
            _mappingDirectionToElementAngle.Add(MoveDirection.Down, -90);
            _mappingDirectionToElementAngle.Add(MoveDirection.Left, -180);
            _mappingDirectionToElementAngle.Add(MoveDirection.Up, 90);
        }

        protected override void OnApplyModel(PuzzleElementInfo model)
        {
            base.OnApplyModel(model);
            if (model != null)
                _mainImage.SetSprite(_spritesNames[model.Type]);
        }

        protected override void OnModelChanged(PuzzleElementInfo model)
        {
        }

        #endregion

        public void SetDirection(bool isVerticalType)
        {
            MoveDirection direction = MoveDirection.None;
            if (isVerticalType)
            {
                // A vertical gate faces right when its column is past half the field width,
                // otherwise left. For example, with Width 6, X 4 gives Right (0°) and X 3 gives
                // Left (-180°). The model must already be applied, because Model.Position is read.
                direction = Model.Position.X > FieldController.Instance.Width / 2 ? MoveDirection.Right : MoveDirection.Left;
            }
            else
            {
                direction = Model.Position.Y > FieldController.Instance.Height / 2 ? MoveDirection.Up : MoveDirection.Down;
            }
            CachedTransform.eulerAngles = new Vector3(0, 0, _mappingDirectionToElementAngle[direction]);
        }
    }
}
