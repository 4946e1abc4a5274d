/*
 * Renders one pipe puzzle cell as two stacked images, a tube and a water overlay, whose sprites
 * come from two static lookup tables keyed by the element's type. When a model is applied or
 * changes, the view looks its type up in both tables and sets each image's sprite. Water
 * visibility is set separately, through the alpha of the water image. The tables are built once in
 * the static constructor and shared by every instance.
 */
using SyroLio.UI;
using SyroLio.UI.Atlas;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI.Game.Elements;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.Pipe.Elements
{
    #region Usings

    #endregion

    public class PipePuzzleElementView : PuzzleElementView
    {
        /// <summary>
        /// Maps each of the 16 element types to a tube sprite key. OnModelChanged indexes it
        /// directly, so a type missing here makes that lookup throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<PuzzleElementType, string> _mappingTypeToTubeSprite;
        /// <summary>
        /// Uses the same 16 keys as the tube table and gives the matching water overlay sprite.
        /// Both tables must cover the same types, since OnModelChanged reads both for every model.
        /// </summary>
        private static Dictionary<PuzzleElementType, string> _mappingTypeToWaterSprite;

        #region Fields

        [SerializeField]
        private ExtendedImage _imgTube;
        [SerializeField]
        private ExtendedImage _imgWater;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once, before the first use of the type. Dictionary.Add throws on a duplicate key,
        /// so listing a type twice here would make type initialization fail and leave the class
        /// unusable.
        /// </summary>
        static PipePuzzleElementView()
        {
            _mappingTypeToTubeSprite = new Dictionary<PuzzleElementType, string>();
            _mappingTypeToTubeSprite.Add(PuzzleElementType.None, PipeElementsAtlas.DontSelect_Element);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.Left, PipeElementsAtlas.Start_Left);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.Up, PipeElementsAtlas.Start_Top);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.Right, PipeElementsAtlas.Start_Right);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.Down, PipeElementsAtlas.Start_Down);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.LeftUp, PipeElementsAtlas.Duo_TopLeft);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.LeftRight, PipeElementsAtlas.Strait_Horisontal);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.LeftDown, PipeElementsAtlas.Duo_LeftDown);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.UpRight, PipeElementsAtlas.Duo_RightTop);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.UpDown, PipeElementsAtlas.Strait_Vertical);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.RightDown, PipeElementsAtlas.Duo_RightDown);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.LeftUpRight, PipeElementsAtlas.Trio_Top);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.LeftUpDown, PipeElementsAtlas.Trio_Left);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.LeftRightDown, PipeElementsAtlas.Trio_Down);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.UpRightDown, PipeElementsAtlas.Trio_Right);
            _mappingTypeToTubeSprite.Add(PuzzleElementType.LeftUpRightDown, PipeElementsAtlas.CrossLine);

            _mappingTypeToWaterSprite = new Dictionary<PuzzleElementType, string>();
            _mappingTypeToWaterSprite.Add(PuzzleElementType.None, PipeWaterAtlas.Square_Alpha);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.Left, PipeWaterAtlas.ManaStart_Left);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.Up, PipeWaterAtlas.ManaStart_Top);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.Right, PipeWaterAtlas.ManaStart_Right);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.Down, PipeWaterAtlas.ManaStart_Down);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.LeftUp, PipeWaterAtlas.ManaDuo_LeftTop);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.LeftRight, PipeWaterAtlas.ManaStrait_Horisontal);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.LeftDown, PipeWaterAtlas.ManaDuo_LeftDown);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.UpRight, PipeWaterAtlas.ManaDuo_RightTop);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.UpDown, PipeWaterAtlas.ManaStrait_Vertical);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.RightDown, PipeWaterAtlas.ManaDuo_RightDown);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.LeftUpRight, PipeWaterAtlas.ManaTrio_Top);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.LeftUpDown, PipeWaterAtlas.ManaTrio_Left);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.LeftRightDown, PipeWaterAtlas.ManaTrio_Down);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.UpRightDown, PipeWaterAtlas.ManaTrio_Right);
            _mappingTypeToWaterSprite.Add(PuzzleElementType.LeftUpRightDown, PipeWaterAtlas.ManaCross);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Water visibility is stored only as the alpha of the water image, so the getter reads
        /// back whatever alpha was last set.
        /// </summary>
        public float WaterLevel
        {
            get
            {
                return _imgWater.Image.color.a;
            }
            set
            {
                // Setting rebuilds the colour as white with the given alpha, so any tint on the
                // water image is replaced. For example, 0 makes the overlay fully transparent and
                // 1 makes it fully opaque.
                _imgWater.Image.color = new Color(1, 1, 1, value);
            }
        }

        #endregion

        #region Events

        protected override void OnApplyModel(PuzzleElementInfo model)
        {
            base.OnApplyModel(model);
            // OnModelChanged dereferences the model, so a null model only runs the base handling
            // and leaves both sprites as they were.
            if (model != null)
            {
                this.OnModelChanged(model);
            }
        }

        protected override void OnModelChanged(PuzzleElementInfo model)
        {
            // The model's Type is cast to PuzzleElementType before the lookup, so its numeric
            // value must equal one of the enum members listed in the tables.
            _imgTube.SetSprite(_mappingTypeToTubeSprite[(PuzzleElementType)model.Type]);
            _imgWater.SetSprite(_mappingTypeToWaterSprite[(PuzzleElementType)model.Type]);
        }

        #endregion
    }
}
