using System.Linq;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.UI.Game.Mozaik;
using ShadowPuzzles.UI.Game.Mozaik.Elements;
using UnityEngine;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.Domain;
using ShadowPuzzles.UI.LevelSolutionUtils;
using System;
using ShadowPuzzles.UI.LevelSolutionUtils.MozaikUtils;

namespace ShadowPuzzles.UI.EditorMozaik.States
{
	sealed class EditorMozaikMixState : EditorMozaikState
	{
		private const int kMaxAlgoritmIteration = 20;

		#if UNITY_EDITOR
		private int _stepCount = 0, _currentAlgoritmIteration = 0;
		#else
		private int _stepCount, _currentAlgoritmIteration;
		#endif

		private LevelFieldPositionsForMozaikUtil _fieldUtil;
		private LevelFreezingUtil _freezingUtil;
		private LevelSwapElementsUtil _swapUtil;
		private LevelChangeEmptyElementUtil _changeEmptyPos;

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			ReturnElementsToStartPositions();

			Model.LstSolutionSteps.Clear();				
			CreateAditionalUtils();

			View.TxtEditorState.text = string.Empty;

			TryToResolveLevel();
		}

		#region resolve methods

		private void TryToResolveLevel()
		{
				if (_currentAlgoritmIteration < kMaxAlgoritmIteration)
				{
					if (FindSolution())
					{
						MonoLog.Log(MonoLogChannel.EditorResolving, string.Format("Find solution from {0} attempt", _currentAlgoritmIteration));
                        Model.IsLevelHaveSolution = true;
                        Model.SetChanged();
                        AppModel.Instance.CurrentLevel = Model;
                        Controller.StateMachine.ApplyState<EditorMozaikReadyState>();
					}
					else
					{
						ReturnElementsToStartPositions();
						ResetUtilProgress();
						TryToResolveLevel();
					}
				}
				else
				{
					Model.LstSolutionSteps.Clear();
					Model.IsLevelHaveSolution = false;
					Model.SetChanged();
					MonoLog.Log(MonoLogChannel.EditorResolving, string.Format("Could not find resolving for level"));
					View.TxtEditorState.text = "Could not resolve level! Try again. Recomend to check troubles list ) ";
                    Controller.StateMachine.ApplyState<EditorMozaikReadyState>();
				}
		}

		private bool FindSolution()
		{
			_currentAlgoritmIteration++;

			Model.LstSolutionSteps.Clear();

			MakeNextStep();
			_stepCount = Model.StepsToResolve;

			for (int i = 0; i < Model.StepsToResolve; i++)
			{
				if (_fieldUtil.Mix())
				{
					MakeNextStep();

					if (!IsAllTroubleCorrectRealized())
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			if(!_freezingUtil.CheckElementsInRadiusFreeze(Model.EmptyElementPos))
			{
				return false;
			}

			Model.LstSolutionSteps.Reverse();

			return true;
		}
			

		#endregion

		#region resolve utils

		private void CreateAditionalUtils()
		{
			_fieldUtil = new LevelFieldPositionsForMozaikUtil(Controller);
			_fieldUtil.AditionalCheckForTargetPuzzles = IsElementSwappingCheck;

			_freezingUtil = new LevelFreezingUtil(Model);
			_freezingUtil.AditionalCheckForTargetPuzzles += IsEmptyElementCheck;

			_swapUtil = new LevelSwapElementsUtil(Model);
			_swapUtil.AditionalCheckForTargetPuzzles = IsElementSwappingCheck;

			_changeEmptyPos = new LevelChangeEmptyElementUtil(Controller);
			_changeEmptyPos.AditionalCheckForTargetPuzzles = IsElementSwappingCheck;

			ResetUtilProgress();
		}

		private void MakeNextStep()
		{
			_stepCount--;

			_freezingUtil.NextStep();
			_swapUtil.NextStep();
			_changeEmptyPos.NextStep();
			_fieldUtil.NextStep();
		}

		private void ResetUtilProgress()
		{
			_fieldUtil.ResetProgress();
			_freezingUtil.ResetProgress();
			_swapUtil.ResetProgress();
			_changeEmptyPos.ResetProgress();
		}

		private bool IsAllTroubleCorrectRealized()
		{
			if (_fieldUtil.CouldNotRealizeTrouble
				|| _freezingUtil.CouldNotRealizeTrouble
				|| _swapUtil.CouldNotRealizeTrouble
				|| _changeEmptyPos.CouldNotRealizeTrouble)
			{
				return false;
			}

			return true;
		}

		private bool IsElementUnfreezing (int index)
		{
			return !_freezingUtil.IsElementFreezed(index);
		}

		private bool IsEmptyElementCheck(int index)
		{
			return MonoSingleton<FieldController>.Instance.LstPuzzlesElements[index].Position != Model.EmptyElementPos;
		}

		private bool IsElementSwappingCheck (int index)
		{
			return IsEmptyElementCheck(index) && IsElementUnfreezing(index);
		}
		#endregion
	}
}
