/*
 * Sets the dark demon's look. ApplyState picks the configured state for a type, sets its arms,
 * starts its clip, and may play a random sound and a random particle. OnUpdate applies Idle
 * whenever no clip is playing. PlayTroubleEffect plays one of two particle systems, chosen by game
 * type.
 */
using System.Collections.Generic;
using animationsyur;
using SyroLio.Core;
using SyroLio.UI;
using ShadowPuzzles.Domain;
using taltetec;

namespace ShadowPuzzles.UI.Game.Unit
{
	public sealed class DarkDemonUnitController : MGComponent
	{
        [UnityEngine.SerializeField]
        private AnimationItemsManager _arms;
        [UnityEngine.SerializeField]
        private List<FairyState> _shadowStates;
        [UnityEngine.SerializeField]
        private UnityEngine.Animation _shadowAnim;
        [UnityEngine.SerializeField]
        private UnityEngine.ParticleSystem _particleForPipeOrCrouser;
        [UnityEngine.SerializeField]
        private UnityEngine.ParticleSystem _particleForMozaik;

		public DarkDemonUnitController()
		{
		}

        public void ApplyState(EShadowState stateType, bool withSound = true, float speakChance = 1f)
        {
            // An inactive object is skipped, so no clip, sound or particle starts while it is
            // hidden.
            if (gameObject.activeInHierarchy == false)
            {
                return;
            }
            var state = _shadowStates.Find(stateInList => { return (stateInList.StateShadowType == stateType); });

            _arms.SetItem(state.Arms);

            // The clip is restarted only when it differs or has stopped, so applying the running
            // state again does not cut it off.
            if (_shadowAnim.clip.name != state.AnimationClip.name || _shadowAnim.isPlaying == false)
                 {
                _shadowAnim.clip = state.AnimationClip;
                _shadowAnim.Play(state.AnimationClip.name);
			}

            // speakChance is compared to a random roll: with 0.3, a roll of 0.5 stays silent.
            if (withSound && state.SoundEffects.Count > 0 && MathUtil.random(0f, 1f) <= speakChance)
            {
                SoundManager.Instance.PlayEffect(MathUtil.random(state.SoundEffects), false);
            }

            if (state.LstParticles.Count > 0)
            {
                MathUtil.random(state.LstParticles).Play();
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // Falling back to Idle passes withSound false, so the return to idle makes no sound.
            if(!_shadowAnim.isPlaying)
                ApplyState(EShadowState.Idle, false);
        }

        public void PlayTroubleEffect(GameType gameType)
		{
			if (gameType == GameType.Mozaik)
			{
                _particleForMozaik.Play();
			}
			else
			{
                _particleForPipeOrCrouser.Play();
			}
		}
		
	}
}
