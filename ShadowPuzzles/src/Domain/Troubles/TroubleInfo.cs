/*
 * Base for level troubles, each tied to the step number in StepForAction. Clone gets a copy of the
 * subclass fields through GetClone and then sets the step. Description starts every subclass text
 * with the step prefix.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyroLio.Domain;

namespace ShadowPuzzles.Domain.Troubles
{
    [Serializable]
    public abstract class TroubleInfo : DomainObject , ICloneable ,IComparer<TroubleInfo>
    {
        public int StepForAction = 1;

        public TroubleInfo()
        {
        }

        public TroubleInfo(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

		public abstract TroubleType Type { get; }

		public virtual string Description  
		{ 
			get { return string.Format("On {0} th step ",StepForAction); } 
		}

        public object Clone()
        {
            var clone = GetClone();
	
            clone.StepForAction = StepForAction;
	
            return clone;
        }

		/// <summary>
		/// Orders troubles by step, ascending: steps 2 and 5 give -3, so the trouble at step 2
		/// sorts first.
		/// </summary>
		public int Compare(TroubleInfo x, TroubleInfo y)
		{
			return x.StepForAction - y.StepForAction;
		}

		public abstract TroubleInfo GetClone();
	}
}
