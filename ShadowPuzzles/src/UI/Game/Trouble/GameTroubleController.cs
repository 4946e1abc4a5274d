/*
 * Unity component that hosts the state machine running trouble commands and links those commands
 * to the game scene. The scene controller is assigned in the inspector. CheckTroubles only raises
 * StartStepForTrouble, and WorkWithTroublesCompleted is the event the step summary state waits on
 * before it decides the outcome.
 */
using SyroLio.Core;
using SyroLio.UI;

using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator;

using System;

using UnityEngine;


namespace ShadowPuzzles.UI.Game.Trouble
{
    public sealed class GameTroubleController : MGComponent, IStateMachineContainer
    {
        [SerializeField]
        internal GameSceneController GameController;
        #region Public Events
        /// <summary>
        /// Событие - всех действия по обработке проблем были выполнены
        /// </summary>
        public Action WorkWithTroublesCompleted;
        #endregion
        #region Public Property
        /// <summary>
        /// Created in the constructor with this component as its container.
        /// </summary>
        public readonly StateMachine StateMachine;
        #endregion
        #region Public Methods
        public GameTroubleController()
        {
            StateMachine = new StateMachine(this);
        }
        #endregion
        #region StateMachine
        public void Next(StateCommand previousState)
        {
        }
        public GameObject GameObject
        {
            get
            {
                return gameObject;
            }
        }
        #endregion

        /// <summary>
        /// Forwards to the scene controller, so GameController must be assigned before any trouble
        /// command reads this property.
        /// </summary>
        public CrouseNavigatorController CrouseNavigator
        {
            get
            {
                return GameController.CrouseNavigator;
            }
        }

        public Action StartStepForTrouble;
        public void CheckTroubles()
        {
            // When no handler is attached, nothing happens.
            if (StartStepForTrouble != null)
            {
                StartStepForTrouble.Invoke();
            }
        }
    }
}
