/*
 * Draws a ball of the cursor puzzle. OnApplyModel sets the main image to the sprite listed for the
 * model's Type. The public ImgBlick image is the overlay whose alpha BlickElementAnimCommand
 * animates. The sprite list is static and is filled once in the static constructor.
 */
using SyroLio.UI.Atlas;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Elements.PuzzleElement.States;
using System.Collections.Generic;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Crouser.Elements
{
    public class CrousePuzzleElementView : PuzzleElementView
    {
        #region Fields

        static List<string> _spritesNames = null;

        #endregion

        #region Inspector

        [SerializeField]
        private ExtendedImage _mainImage;

        public UnityEngine.UI.Image ImgBlick;
        #endregion

        #region View

        static CrousePuzzleElementView()
        {
            _spritesNames = new List<string>();
            // Position in this list is the colour index: Type 0 selects the first entry and 7 the
            // last, so Type must stay within 0 to 7.
            _spritesNames.Add(Crouse_ElementAtlas.Balls_Red);
            _spritesNames.Add(Crouse_ElementAtlas.Balls_Blue);
            _spritesNames.Add(Crouse_ElementAtlas.Balls_GreenCold);
            _spritesNames.Add(Crouse_ElementAtlas.Balls_Yellow);
            _spritesNames.Add(Crouse_ElementAtlas.Balls_Violet);
            _spritesNames.Add(Crouse_ElementAtlas.Balls_Pink);
            _spritesNames.Add(Crouse_ElementAtlas.Balls_Orange);
            _spritesNames.Add(Crouse_ElementAtlas.Balls_GreenHot);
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
    }
}
