/*
 * Resolves the state and tutorial command types that the game scene uses for one game type. A
 * static constructor fills five lookup tables once, each mapping Crouser, Pipe and Mozaik to a
 * type. An instance only stores its game type, and each property looks up the type on every read.
 * Callers such as the step summary state pass these types to the state machine to switch states.
 */
using System;
using System.Collections.Generic;
using SyroLio.Core;

using ShadowPuzzles.UI.Game.States;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.Game.Commands;


using ShadowPuzzles.UI.Game.Crouser.States;
using ShadowPuzzles.UI.Game.Pipe.States;
using ShadowPuzzles.UI.Game.Mozaik.States;
using ShadowPuzzles.UI.Game.Mozaik.Commands;
using ShadowPuzzles.UI.Game.Commands.TutorialCommands;


namespace ShadowPuzzles.UI.Game.Strategy
{
    public sealed class GameSceneStrategy
    {
        /// <summary>
        /// Each dictionary is written only in the static constructor and read only by the matching
        /// property below.
        /// </summary>
        private static Dictionary<GameType, Type> _mappingGameTypeToInitializeState;
        private static Dictionary<GameType, Type> _mappingGameTypeToReadyState;
        private static Dictionary<GameType, Type> _mappingGameTypeToSummaryState;
        private static Dictionary<GameType, Type> _mappingGameTypeToGameOverState;
        private static Dictionary<GameType, Type> _mappingGameTypeToTutorialCommand;

        /// <summary>
        /// The lookup key for every property; it is fixed for the life of the instance.
        /// </summary>
        private readonly GameType _gameType;

        public GameSceneStrategy(GameType currentGameType)
        {
            _gameType = currentGameType;
        }

        #region Init Mapping Struct

        /// <summary>
        /// Runs once, before the first use of the class. Add throws on a duplicate key, so listing
        /// a game type twice in one table makes type initialization fail, and every later use of
        /// the class then throws.
        /// </summary>
        static GameSceneStrategy()
        {
            _mappingGameTypeToInitializeState = new Dictionary<GameType,Type>();
            _mappingGameTypeToInitializeState.Add(GameType.Crouser, typeof(CrouserGameInitializeState));
            _mappingGameTypeToInitializeState.Add(GameType.Pipe, typeof(PipeGameInitializeState));
            _mappingGameTypeToInitializeState.Add(GameType.Mozaik, typeof(MozaikGameInitializeState));

            _mappingGameTypeToReadyState = new Dictionary<GameType, Type>();
            _mappingGameTypeToReadyState.Add(GameType.Crouser, typeof(CrouserGameReadyState));
            _mappingGameTypeToReadyState.Add(GameType.Pipe, typeof(PipeGameReadyState));
            _mappingGameTypeToReadyState.Add(GameType.Mozaik, typeof(MozaikGameReadyState));


            _mappingGameTypeToSummaryState = new Dictionary<GameType, Type>();
            _mappingGameTypeToSummaryState.Add(GameType.Crouser, typeof(CrouserGameSummaryOfStepState));
            _mappingGameTypeToSummaryState.Add(GameType.Pipe, typeof(PipeGameSummaryOfStepState));
            _mappingGameTypeToSummaryState.Add(GameType.Mozaik, typeof(MozaikGameSummaryOfStepState));

            _mappingGameTypeToGameOverState = new Dictionary<GameType, Type>();
            _mappingGameTypeToGameOverState.Add(GameType.Crouser, typeof(CrouseGameOverState));
            _mappingGameTypeToGameOverState.Add(GameType.Pipe, typeof(PipeGameOverState));
            _mappingGameTypeToGameOverState.Add(GameType.Mozaik, typeof(MozaikGameOverState));

            _mappingGameTypeToTutorialCommand = new Dictionary<GameType, Type>();
            _mappingGameTypeToTutorialCommand.Add(GameType.Crouser, typeof(GameCrouserTutorialStepCommand));
            _mappingGameTypeToTutorialCommand.Add(GameType.Pipe, typeof(GamePipeTutorialStepCommand));
            _mappingGameTypeToTutorialCommand.Add(GameType.Mozaik, typeof(GameMozaikTutorialCommand));
        }
        #endregion


        /// <summary>
        /// Each getter uses the Dictionary indexer, so a game type with no entry throws
        /// KeyNotFoundException when the property is read, not when the strategy is constructed.
        /// </summary>
        public Type InitializeState { get { return _mappingGameTypeToInitializeState[_gameType]; } }
        public Type ReadyState { get { return _mappingGameTypeToReadyState[_gameType]; } }
        public Type SummaryState { get { return _mappingGameTypeToSummaryState[_gameType]; } }
        public Type GameOverState { get { return _mappingGameTypeToGameOverState[_gameType]; } }
        public Type TutorialCommand { get { return _mappingGameTypeToTutorialCommand[_gameType]; } }

    }
}
