/*
 * Holds the trouble editor's inspector-assigned references: the back-to-editor button, the
 * add-trouble button and the trouble list component.
 */
using SyroLio.UI;
using ShadowPuzzles.UI.EditorAddLevelTroubles.TroubleList;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.EditorAddLevelTroubles
{
	internal sealed class EditorTroubleView : MGComponent
	{
		[SerializeField]
		internal Button BtnToEditor;

		[SerializeField]
		internal Button BtnAddNewTrouble;

		[SerializeField]
		internal TroubleListController TroubleList;
	}
}
