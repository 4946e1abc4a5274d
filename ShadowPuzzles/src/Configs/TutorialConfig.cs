/*
 * Answers whether a level is a tutorial level and supplies a description for each trouble type,
 * both from tables filled in the constructor.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using ShadowPuzzles.Domain.Troubles;

namespace ShadowPuzzles.Configs
{
	public sealed class TutorialConfig : Config<TutorialConfig, JSonSerializationPolicy>
    {
        public const string FILE_NAME = "Tutorial";
        /// <summary>
        /// Levels 0, 1, 4 and 7 are tutorial levels; IsTutorialLevel only checks membership, so the
        /// order of this list has no effect.
        /// </summary>
        readonly List<int> _lstTutorialLevels;
        /// <summary>
        /// Has one entry for each of the nine trouble types that TroublesConfig assigns to any game
        /// type, so a type added to a game there needs an entry here as well.
        /// </summary>
        readonly Dictionary<TroubleType, string> _mappingTrobleTypeToDescribe;
        
		public TutorialConfig() : base( FILE_NAME )
		{
            this._lstTutorialLevels = new List<int>();
            this._lstTutorialLevels.Add(0);
            this._lstTutorialLevels.Add(1);
            this._lstTutorialLevels.Add(4);
            this._lstTutorialLevels.Add(7);

            _mappingTrobleTypeToDescribe = new Dictionary<TroubleType, string>();
            _mappingTrobleTypeToDescribe.Add( TroubleType.Blow_Shadow, "Shadow will hide all puzzle elements in a certain number of steps" );
            _mappingTrobleTypeToDescribe.Add( TroubleType.Change_Crouser_Rotate_Power_To_180, "Shadow will double the rotating power of cursor in a certain number of steps" );
            _mappingTrobleTypeToDescribe.Add( TroubleType.Change_Crouser_Rotate_Side, "Shadow will change direction of cursor rotation in a certain number of steps" );
            _mappingTrobleTypeToDescribe.Add( TroubleType.Change_Crouser_Type, "Shadow will change cursor type in a certain number of steps" );
            _mappingTrobleTypeToDescribe.Add( TroubleType.Change_Empty_Element, "Shadow will change missing mozaik element" );
            _mappingTrobleTypeToDescribe.Add( TroubleType.Change_Position_Of_Pipe_End, "Shadow will change one of pipe source elements" );
            _mappingTrobleTypeToDescribe.Add( TroubleType.Freeze_Elements, "Shadow will freeze puzzle element in a certain number of steps. You can not move this element" );
            _mappingTrobleTypeToDescribe.Add( TroubleType.Move_Element_Outside_Field, "Shadow will throw puzzle element out field" );
            _mappingTrobleTypeToDescribe.Add( TroubleType.Swap_Elements, "Shadow will swap two puzzle elements" );
		}

        public bool IsTutorialLevel(int level)
        {
            return this._lstTutorialLevels.Contains( level );
        }

        /// <summary>
        /// Uses the indexer, so a trouble type with no description throws KeyNotFoundException
        /// rather than returning null.
        /// </summary>
        public string GetTroubleDescription(TroubleType troubleType)
        {
            return this._mappingTrobleTypeToDescribe[troubleType];
        }
	}
}
