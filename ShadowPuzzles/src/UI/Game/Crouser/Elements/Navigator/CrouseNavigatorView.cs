/*
 * Draws the cursor as four quarter images and rebuilds them every time its model changes. The two
 * rotation particle systems start hidden.
 */
using SyroLio.UI;
using ShadowPuzzles.Domain.Crouser;
using UnityEngine;
using UnityEngine.UI;

namespace ShadowPuzzles.UI.Game.Crouser.Elements.Navigator
{
    public class CrouseNavigatorView : MGComponentWithModel<CrouseNavigatorModel>
    {
        #region Fields

        public Image ImgUpperLeftPart;
        public Image ImgUpperRightPart;
        public Image ImgLowerRightPart;
        public Image ImgLowerLeftPart;

        public CrouserJoystickBehaviour Joystick;
        public ParticleSystem RotatingParticlesInClockSide;
        public ParticleSystem RotatingParticlesInViseVersa;

        #endregion

        #region API methods

        protected override void OnStart()
        {
            base.OnStart();
            // This view never switches the particles back on itself.
            RotatingParticlesInClockSide.gameObject.SetActive(false);
            RotatingParticlesInViseVersa.gameObject.SetActive(false);
        }

        protected override void OnModelChanged(CrouseNavigatorModel model)
        {
            BuildView();
        }

        #endregion

        #region Methods

        private void BuildView()
        {
            // Each quarter is shown unless the crouser type names it as the missing one, so at
            // most one quarter is hidden.
            ImgUpperLeftPart.gameObject.SetActive(Model.CrouserType != CrouserType.WithoutUpLeft); 
            ImgUpperRightPart.gameObject.SetActive(Model.CrouserType != CrouserType.WithoutUpRight);
            ImgLowerRightPart.gameObject.SetActive(Model.CrouserType != CrouserType.WithoutDownRight); 
            ImgLowerLeftPart.gameObject.SetActive(Model.CrouserType != CrouserType.WithoutDownLeft);
            // A positive RotatingPower keeps the quarters as drawn; zero or a negative value flips
            // each one along x.
            var scale = new Vector3(Model.RotatingPower > 0 ? 1 : -1, 1,1);
            ImgUpperLeftPart.transform.localScale = scale;
            ImgUpperRightPart.transform.localScale = scale;
            ImgLowerRightPart.transform.localScale = scale;
            ImgLowerLeftPart.transform.localScale = scale;
        }
        #endregion
    }
}
