/*
 * Controls the two-by-two cursor that moves over the puzzle field. InitializeCrouser builds a
 * fresh model with its upper-left anchor at (0, 1), hands it to the view and builds the
 * NavigatorStrategy over that same model. It must run before GetTargetPos or Strategy is used.
 * Movement and switching on or off go through the state machine, which the constructor creates
 * with this object as its container.
 */
using System;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.Strategy;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator
{
    public class CrouseNavigatorController : MGComponent, IStateMachineContainer
    {
        #region Properties

        public CrouseNavigatorModel Model { get; private set; }
        internal NavigatorStrategy Strategy { get; private set; }

        #endregion

        #region Events/Delegates

        public Action PuzzlesPositionsChanged;
        /// <summary>
        /// The tutorial steps subscribe to CrouserPositionChanged and StartChangeOfPuzzlePosition
        /// with += and remove themselves with -=.
        /// </summary>
        public Action<PositionInField> CrouserPositionChanged;
        public Action StartChangeOfPuzzlePosition;

        #endregion

        #region Inspector

        [SerializeField]
        internal CrouseNavigatorView View;

        #endregion

        #region Fields

        public readonly StateMachine StateMachine;

        #endregion

        #region Methods

        public void InitializeCrouser(CrouserType type,bool withChangedPosition = true)
        {
            Model = new CrouseNavigatorModel(new PositionInField(0, 1), type);
            View.Model = Model;
            if (withChangedPosition)
                View.CachedTransform.position = GetTargetPos();
            Strategy = new NavigatorStrategy(Model);
        }

        public void MakeStep(PositionInField targetPos)
        {
            StateMachine.ApplyState<CrouseMoveToPointState>(targetPos);
        }

        public Vector3 GetTargetPos()
        {          
            Vector2 upperLeftPos = FieldController.Instance.GetPosForElement(Model.PositionOfUpperLeftAncor);
            Vector2 lowerRightPos = FieldController.Instance.GetPosForElement(Model.PositionOfLowerRightAncor);
            // Midpoint of the two anchor cells, keeping the current z; for example, cells placed
            // at (0, 100) and (50, 50) give (25, 75).
            return new Vector3(upperLeftPos.x +(lowerRightPos.x - upperLeftPos.x)/2, lowerRightPos.y + (upperLeftPos.y - lowerRightPos.y) / 2, CachedTransform.position.z);
        }

        public void TurnOn(bool on)
        {
            if (on)
                StateMachine.ApplyState<CrouseNavigatorReadyState>();
            else
                StateMachine.ApplyState<CrouseNavigatorStopState>();
        }

        #region IStateMachineContainer

        public GameObject GameObject { get { return gameObject; } }

        public virtual void Next(StateCommand previousState)
        {
        }

        #endregion IStateMachineContainer

        #endregion


        public CrouseNavigatorController()
        {
            // StateMachine is readonly, so the constructor is the only place where it can be
            // assigned.
            StateMachine = new StateMachine(this);
        }
    }
}
