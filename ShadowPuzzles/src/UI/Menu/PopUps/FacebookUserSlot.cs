using SyroLio.Social.TheFacebook;
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Menu.PopUps
{
	/// <summary>
	/// Shows the signed-in Facebook user's name.
	/// </summary>
	public class FacebookUserSlot : MGComponentWithModel<FacebookUser>
	{
		[SerializeField]
		private Text _txtName;

		protected override void OnModelChanged(FacebookUser model)
		{
			_txtName.text = model.Name;
		}
	}
}
