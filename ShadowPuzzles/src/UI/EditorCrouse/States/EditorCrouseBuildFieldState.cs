/*
 * Rebuilds the editor's visible field from the level model and then hands control on. Old field
 * pieces and palette swatches are destroyed first. Puzzle pieces and gates are then created from
 * the model's lists into the shared field list, and one palette swatch is made per gate pair. A
 * true first start argument sends the state machine to the mixing state and anything else to the
 * ready state, so this state never stays active.
 */
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Elements;
using UnityEngine;

namespace ShadowPuzzles.UI.EditorCrouse.States
{
    sealed class EditorCrouseBuildFieldState : EditorCrouseState
    {
        public EditorCrouseBuildFieldState()
        {

        }

        protected override void OnStart(object[] args)
        {
            base.OnStart(args);
            // Destroying before creating keeps stale objects out of the shared field list. Puzzle
            // pieces go in before gates, so the first entries of that list line up index for index
            // with the saved winner positions used by ReturnStartingElementPos.
            DestroyPuzzlesElements();
            CreatePuzzleElements();
            CreateGateElements();
            DestroyDrawingPanelElements();
            CreateDrawingPanelElements();
            // Only an args array whose first item is true selects mixing; an empty array means no
            // mixing.
            var needMix = (args.Length > 0) && (bool)args[0];
            if (needMix)
            {
                Controller.StateMachine.ApplyState<EditorCrouseMixElementsState>();
            }
            else
            {
                Controller.StateMachine.ApplyState<EditorCrouseReadyState>();
            }
        }

        private void CreateGateElements()
        {
            foreach (var item in Model.LstPuzzleGates)
            {
                var gate = PrefabFactory.CreateInstance<CrouseGateForPuzzleElement>();
                gate.CachedTransform.SetParent(View.TrnsfPuzzleElements, false);
                gate.Model = item;
                gate.SetDirection(Model.IsVerticalGatesType);
                FieldController.Instance.LstPuzzlesElements.Add(gate);
            }
        }

        private void CreatePuzzleElements()
        {
            foreach (var elementInfo in Model.LstPuzzleElements)
            {
                var item = PrefabFactory.CreateInstance<CrousePuzzleElementController>();
                item.View.CachedTransform.SetParent(View.TrnsfPuzzleElements, false);
                item.Model = elementInfo;
                // Field pieces let pointer raycasts pass through them; the palette swatches built
                // below get no such group.
                item.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
                FieldController.Instance.LstPuzzlesElements.Add(item);
            }
        }

        private void DestroyPuzzlesElements()
        {
            for (int i = 0; i < FieldController.Instance.LstPuzzlesElements.Count; i++)
            {
                GameObject.Destroy(FieldController.Instance.LstPuzzlesElements[i].gameObject);
            }
            FieldController.Instance.LstPuzzlesElements.Clear();
        }

        private void DestroyDrawingPanelElements()
        {
            for (int i = 0; i < View.LstColorPalette.Count; i++)
            {
                GameObject.Destroy(View.LstColorPalette[i].gameObject);
            }
            View.LstColorPalette.Clear();
        }

        private void CreateDrawingPanelElements()
        {
            // Gates are stored in pairs, one on each side of a line, so a level with 8 gates gets
            // 4 swatches, and swatch i takes the type of gate i*2.
            int numberOfElements = Model.LstPuzzleGates.Count / 2;
            for (int i = 0; i < numberOfElements; i++)
            {
                // Swatches sit in row -1, outside the field, one column per line.
                var swatchPosition = new PositionInField(i, -1);
                var item = PrefabFactory.CreateInstance<CrousePuzzleElementController>();
                item.CachedTransform.localScale = new Vector3(0.8f, 0.8f, 1);
                item.CachedTransform.SetParent(View.TrnsfPuzzleElements, false);
                item.Model = new PuzzleElementInfo(swatchPosition, Model.LstPuzzleGates[i * 2].Type);
                View.LstColorPalette.Add(item);
            }
        }
    }
}
