/*
 * Base for the crouse editor states. It gives each state shortcuts to the scene controller's view
 * and level model, plus a shared way to put movable pieces back on the solved layout.
 */
using System;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Elements;
using SyroLio.Core;
using SyroLio.UI;

namespace ShadowPuzzles.UI.EditorCrouse.States
{
    class EditorCrouseState : StateWithComponentCommand<EditorCrouseSceneController>
    {
        public EditorCrouseState()
        {

        }

        internal EditorCrouseView View
        {
            get
            {
                return Controller.View;
            }
        }

        protected CrouserLevelInfo Model
        {
            get
            {
                return Controller.Model;
            }
        }

        /// <summary>
        /// Moves each movable field piece to the winner position at that piece's own index in the
        /// field list, so both lists must share order. Any exception, such as a too-short winner
        /// list, is logged with the three list counts and returns false; pieces moved before the
        /// failure keep their new positions.
        /// </summary>
        protected bool ReturnStartingElementPos()
        {
            foreach (var item in FieldController.Instance.LstPuzzlesElements)
            {
                try
                {
                    if (item.CanMoveElement)
                    {
                        item.Position = Model.LstPuzzleWinnerPos[FieldController.Instance.LstPuzzlesElements.IndexOf(item)];
                    }
                }
                catch
                {
                    MonoLog.Log(MonoLogChannel.Exceptions, "ReturnStartingElementPos() exception " + item.GetType().ToString());
                    MonoLog.Log(MonoLogChannel.Exceptions, String.Format("elemennt count in field {0}, info win count {1},element in model count {2} ", FieldController.Instance.LstPuzzlesElements.Count, Model.LstPuzzleWinnerPos.Count, Model.LstPuzzleElements.Count));
                    return false;
                }
            }
            return true;
        }

    }
}
