/*
 * Sets the fairy's look and position. ApplyState picks the configured state for a type and sets
 * its arms, face and clip, with an optional random sound. SetCostume swaps the costume. MoveTo
 * tweens the animated object and SetPosition places it, both leaving its z unchanged.
 */
using System.Collections.Generic;
using animationsyur;
using ShadowPuzzles.Domain;
using Sources.ShadowPuzzles.Domain;
using SyroLio.Core;
using SyroLio.UI;
using taltetec;
using UnityEngine;

namespace ShadowPuzzles.UI.Game.Unit
{
	public class FairyUnitController : MGComponent
	{
        [SerializeField]
        private AnimationItemsManager _arms;
        [SerializeField]
        private AnimationItemsManager _faces;
        [SerializeField]
        private List<FairyState>  _fairyStates;
        [SerializeField]
        private Animation _fairyAnimation;
        [SerializeField]
	    private FairyCostumes _fairyCostume;
	    
        public void ApplyState(EFairyState stateType, bool withSound = true, float speakChance = 1f)
		{
			var state = _fairyStates.Find(stateInList => { return (stateInList.StateType == stateType); });

            _arms.SetItem(state.Arms);
            _faces.SetItem(state.Face);

            // The clip is swapped only when its name differs, so repeating the current state keeps
            // it playing where it is.
            if (_fairyAnimation.clip.name != state.AnimationClip.name)
            {
                _fairyAnimation.clip = state.AnimationClip;
                _fairyAnimation.Play(state.AnimationClip.name);
            }

            // A sound plays only when the state has sounds and a random roll is at most
            // speakChance.
            if (withSound && state.SoundEffects.Count > 0 && MathUtil.random(0f, 1f) <= speakChance)
            {
                SoundManager.Instance.PlayEffect(MathUtil.random(state.SoundEffects), false);
            }
		}

	    public void SetCostume(FairyCostume costumeType)
	    {
	        _fairyCostume.SelectCostume(costumeType);
	    }

	    public void MoveTo(Vector3 pos, float time, float delay, iTween.EaseType easeType)
	    {
	        // Copying the current z keeps the draw depth; only x and y change.
	        pos.z = _fairyAnimation.transform.position.z;
	        Vector2 posChange = new Vector2(-(pos.x - _fairyAnimation.transform.position.x), pos.y - _fairyAnimation.transform.position.y);

	        // MoveAdd takes an offset from the current position, not the target point.
	        iTweenExtensions.MoveAdd(_fairyAnimation.gameObject, posChange, time, delay, easeType);
	    }

	    public void SetPosition(Vector3 pos)
	    {
	        pos.z = _fairyAnimation.transform.position.z;
            _fairyAnimation.transform.position = pos;
        }
	}
}
