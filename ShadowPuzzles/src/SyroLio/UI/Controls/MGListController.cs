namespace SyroLio.UI.Controls
{
	/// <summary>
	/// Supplies an MGList with its rows.
	/// </summary>
	public interface MGListController
	{
		MGComponent GetListRow(MGList list, int rowIndex);

		float GetListRowHeight(MGList list);

		int GetListRowCount();
	}
}
