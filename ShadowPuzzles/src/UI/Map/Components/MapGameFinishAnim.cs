/*
 * On start, plays the clouds animation once when the last level has a positive score, Open on
 * later starts, and Closed while that level is unscored.
 */
using SyroLio.UI;
using UnityEngine;


namespace ShadowPuzzles.UI.Map.Components {
	public sealed class MapGameFinishAnim : MGComponent {	

        [SerializeField]
        private Animation _anim;

        private AppModel Model;

        protected override void OnStart() {
			base.OnStart();

            Model = AppModel.Instance;
            var isLastLevelPassed = Model.Player.Statistic.Levels[AppConfig.Map.LevelInGame - 1].Score > 0;

            if (isLastLevelPassed)
            {
                if (!Model.Player.Statistic.IsGameFinishAnimPlayed)
                {
                    // The flag is set and the model marked changed before playing, so later starts
                    // take the Open branch.
                    Model.Player.Statistic.IsGameFinishAnimPlayed = true;
                    Model.SetChanged();

                    _anim.Play("CloudsOpenAnimation");
                }
                else
                    _anim.Play("Open");
            }
            else
            {
                _anim.Play("Closed");
            }
		}
			
	}
}
