// Stand-in for the game engine: the transform tree with its parent/child maths.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform m_Parent;
		internal readonly List<Transform> Children = new List<Transform>();

		private Vector3 m_LocalPosition = Vector3.zero;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		/// <summary>
		/// Setting the parent keeps the world position, rotation and scale, as the engine does.
		/// </summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = LossyScale;
				bool wasActive = gameObject.activeInHierarchy;

				if (!ReferenceEquals(m_Parent, null))
					m_Parent.Children.Remove(this);
				m_Parent = value;
				if (!ReferenceEquals(value, null))
					value.Children.Add(this);

				position = worldPosition;
				rotation = worldRotation;
				m_LocalScale = ReferenceEquals(value, null) ? worldScale : Vector3.DivideScale(worldScale, value.LossyScale);

				if (wasActive != gameObject.activeInHierarchy)
					gameObject.ActivationChanged(!wasActive);
			}
		}

		public Vector3 position
		{
			get { return ReferenceEquals(m_Parent, null) ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = ReferenceEquals(m_Parent, null) ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(m_Parent, null) ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = ReferenceEquals(m_Parent, null) ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>
		/// Unity offers this as the public read-only lossyScale, but it is private in this stub.
		/// </summary>
		private Vector3 LossyScale
		{
			get { return ReferenceEquals(m_Parent, null) ? m_LocalScale : Vector3.Scale(m_Parent.LossyScale, m_LocalScale); }
		}

		/// <summary>
		/// TransformPoint and InverseTransformPoint are private in this stub, while Unity's
		/// Transform exposes both as public methods.
		/// </summary>
		private Vector3 TransformPoint(Vector3 point)
		{
			Vector3 inParent = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
			return ReferenceEquals(m_Parent, null) ? inParent : m_Parent.TransformPoint(inParent);
		}

		private Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 inParent = ReferenceEquals(m_Parent, null) ? point : m_Parent.InverseTransformPoint(point);
			return Vector3.DivideScale(Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition), m_LocalScale);
		}

		/// <summary>
		/// Turns the transform by angle degrees about the axis through the world point.
		/// </summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public IEnumerator GetEnumerator()
		{
			return Children.ToArray().GetEnumerator();
		}

		internal override void CopyFrom(Component original)
		{
			Transform t = (Transform)original;
			m_LocalPosition = t.m_LocalPosition;
			m_LocalRotation = t.m_LocalRotation;
			m_LocalScale = t.m_LocalScale;
		}
	}
}
