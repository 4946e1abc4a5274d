/*
 * Turns pointer input on the cursor into events: PressedDown on press, Moved with a world-space
 * drag target while dragging, and Clicked then PressedUp on release. Screen pixels are converted
 * to world units with per-pixel factors measured once from the main camera in OnStart, so
 * GetConvertingPos only works after that.
 */
using SyroLio.UI;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator
{
    public sealed class CrouserJoystickBehaviour : MGComponent, IEventSystemHandler, IDragHandler, IPointerDownHandler, IPointerUpHandler
    {
        #region Properties

        public bool IsDoubleClick { get; private set; }

        #endregion

        #region Events/Delegates

        public Action PressedDown;
        public Action PressedUp;
        public Action<Vector2> Moved;
        public Action Clicked;

        #endregion

        #region Fields

        const float kMaxTimeForClick = 0.5f;
        const float kMaxDistanceForClick = 40f;

        Vector2 _lastPressDownPos;
        Vector2 _shiftForDrag;
        float _lastPressDownTime;
        float _widthCoeff;
        float _heightCoeff;


        #endregion

        #region Inspector

        [SerializeField]
        private CanvasGroup _canvasGroup;

        #endregion

        #region API methods

        protected override void OnStart()
        {
            base.OnStart();
            Vector2 lowerLeftWorld = Camera.main.ScreenToWorldPoint(Vector3.zero);
            Vector2 upperRightWorld = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
            // World units per pixel: if the camera shows 10.8 units across a 1080-pixel screen,
            // the factor is 0.01.
            _widthCoeff = (upperRightWorld.x - lowerLeftWorld.x) / Screen.width;
            _heightCoeff = (upperRightWorld.y - lowerLeftWorld.y) / Screen.height;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // Records how far the grab point lies from the joystick's own position, so a drag
            // moves the joystick without snapping its centre onto the finger.
            _shiftForDrag = new Vector2(GetConvertingPos(eventData.position).x - CachedTransform.position.x, GetConvertingPos(eventData.position).y - CachedTransform.position.y);
            _lastPressDownPos = eventData.position;
            _lastPressDownTime = Time.timeSinceLevelLoad;
            PressedDown?.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // A release counts as a click only within 0.5 s of the press and less than 40 pixels
            // from it.
            if (Clicked != null && Time.timeSinceLevelLoad - _lastPressDownTime < kMaxTimeForClick && Vector2.Distance(_lastPressDownPos, eventData.position) < kMaxDistanceForClick)
            {
                Clicked.Invoke();
            }
            ActionUtils.SafeInvoke(PressedUp);
        }

        public void OnDrag(PointerEventData eventData)
        {
            Moved?.Invoke(GetConvertingPos(eventData.position)-_shiftForDrag);
        }
        #endregion

        #region Methods

        public Vector2 GetConvertingPos(Vector2 pos)
        {

            // Measured from the screen centre: with a 1080-pixel width and a factor of 0.01, pixel
            // x 640 becomes 1.0.
            pos.x = (pos.x - Screen.width / 2) * _widthCoeff;
            pos.y = (pos.y - Screen.height / 2) * _heightCoeff;
            return pos;
        }

        public void SetActive(bool on)
        {
            // Only blocks or passes raycasts; the joystick stays visible either way.
            _canvasGroup.blocksRaycasts = on; 
        }

        #endregion
    }
}
