// Stands in for UnityEngine.Transform: parent, ordered children and plain positions (world = parent's world + local; scale does not carry over).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform ParentRef;
		internal readonly List<Transform> Children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get; set; }

		public Vector3 position
		{
			get { return ParentRef == null ? localPosition : ParentRef.position + localPosition; }
			set { localPosition = ParentRef == null ? value : value - ParentRef.position; }
		}

		public Vector3 eulerAngles
		{
			get { return ParentRef == null ? localEulerAngles : ParentRef.eulerAngles + localEulerAngles; }
			set { localEulerAngles = ParentRef == null ? value : value - ParentRef.eulerAngles; }
		}

		public Transform parent
		{
			get { return ParentRef; }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.ParentRef != null)
				{
					t = t.ParentRef;
				}
				return t;
			}
		}

		public int childCount { get { return Children.Count; } }

		public Transform GetChild(int index)
		{
			return Children[index];
		}

		/// <summary>With worldPositionStays the world position and angles are kept, else the local ones.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, ParentRef))
			{
				return;
			}
			Vector3 worldPosition = position;
			Vector3 worldAngles = eulerAngles;
			if (ParentRef != null)
			{
				ParentRef.Children.Remove(this);
			}
			ParentRef = parent;
			if (parent != null)
			{
				parent.Children.Add(this);
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				eulerAngles = worldAngles;
			}
			Engine.Sync(GameObjectRef);
		}

		/// <summary>Draws first, under its siblings.</summary>
		public void SetAsFirstSibling()
		{
			if (ParentRef != null)
			{
				ParentRef.Children.Remove(this);
				ParentRef.Children.Insert(0, this);
			}
		}

		/// <summary>Draws last, over its siblings.</summary>
		public void SetAsLastSibling()
		{
			if (ParentRef != null)
			{
				ParentRef.Children.Remove(this);
				ParentRef.Children.Add(this);
			}
		}

		/// <summary>Turns a local direction by this object's world angles (Unity's order: z, then x, then y).</summary>
		public Vector3 TransformDirection(Vector3 direction)
		{
			Vector3 a = eulerAngles * ((float)Math.PI / 180f);
			float x = direction.x * (float)Math.Cos(a.z) - direction.y * (float)Math.Sin(a.z);
			float y = direction.x * (float)Math.Sin(a.z) + direction.y * (float)Math.Cos(a.z);
			float z = direction.z;
			float y2 = y * (float)Math.Cos(a.x) - z * (float)Math.Sin(a.x);
			float z2 = y * (float)Math.Sin(a.x) + z * (float)Math.Cos(a.x);
			return new Vector3(x * (float)Math.Cos(a.y) + z2 * (float)Math.Sin(a.y), y2, -x * (float)Math.Sin(a.y) + z2 * (float)Math.Cos(a.y));
		}
	}
}
