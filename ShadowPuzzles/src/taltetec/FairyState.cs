using System;
using System.Collections.Generic;
using animationsyur;
using UnityEngine;

namespace taltetec
{
	/// <summary>
	/// The look of one character mood, set up in the inspector: the fairy reads StateType, the
	/// shadow StateShadowType. Arms and Face are item indexes for AnimationItemsManager.
	/// </summary>
	[Serializable]
	public class FairyState
	{
		public EFairyState StateType;
		public EShadowState StateShadowType;
		public int Arms;
		public int Face;
		public AnimationClip AnimationClip;
		public List<SoundEffect> SoundEffects;
		public List<ParticleSystem> LstParticles;
	}
}
