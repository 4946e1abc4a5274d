/*
 * Base for the mozaik editor states. It gives them the scene's view and model plus two shared
 * layout helpers. CreateDefaultInfo refills the tile and winning-position lists for the current
 * size. ReturnElementsToStartPositions does the same and then rebinds each existing tile object to
 * its fresh tile info by index.
 */
using SyroLio.UI;
using ShadowPuzzles.Domain;
using SyroLio.Core;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;
using ShadowPuzzles.Domain.Mozaik;

namespace ShadowPuzzles.UI.EditorMozaik.States
{
	public abstract class EditorMozaikState : StateWithComponentCommand<EditorMozaikSceneController>
	{
		protected EditorMozaikView View
		{
			get { return Controller.View; }
		}

		protected MozaikLevelInfo Model
		{
			get { return Controller.Model; }
		}

		protected void CreateDefaultInfo ()
		{
			Model.LstPuzzleElements.Clear ();
			Model.LstPuzzleWinnerPos.Clear ();
            for (int j = 0; j < Model.FieldSize * Model.FieldSize; j++)
            {
                // Cells are filled row by row, and each tile starts on its winning cell; on a size
                // 4 board, index 6 is column 2, row 1.
                int col = j % Model.FieldSize;
                int row = j / Model.FieldSize;
				Model.LstPuzzleWinnerPos.Add (new PositionInField (col, row));
				Controller.Model.LstPuzzleElements.Add(new PuzzleElementInfo(Model.LstPuzzleWinnerPos[j], j));
            }

			// Starts from the designed empty tile, kept inside the board after shrinking; on a size 3
			// board an X of 5 becomes 2.
			Model.EmptyElementPos = Model.EmptyElementFinalPos;
			Model.EmptyElementPos.X = Mathf.Min (Model.EmptyElementPos.X, Model.FieldSize - 1);
			Model.EmptyElementPos.Y = Mathf.Min (Model.EmptyElementPos.Y, Model.FieldSize - 1);
			Model.EmptyElementFinalPos = Model.EmptyElementPos;

			Model.SetChanged ();
		}

		protected void ReturnElementsToStartPositions()
		{
			CreateDefaultInfo ();
            for (int i = 0; i < MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Count; i++)
            {
                MonoSingleton<FieldController>.Instance.LstPuzzlesElements [i].Model = Model.LstPuzzleElements[i];
            }
		}
	}
}
