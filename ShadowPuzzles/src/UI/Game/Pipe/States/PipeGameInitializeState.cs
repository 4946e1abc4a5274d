/*
 * Builds the pipe level's field. It creates one element controller per level element, parents it
 * under the field container and registers it in the shared FieldController list. It then shows the
 * finger navigator and places it on the empty cell.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Pipe;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.Game.Pipe.Elements;
using ShadowPuzzles.UI.Game.States;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Pipe.States
{
    #region Usings

    #endregion

    internal sealed class PipeGameInitializeState : GameInitializeState<PipeLevelInfo>
    {
        protected override void CreateFieldElements()
        {
            this.CreatePuzzleElements();
            this.Controller.FingerNavigator.gameObject.SetActive(true);
            this.Controller.FingerNavigator.InitializeFinger(LevelInfo.EmptyElementPos);
        }

        private void CreatePuzzleElements()
        {
            foreach (var puzzleElementModel in this.LevelInfo.LstPuzzleElements)
            {
                var puzzleElement = PrefabFactory.CreateInstance<PipePuzzleElementController>();
                // Passing false keeps the prefab's local layout rather than preserving its world
                // position under the new parent.
                puzzleElement.View.CachedTransform.SetParent(this.View.TrnsfPuzzleElements, false);
                puzzleElement.Model = puzzleElementModel;
                puzzleElement.TurnWater(puzzleElementModel.Position == this.LevelInfo.SourcePos, 0);
                MonoSingleton<FieldController>.Instance.LstPuzzlesElements.Add(puzzleElement);

                // The element on the empty cell has already been registered and given its water
                // state above. It is then hidden and its model moved to OutsidePos, so no element
                // reports the empty cell as its position.
                if (puzzleElementModel.Position == this.LevelInfo.EmptyElementPos)
                {
                    puzzleElement.gameObject.SetActive(false);
                    puzzleElement.Model.Position = PositionInField.OutsidePos;
                }
            }
        }
    }
}
