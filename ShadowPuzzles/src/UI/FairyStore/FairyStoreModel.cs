/*
 * Store state for the costume being browsed. CurrentSkin starts at the costume in use, and the
 * flags compare it with the app model's active costume, its unlocked list and the level progress.
 */
using SyroLio.Domain;
using Sources.ShadowPuzzles.Domain;

namespace ShadowPuzzles.UI.FairyStore
{
	public class FairyStoreModel : DomainObject
	{
		public readonly AppModel AppModel;

		public FairyCostume CurrentSkin;

		public FairyStoreModel(AppModel appModel)
		{
			AppModel = appModel;
			CurrentSkin = AppModel.FairySkin;
		}

		public bool IsCurrentCostumeUsed
		{
			get
			{
				return AppModel.FairySkin == CurrentSkin;
			}
		}

		public bool IsCurrentCostumeNotBought
		{
			get 
			{
				return !AppModel.LstUnlockedFairyCostumes.Contains(CurrentSkin);
			}
		}

		public bool IsCanBuy
		{
			get
			{
				// E.g. a costume unlocked at level 12 can be bought once LastUnlockedLevel is 12
				// or more.
				return (AppConfig.Map.GetLevelForUnlockFairy(CurrentSkin) <= AppModel.LastUnlockedLevel);
			}
		}
	}
}
