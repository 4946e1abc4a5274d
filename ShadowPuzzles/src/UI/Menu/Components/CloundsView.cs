/*
 * Moves one object in a straight line from a start point to an end point at constant speed,
 * looping for as long as the component runs.
 */
using SyroLio.UI;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Menu.Components
{
    public sealed class CloundsView : MGComponent
    {
        #region MonoBehaviour

        #region namespace variables

        [SerializeField]
        private float _animTime;

        [SerializeField]
        private Transform _startPoint;

        [SerializeField]
        private Transform _endPoint;

        [SerializeField]
        private GameObject _movedObject;

        #endregion
        #endregion

        protected override void OnStart()
        {
            base.OnStart();
            MoveObject();
        }
        #region private methods

        private void MoveObject()
        {
            // Snapping to the start point first makes the move begin at _startPoint wherever the
            // object sat in the scene.
            _movedObject.transform.position = _startPoint.transform.position;        
            _movedObject.MoveTo(_endPoint.transform.position, _animTime, 0, iTween.EaseType.linear, LoopType.loop);
        }
        #endregion
    }
}
