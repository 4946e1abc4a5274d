/*
 * Mixes a crouser level's puzzle elements one recorded anchor per call of Mix. The constructor
 * derives a range of anchor positions from the bounding box of the level's elements, lists anchors
 * just beyond that range for throw troubles, and gives duplicate trouble steps distinct values. On
 * an ordinary step it moves the controller's navigator to every anchor in the range and keeps
 * those whose rotation is allowed and changes the layout. Among those it prefers the least used,
 * then the ones whose rotation leaves elements farthest from their winning cells, picks one at
 * random and rotates there. On a step with a throw trouble it instead rotates at a random outside
 * anchor and stores in the trouble which element left the range and where.
 */
using System;
using System.Linq;
using ShadowPuzzles.Domain;
using ShadowPuzzles.Domain.Troubles;
using System.Collections.Generic;
using ShadowPuzzles.Domain.Crouser;
using ShadowPuzzles.UI.Game.Elements;
using ShadowPuzzles.UI.EditorCrouse;
using SyroLio.Core;
using UnityEngine;
using ShadowPuzzles.UI.Game.Crouser;
using ShadowPuzzles.UI.Game.Crouser.Elements;
using ShadowPuzzles.UI.Game.Crouser.Elements.Navigator.States;

namespace ShadowPuzzles.UI.LevelSolutionUtils.CrouserUtils
{
    internal sealed class LevelFieldPositionsForCrouseUtil : LevelSolutionUtil<TroubleThrowElementFromFieldInfo>
    {
        private readonly EditorCrouseSceneController _controller;
        
        /// <summary>
        /// Counts how many recorded steps used each anchor. ResetProgress puts a zero here for
        /// every anchor in the range, and GetMostPromisePos relies on that when it reads a count by
        /// indexer.
        /// </summary>
        private readonly Dictionary<PositionInField, int> _mappingOfUsedPuzzles;

        /// <summary>
        /// Inclusive range of anchor positions once CalculateFieldParametrs has run.
        /// IsAllPuzzlesInFieldDiapazone widens it back by one to get the elements' own bounding
        /// box.
        /// </summary>
        private PositionInField _leftLowBound;
        private PositionInField _rightUpBound;

        private PositionInField _lastCrouserPoses;

        /// <summary>
        /// Anchors beyond the range, filled once in the constructor. MixWithThrowTrouble picks from
        /// them at random.
        /// </summary>
        private List<PositionInField> _lstPossiblePosForOutside;

        /// <summary>
        /// Optional extra test on the elements under an anchor; when it is null, only
        /// CrouseNavigatorReadyState.CanRotate decides.
        /// </summary>
        internal Func<List<PuzzleElementController>, Boolean> AditionalCheckForCrousePos;

	    /// <summary>
	    /// Order matters: the bounds must exist before the outside anchors are listed and before
	    /// ResetProgress builds the use counts over them.
	    /// </summary>
	    public LevelFieldPositionsForCrouseUtil(EditorCrouseSceneController controller) : base(controller.Model)
        {
	        _controller = controller;
	        _mappingOfUsedPuzzles = new Dictionary<PositionInField, int>();
			CalculateFieldParametrs();
            CalculateOutsidePositions();
	        ChangeTroublesWithTheSameStep();

			ResetProgress();
        }

        private EditorCrouseView View
        {
            get { return _controller.View; }
        }

        /// <summary>
        /// Finds the bounding box of the level's element positions, starting from an inverted box
        /// so the first element sets every side. It then drops the rightmost column and the lowest
        /// Y row, which leaves the anchors. Example: elements spanning X 2..5 and Y 1..4 give
        /// anchors X 2..4 and Y 2..4. With no elements the X range ends below its start, so every
        /// anchor loop is empty.
        /// </summary>
        private void CalculateFieldParametrs()
        {
            _rightUpBound = new PositionInField(0, 0);
            _leftLowBound = new PositionInField(FieldController.Instance.Width, FieldController.Instance.Height);

            foreach (PuzzleElementInfo item in Model.LstPuzzleElements)
            {
                if (item.Position.X > _rightUpBound.X)
                {
                    _rightUpBound.X = item.Position.X;
                }

                if (item.Position.X < _leftLowBound.X)
                {
                    _leftLowBound.X = item.Position.X;
                }

                if (item.Position.Y > _rightUpBound.Y)
                {
                    _rightUpBound.Y = item.Position.Y;
                }

                if (item.Position.Y < _leftLowBound.Y)
                {
                    _leftLowBound.Y = item.Position.Y;
                }
            }
	        _rightUpBound.X--;
            _leftLowBound.Y++;
        }

        /// <summary>
        /// With vertical gates, each anchor column gets a cell at one Y above the top of the range
        /// and one at one Y below the bottom, each kept only while it stays at Y Height-1 or lower
        /// and at Y 1 or higher. Otherwise, every column left or right of the range gets cells on
        /// the range's rows except the top one. The columns right next to the range are then added
        /// again under the same edge limits.
        /// </summary>
        private void CalculateOutsidePositions()
        {
            _lstPossiblePosForOutside = new List<PositionInField>();
            
            if ((Model as CrouserLevelInfo).IsVerticalGatesType)
            {
                for (int x = _leftLowBound.X; x <= _rightUpBound.X; x++)
                {
                    if (_rightUpBound.Y < FieldController.Instance.Height - 1)
                    {
                        _lstPossiblePosForOutside.Add(new PositionInField(x, _rightUpBound.Y + 1));
                    }

                    if (_leftLowBound.Y > 1)
                    {
                        _lstPossiblePosForOutside.Add(new PositionInField(x, _leftLowBound.Y - 1));
                    }
                }
            }
            else
            {
                for (int x = 0; x < FieldController.Instance.Width; x++)
                {
                    if (x < _leftLowBound.X || x > _rightUpBound.X)
                    {
                        for (int y = _leftLowBound.Y; y < _rightUpBound.Y; y++)
                        {
                            _lstPossiblePosForOutside.Add(new PositionInField(x, y));
                        }
                    }
                }

                for (int y = _leftLowBound.Y; y < _rightUpBound.Y; y++)
                {
                    if (_rightUpBound.X < FieldController.Instance.Width - 1)
                    {
                        _lstPossiblePosForOutside.Add(new PositionInField(_rightUpBound.X + 1, y));   
                    }

                    if (_leftLowBound.X > 1)
                    {
                        _lstPossiblePosForOutside.Add(new PositionInField(_leftLowBound.X - 1, y));    
                    }
                }
            }
        }

        /// <summary>
        /// Applies two filters and then a random pick. First it keeps the anchors with the lowest
        /// use count: counts A=0, B=1, C=0 leave A and C. Then GetMostRatingElements keeps those
        /// whose rotation scores highest. The seed lstPoses[0] is skipped by the Contains test and
        /// serves only as the reference. Returns PositionInField.OutsidePos when no anchor
        /// qualifies, which MostComplexMix treats as failure.
        /// </summary>
        private PositionInField GetMostPromisePos()
        {
            List<PositionInField> lstPoses = GetAllPossiblePositions();

            if (lstPoses.Count > 0)
            {
                List<PositionInField> usedPositoinsList = new List<PositionInField>();

                usedPositoinsList.Add(lstPoses[0]);

                foreach (PositionInField pos in lstPoses)
                {
                    if (!usedPositoinsList.Contains(pos))
                    {
                        if (_mappingOfUsedPuzzles[usedPositoinsList[0]] > _mappingOfUsedPuzzles[pos])
                        {
                            usedPositoinsList.Clear();
                            usedPositoinsList.Add(pos);
	                    }
	                    else if (_mappingOfUsedPuzzles[usedPositoinsList[0]] == _mappingOfUsedPuzzles[pos])
                        {
                            usedPositoinsList.Add(pos);
                        }
                    }
                }

                List<PositionInField> finalList = GetMostRatingElements(usedPositoinsList);

                return MathUtil.random(finalList);
            }

            return PositionInField.OutsidePos;
        }

        /// <summary>
        /// Requires a non-empty list. Keeps every position tied for the highest
        /// GetChangeFieldCoeffForPos score and clears the list whenever a higher score appears.
        /// Each score call rotates the field and then restores it.
        /// </summary>
        private List<PositionInField> GetMostRatingElements(List<PositionInField> positions)
        {
            
            List<PositionInField> lstMostRatingPositions = new List<PositionInField>();

            lstMostRatingPositions.Add(positions[0]);
            int changeCoeff = GetChangeFieldCoeffForPos(lstMostRatingPositions[0]);

            for (int i = 1; i < positions.Count; i++)
            {
                int newChangeCoeff = GetChangeFieldCoeffForPos(positions[i]);
                if (newChangeCoeff == changeCoeff)
                {
                    lstMostRatingPositions.Add(positions[i]);
                }
                else if (newChangeCoeff > changeCoeff)
                {
                    lstMostRatingPositions.Clear();
                    lstMostRatingPositions.Add(positions[i]);
                    changeCoeff = newChangeCoeff;
                }
            }
            return lstMostRatingPositions;
        }

        /// <summary>
        /// Moves the navigator's anchor to each cell of the range and asks its strategy which
        /// elements it covers. The anchor is left on the last cell tried, so callers must set it
        /// again before rotating.
        /// </summary>
        private List<PositionInField> GetAllPossiblePositions()
        {
            List<PositionInField> lstRes = new List<PositionInField>();

            for (int x = _leftLowBound.X; x < _rightUpBound.X + 1; x++)
            {
                for (int y = _leftLowBound.Y; y < _rightUpBound.Y + 1; y++)
                {
                    PositionInField curPos = new PositionInField(x, y);
                    _controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = curPos;
                    List<CrousePuzzleElementController> targetElements = _controller.CrouseNavigator.Strategy.GetTargetElements();
                    if (IsCanRotateElements(targetElements) && IsHasSenceToRotate(targetElements))
                    {
                        lstRes.Add(curPos);
                    }
                }
            }
            return lstRes;
        }

        /// <summary>
        /// True only when some non-null element differs in Type from the first non-null one; an
        /// empty list gives false. Elements of a single type would just trade places.
        /// </summary>
        private bool IsHasSenceToRotate(List<CrousePuzzleElementController> targetPuzzleElements)
        {
            if (targetPuzzleElements.Count > 0)
            {
                int elementType = targetPuzzleElements.Find(item => item != null).Model.Type;
                foreach (CrousePuzzleElementController item in targetPuzzleElements)
                {
                    if (item != null && item.Model.Type != elementType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool IsCanRotateElements(List<CrousePuzzleElementController> targetPuzzleElements)
        {
            // The elements are copied because the delegate takes a List<PuzzleElementController>,
            // and a list of the derived type can't be passed as one.
            List<PuzzleElementController> lst = new List<PuzzleElementController>();
            targetPuzzleElements.ForEach(lst.Add);

            // The extra check runs first; if it fails, CanRotate is not called.
            return (AditionalCheckForCrousePos == null || AditionalCheckForCrousePos(lst))
                   && CrouseNavigatorReadyState.CanRotate(targetPuzzleElements);
        }

        /// <summary>
        /// Index i is passed to the strategy, so the list must keep the order and the null slots
        /// that GetTargetElements returned. Null entries are skipped but still hold their index.
        /// </summary>
        private void RotateTargetElements(List<CrousePuzzleElementController> targetPuzzleElements)
        {
            for (int i = 0; i < targetPuzzleElements.Count; i++)
            {
                if (targetPuzzleElements[i] != null)
                {
                    PositionInField elementPositionAfterRotation = _controller.CrouseNavigator.Strategy.GetTargetElementsRotatingPosition(i, true);
                    targetPuzzleElements[i].Model.Position = elementPositionAfterRotation;
                }
            }
        }

        /// <summary>
        /// True when pos lies strictly outside the anchor range on any side.
        /// </summary>
        private bool IsPositionOutField(PositionInField pos)
        {
            return pos.X < _leftLowBound.X || pos.X > _rightUpBound.X || pos.Y > _rightUpBound.Y || pos.Y < _leftLowBound.Y;
        }

        /// <summary>
        /// Returns false when no step could be recorded. Find takes the first trouble for the
        /// current step, which is why the constructor gives duplicate steps distinct values.
        /// </summary>
        public bool Mix()
        {
            TroubleThrowElementFromFieldInfo trouble = LstTroubles.Find((trouble) => trouble.StepForAction == CurrentStep);

            if (trouble != null)
            {
                return MixWithThrowTrouble(trouble);
            }
            return MostComplexMix();
        }

        /// <summary>
        /// The use counts restart at zero for every anchor in the range, so earlier runs no longer
        /// steer the choice.
        /// </summary>
        public override void ResetProgress()
        {
            base.ResetProgress();
            
            _mappingOfUsedPuzzles.Clear();
            for (int x = _leftLowBound.X; x < _rightUpBound.X + 1; x++)
            {
                for (int y = _leftLowBound.Y; y < _rightUpBound.Y + 1; y++)
                {
                    _mappingOfUsedPuzzles.Add(new PositionInField(x, y), 0);
                }
            }
        }

        private Boolean MostComplexMix()
        {
            PositionInField promisePosition = GetMostPromisePos();
            if (promisePosition != PositionInField.OutsidePos)
            {
                // The anchor is set again because the search for a position left it on another
                // cell. The step is recorded and counted before the rotation moves the elements.
                _controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = promisePosition;
                List<CrousePuzzleElementController> playerElements = _controller.CrouseNavigator.Strategy.GetTargetElements();
                Model.LstSolutionSteps.Add(promisePosition);
                _mappingOfUsedPuzzles[promisePosition]++;
                RotateTargetElements(playerElements);
                return true;
            }
            return false;
        }

        private Boolean MixWithThrowTrouble(TroubleThrowElementFromFieldInfo currentTrouble)
        {
            // Without outside anchors a throw can't be made, and no step is recorded.
            if (_lstPossiblePosForOutside.Count == 0)
            {
                return false;
            }

            // At most 100 random outside anchors are tried; setting attemptsLeft to 0 after a
            // success ends the loop.
            int attemptsLeft = 100;
            Boolean isMixingSuccess = false;
            while (attemptsLeft > 0)
            {
                _controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = _lstPossiblePosForOutside[MathUtil.random(0, _lstPossiblePosForOutside.Count - 1)];
                List<CrousePuzzleElementController> playerElements = _controller.CrouseNavigator.Strategy.GetTargetElements();
                // Unlike ordinary steps, this does not check that the rotation changes the layout.
                if (IsCanRotateElements(playerElements))
                {
                    // Copied into a list before the rotation: these are the cells the elements stood
                    // on, so the one the rotation leaves empty can be found after it.
                    IEnumerable<PositionInField> posBeforeRotation = new List<PositionInField>(playerElements.Where((CrousePuzzleElementController element) => element != null).Select((CrousePuzzleElementController element) => element.Model.Position));
                    Model.LstSolutionSteps.Add(_controller.CrouseNavigator.Model.PositionOfUpperLeftAncor);
                    RotateTargetElements(playerElements);
                    isMixingSuccess = true;
                    attemptsLeft = 0;
                    // After the rotation one covered element sits outside the range. Its index in
                    // the field's element list and that outside cell are stored in the trouble as
                    // the throw target.
                    CrousePuzzleElementController controllerOutSide = playerElements.Find((item) => item != null && IsPositionOutField(item.Model.Position));
                    currentTrouble.TargetElementIndex = FieldController.Instance.LstPuzzlesElements.IndexOf(controllerOutSide);
                    currentTrouble.TargetThrowPosition = controllerOutSide.Model.Position;
                    // The element is then put back on the cell the rotation left empty, so the
                    // field keeps it while the trouble remembers where it was thrown. If more than
                    // one cell is empty, the last one assigned wins.
                    IEnumerable<PositionInField> emptyPositionsForController = posBeforeRotation.Where((element) => FieldController.Instance.GetElementByPos(element) == null);
                    foreach (PositionInField item in emptyPositionsForController)
                    {
                        controllerOutSide.Model.Position = item;
                    }
                }
                else
                {
                    attemptsLeft--;
                }
            }

            return isMixingSuccess;
        }

        /// <summary>
        /// Keeps the first trouble with each step and gives each repeat a new value counting up
        /// from 1000. Example: steps 3, 3, 5, 3 become 3, 1000, 5, 1001.
        /// </summary>
        private void ChangeTroublesWithTheSameStep()
        {
	        Int32 step = 1000;
	        List<Int32> lstUsedSteps = new List<int>();
			foreach (TroubleThrowElementFromFieldInfo item in this.LstTroubles)
			{
	            if (lstUsedSteps.Contains(item.StepForAction))
	            {
		            item.StepForAction = step;
		            step++;
	            }
				lstUsedSteps.Add(item.StepForAction);
			}

        }

        /// <summary>
        /// Scores an anchor and then puts the elements back. It saves the positions of the covered
        /// non-null elements in order, rotates, and sums DistanceCoeff between each field element
        /// and its winner position. It then dequeues the saved positions onto the same elements in
        /// the same order. A larger score means the rotation leaves the layout farther from the
        /// winning one. The navigator anchor stays at pos.
        /// </summary>
        private Int32 GetChangeFieldCoeffForPos(PositionInField pos)
        {
            int changeCoeff = 0;
            _controller.CrouseNavigator.Model.PositionOfUpperLeftAncor = pos;
            List<CrousePuzzleElementController> playerElements = _controller.CrouseNavigator.Strategy.GetTargetElements();
            Queue<PositionInField> posBeforeRotating = new Queue<PositionInField>();
            foreach (CrousePuzzleElementController item in playerElements)
            {
                if (item != null)
                {
                    posBeforeRotating.Enqueue(item.Position);
                }
            }
            RotateTargetElements(playerElements);
            for (int i = 0; i < Model.LstPuzzleWinnerPos.Count; i++)
            {
                changeCoeff += DistanceCoeff(FieldController.Instance.LstPuzzlesElements[i].Position, Model.LstPuzzleWinnerPos[i]);
            }
            foreach (CrousePuzzleElementController item in playerElements)
            {
                if (item != null)
                {
                    item.Model.Position = posBeforeRotating.Dequeue();
                }
            }
            return changeCoeff;
        }

        /// <summary>
        /// Squared distance, kept as an integer; for example, (1,2) and (4,6) give 9 + 16 = 25.
        /// </summary>
        private Int32 DistanceCoeff(PositionInField first, PositionInField second)
        {
            return ((first.X - second.X) * (first.X - second.X) + (first.Y - second.Y) * (first.Y - second.Y));
        }

        /// <summary>
        /// The limits undo the shrink from CalculateFieldParametrs, so this checks the elements'
        /// original bounding box; gate elements are exempt. The first element outside the box is
        /// logged and the method returns false.
        /// </summary>
        public Boolean IsAllPuzzlesInFieldDiapazone()
        {
            foreach (PuzzleElementController item in FieldController.Instance.LstPuzzlesElements)
            {
                if (!(item is CrouseGateForPuzzleElement))
                {
                    if (item.Position.X <= _rightUpBound.X + 1
                        && item.Position.X >= _leftLowBound.X
                        && item.Position.Y <= _rightUpBound.Y
                        && item.Position.Y >= _leftLowBound.Y - 1)
                    {
                        continue;
                    }
                    else
                    {
                        MonoLog.Log(MonoLogChannel.EditorResolving,
                            string.Format("element out field with pos {0}, left up pos {1}, right up pos {2}", item.Position, _leftLowBound, _rightUpBound));
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
