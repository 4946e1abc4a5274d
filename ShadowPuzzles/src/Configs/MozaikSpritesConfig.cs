/*
 * Chooses the mosaic picture name for a global level. A fixed table names the picture for chosen
 * levels, and any other level gets a name through MathUtil.random from its episode's six-picture
 * list. Both tables are filled once in the constructor and only read afterwards. The fallback's
 * episode ranges are hard-coded as 50, 100 and 150, the same values as MapConfig's episode end
 * levels, though the two classes share no code.
 */
using System.Collections.Generic;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using ShadowPuzzles.Domain;

namespace ShadowPuzzles.Configs
{
	public sealed class MozaikSpritesConfig : Config<MozaikSpritesConfig, JSonSerializationPolicy>
	{
        public const string FILE_NAME = "mozaikSprites";
        /// <summary>
        /// Keys are global level indexes, and each may appear only once, since Dictionary.Add
        /// throws ArgumentException on a repeated key. The keys in one episode's level range map to
        /// that episode's pictures, and some names are reused later in the range, such as mexico_1
        /// at levels 7 and 34.
        /// </summary>
        private readonly Dictionary<int, string> _mappingLevelNumberToSprite;
        /// <summary>
        /// Six names per episode, used only as the pool for levels missing from the fixed table;
        /// Peru's list serves every unlisted level from 150 upward.
        /// </summary>
        private readonly Dictionary<EpisodeType, List<string>> _mappingEpisodeToSprites;

        public MozaikSpritesConfig() : base( FILE_NAME )
        {
            this._mappingLevelNumberToSprite = new Dictionary<int, string>();
            this._mappingLevelNumberToSprite.Add( 7, MozaikPictureAtlas.mexico_1 );
            this._mappingLevelNumberToSprite.Add( 13, MozaikPictureAtlas.mexico_2 );
            this._mappingLevelNumberToSprite.Add( 17, MozaikPictureAtlas.mexico_3 );
            this._mappingLevelNumberToSprite.Add( 20, MozaikPictureAtlas.mexico_4 );
            this._mappingLevelNumberToSprite.Add( 23, MozaikPictureAtlas.mexico_5 );
            this._mappingLevelNumberToSprite.Add( 32, MozaikPictureAtlas.mexico_6 );
            this._mappingLevelNumberToSprite.Add( 34, MozaikPictureAtlas.mexico_1 );
            this._mappingLevelNumberToSprite.Add( 40, MozaikPictureAtlas.mexico_2 );
            this._mappingLevelNumberToSprite.Add( 43, MozaikPictureAtlas.mexico_3 );
            this._mappingLevelNumberToSprite.Add( 46, MozaikPictureAtlas.mexico_4 );
            this._mappingLevelNumberToSprite.Add( 50, MozaikPictureAtlas.cambodia_1 );
            this._mappingLevelNumberToSprite.Add( 52, MozaikPictureAtlas.cambodia_2 );
            this._mappingLevelNumberToSprite.Add( 59, MozaikPictureAtlas.cambodia_3 );
            this._mappingLevelNumberToSprite.Add( 64, MozaikPictureAtlas.cambodia_4 );
            this._mappingLevelNumberToSprite.Add( 70, MozaikPictureAtlas.cambogia_5 );
            this._mappingLevelNumberToSprite.Add( 74, MozaikPictureAtlas.cambogia_6 );
            this._mappingLevelNumberToSprite.Add( 77, MozaikPictureAtlas.cambodia_1 );
            this._mappingLevelNumberToSprite.Add( 80, MozaikPictureAtlas.cambodia_2 );
            this._mappingLevelNumberToSprite.Add( 89, MozaikPictureAtlas.cambodia_3 );
            this._mappingLevelNumberToSprite.Add( 91, MozaikPictureAtlas.cambodia_4 );
            this._mappingLevelNumberToSprite.Add( 97, MozaikPictureAtlas.cambogia_5 );
            this._mappingLevelNumberToSprite.Add( 103, MozaikPictureAtlas.egypt_1 );
            this._mappingLevelNumberToSprite.Add( 107, MozaikPictureAtlas.egypt_2 );
            this._mappingLevelNumberToSprite.Add( 109, MozaikPictureAtlas.egypt_3 );
            this._mappingLevelNumberToSprite.Add( 118, MozaikPictureAtlas.egypt_4 );
            this._mappingLevelNumberToSprite.Add( 122, MozaikPictureAtlas.egypt_5 );
            this._mappingLevelNumberToSprite.Add( 125, MozaikPictureAtlas.egypt_6 );
            this._mappingLevelNumberToSprite.Add( 128, MozaikPictureAtlas.egypt_1 );
            this._mappingLevelNumberToSprite.Add( 137, MozaikPictureAtlas.egypt_2 );
            this._mappingLevelNumberToSprite.Add( 139, MozaikPictureAtlas.egypt_3 );
            this._mappingLevelNumberToSprite.Add( 145, MozaikPictureAtlas.egypt_4 );
            this._mappingLevelNumberToSprite.Add( 151, MozaikPictureAtlas.peru_1 );
            this._mappingLevelNumberToSprite.Add( 155, MozaikPictureAtlas.peru_2 );
            this._mappingLevelNumberToSprite.Add( 157, MozaikPictureAtlas.peru_3 );
            this._mappingLevelNumberToSprite.Add( 166, MozaikPictureAtlas.peru_4 );
            this._mappingLevelNumberToSprite.Add( 170, MozaikPictureAtlas.peru_5 );
            this._mappingLevelNumberToSprite.Add( 173, MozaikPictureAtlas.peru_6 );

            this._mappingEpisodeToSprites = new Dictionary<EpisodeType, List<string>>();
            var mexicoSprites = new List<string>( new string[]
            {
                MozaikPictureAtlas.mexico_1,
                MozaikPictureAtlas.mexico_2,
                MozaikPictureAtlas.mexico_3,
                MozaikPictureAtlas.mexico_4,
                MozaikPictureAtlas.mexico_5,
                MozaikPictureAtlas.mexico_6,
            } );
            this._mappingEpisodeToSprites.Add( EpisodeType.Mexico, mexicoSprites );
            var cambodiaSprites = new List<string>( new string[]
            {
                MozaikPictureAtlas.cambodia_1,
                MozaikPictureAtlas.cambodia_2,
                MozaikPictureAtlas.cambodia_3,
                MozaikPictureAtlas.cambodia_4,
                MozaikPictureAtlas.cambogia_5,
                MozaikPictureAtlas.cambogia_6,
            } );
            this._mappingEpisodeToSprites.Add( EpisodeType.Cambodia, cambodiaSprites );
            var egyptSprites = new List<string>( new string[]
            {
                MozaikPictureAtlas.egypt_1,
                MozaikPictureAtlas.egypt_2,
                MozaikPictureAtlas.egypt_3,
                MozaikPictureAtlas.egypt_4,
                MozaikPictureAtlas.egypt_5,
                MozaikPictureAtlas.egypt_6
            } );
            this._mappingEpisodeToSprites.Add( EpisodeType.Egypt, egyptSprites );
            var peruSprites = new List<string>( new string[]
            {
                MozaikPictureAtlas.peru_1,
                MozaikPictureAtlas.peru_2,
                MozaikPictureAtlas.peru_3,
                MozaikPictureAtlas.peru_4,
                MozaikPictureAtlas.peru_5,
                MozaikPictureAtlas.peru_6
            } );
            this._mappingEpisodeToSprites.Add( EpisodeType.Peru, peruSprites );
        }

        public string GetSpriteName(int levelNumber)
        {
            // A fixed entry wins over the range checks, so level 34 yields mexico_1 on every call.
            if (this._mappingLevelNumberToSprite.ContainsKey( levelNumber ))
            {
                return this._mappingLevelNumberToSprite[levelNumber];
            }
            // The checks run from the lowest bound up, so a level falls into the first range it is
            // below. For example, 60 is not below 50 but is below 100, so it uses the Cambodia
            // list; negative levels land in Mexico.
            if (levelNumber < 50)
            {
                return MathUtil.random( this._mappingEpisodeToSprites[EpisodeType.Mexico] );
            }
            if (levelNumber < 100)
            {
                return MathUtil.random( this._mappingEpisodeToSprites[EpisodeType.Cambodia] );
            }
            if (levelNumber < 150)
            {
                return MathUtil.random( this._mappingEpisodeToSprites[EpisodeType.Egypt] );
            }
            // Anything at 150 or above, including levels past 199, uses the Peru list.
            return MathUtil.random( this._mappingEpisodeToSprites[EpisodeType.Peru] );
        }
	}
}
