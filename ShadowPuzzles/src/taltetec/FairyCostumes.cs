using System.Collections.Generic;
using Sources.ShadowPuzzles.Domain;
using UnityEngine;

namespace taltetec
{
	/// <summary>
	/// The fairy's skins, one object per FairyCostume value in order; only the selected one shows.
	/// </summary>
	public class FairyCostumes : MonoBehaviour
	{
		[SerializeField]
		private List<GameObject> _costumes = new List<GameObject>();

		public void SelectCostume(FairyCostume costume)
		{
			for (int i = 0; i < _costumes.Count; i++)
			{
				_costumes[i].SetActive(i == (int)costume);
			}
		}
	}
}
