/*
 * Shows one fairy costume in the store, either as the animated fairy or as a lock sprite. Setting
 * FairySkin updates both the lock sprite and the fairy costume. IsLocked only chooses which of the
 * two is visible, so the two setters can be called in either order.
 */
using System.Collections.Generic;
using UnityEngine;
using Sources.ShadowPuzzles.Domain;
using SyroLio.UI;
using SyroLio.UI.Atlas;
using ShadowPuzzles.UI.Game.Unit;
using animationsyur;

namespace ShadowPuzzles.UI.FairyStore.Components
{
	public sealed class FairyStoreItem : MGComponent
	{
		/// <summary>
		/// Lock sprite name for each costume. Only the costumes added in the static constructor
		/// have an entry, so setting FairySkin to any other costume throws KeyNotFoundException.
		/// </summary>
		private static Dictionary<FairyCostume, string> _mappingFairyToSpriteName;

		static FairyStoreItem()
		{			
			_mappingFairyToSpriteName = new Dictionary<FairyCostume, string>();

			_mappingFairyToSpriteName.Add(FairyCostume.Mexico, FairyLockSkinsAtlas.FadeFairy_Egypt);
			_mappingFairyToSpriteName.Add(FairyCostume.Egypt, FairyLockSkinsAtlas.FadeFairy_Egypt);
			_mappingFairyToSpriteName.Add(FairyCostume.Kamboja, FairyLockSkinsAtlas.FadeFairy_Kamboja);
			_mappingFairyToSpriteName.Add(FairyCostume.Peru, FairyLockSkinsAtlas.FadeFairy_Peru);
		}

		[SerializeField]
		private FairyUnitController _fairy;
		[SerializeField]
		private ExtendedImage _imgLock;

#pragma warning restore 0649

		private FairyCostume _fairySkin;

		#region Properties

		public FairyCostume FairySkin
		{
			private get 
			{
				return _fairySkin;
			}
			set 
			{
				_fairySkin = value;
				_imgLock.SetSprite(_mappingFairyToSpriteName[FairySkin]);
				_fairy.SetCostume(FairySkin);
			}
		}

		/// <summary>
		/// Write-only. True shows the lock image and hides the fairy, and false does the reverse,
		/// so exactly one of the two is active afterwards.
		/// </summary>
		public bool IsLocked
		{
			set
			{
				_imgLock.gameObject.SetActive(value);
				_fairy.gameObject.SetActive(!value);
			}
		}

		#endregion

		public void PlayHappyAnim()
		{
			_fairy.ApplyState(EFairyState.Happy, true, 1f);
		}

		public void PlayIdleAnim()
		{
			_fairy.ApplyState(EFairyState.Idle, false, 1f);
		}
	}
}
