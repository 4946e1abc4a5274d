/*
 * Keeps the timing and duration constants for troubles. A static table shared by every instance
 * records which trouble types each game type may use. Unlike the other configs here, it has no
 * base class and no file name.
 */
using System.Collections.Generic;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;

namespace ShadowPuzzles.Configs
{
    public sealed class TroublesConfig
    {
        public readonly int MinTroubleDuration = 1;
        public readonly int MaxTroubleDuration = 50;
        public readonly float TroubleFreezeAnimTime = 0.6f;
        public readonly float TroubleUnfreezeAnimTime = 0.5f;
        public readonly float TroubleMoveElementTime = 2.0f;
        public readonly float ChangeCrouseTypeAnimTime = 2.0f;
        public readonly float TroubleShadowAnimTime = 2.0f;
        public readonly float TroubleShadowDeleyBeforeTrouble = 1.0f;

        /// <summary>
        /// Crouser gets seven types, and Pipe and Mozaik get four each. All three share
        /// Freeze_Elements, Swap_Elements and Blow_Shadow; each remaining type belongs to only one
        /// game type.
        /// </summary>
        private static Dictionary<GameType, List<TroubleType>> _mappingGameTypeToTroubleList;

        static TroublesConfig()
        {
            _mappingGameTypeToTroubleList = new Dictionary<GameType, List<TroubleType>>();

            var croserTroubles = new List<TroubleType>();
            var pipeTroubles = new List<TroubleType>();
            var mozaikTroubles = new List<TroubleType>();

            croserTroubles.Add( TroubleType.Freeze_Elements );
            croserTroubles.Add( TroubleType.Move_Element_Outside_Field );
            croserTroubles.Add( TroubleType.Swap_Elements );
            croserTroubles.Add( TroubleType.Blow_Shadow );
            croserTroubles.Add( TroubleType.Change_Crouser_Rotate_Power_To_180 );
            croserTroubles.Add( TroubleType.Change_Crouser_Rotate_Side );
            croserTroubles.Add( TroubleType.Change_Crouser_Type );
            _mappingGameTypeToTroubleList.Add( GameType.Crouser, croserTroubles );

            pipeTroubles.Add( TroubleType.Freeze_Elements );
            pipeTroubles.Add( TroubleType.Swap_Elements );
            pipeTroubles.Add( TroubleType.Blow_Shadow );
            pipeTroubles.Add( TroubleType.Change_Position_Of_Pipe_End );
            _mappingGameTypeToTroubleList.Add( GameType.Pipe, pipeTroubles );

            mozaikTroubles.Add( TroubleType.Freeze_Elements );
            mozaikTroubles.Add( TroubleType.Swap_Elements );
            mozaikTroubles.Add( TroubleType.Blow_Shadow );
            mozaikTroubles.Add( TroubleType.Change_Empty_Element );
            _mappingGameTypeToTroubleList.Add( GameType.Mozaik, mozaikTroubles );
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so a change a caller makes to it persists
        /// for every later caller; a game type without an entry throws KeyNotFoundException.
        /// </summary>
        public List<TroubleType> GetTroublesForGameType(GameType gameType)
        {
            return _mappingGameTypeToTroubleList[gameType];
        }
    }
}
