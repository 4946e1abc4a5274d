/*
 * Holds the cursor state that its controller, view and strategy share: where it sits, which
 * quarter it lacks, its turning direction, and whether it may rotate or move.
 */
using SyroLio.Domain;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator
{
    public sealed class CrouseNavigatorModel : DomainObject
    {
        #region Properties

        /// <summary>
        /// One column right and one row down from the upper-left anchor, with Y falling downward:
        /// (0, 1) gives (1, 0).
        /// </summary>
        public PositionInField PositionOfLowerRightAncor => new PositionInField(PositionOfUpperLeftAncor.X + 1, PositionOfUpperLeftAncor.Y - 1);

        #endregion region

        #region Fields

        public PositionInField PositionOfUpperLeftAncor;

        public CrouserType CrouserType;
        public int RotatingPower;
        public bool CanRotate;
        public bool CanMove;

        #endregion

        #region Constructors

        public CrouseNavigatorModel(PositionInField posForUpperLeft, CrouserType crouserType)
        {
            PositionOfUpperLeftAncor = posForUpperLeft;
            CrouserType = crouserType;
            RotatingPower = 1;
            CanRotate = true;
            CanMove = true;
        }

        #endregion Constructors
    }
}
