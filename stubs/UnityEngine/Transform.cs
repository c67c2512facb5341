// Stand-in for UnityEngine.Transform (Unity engine scene hierarchy).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		Transform mParent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = p;
			if (p != null) p.mChildren.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			if (wasActive != gameObject.activeInHierarchy) Engine.Refresh(gameObject);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.mChildren.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Matrix4x4 localToWorldMatrix { get { Refresh(); return mWorld; } }
		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Refresh();
				if (!mHasInverse) { mInverse = mWorld.inverse; mHasInverse = true; }
				return mInverse;
			}
		}

		// The world matrix and its inverse, kept until this transform's local values or an ancestor's change.
		Matrix4x4 mWorld, mInverse;
		bool mHasInverse;
		Vector3 mKeptPosition, mKeptScale;
		Quaternion mKeptRotation;
		Transform mKeptParent;
		int mStamp, mKeptParentStamp = -1;
		static int sStamp;

		int Refresh()
		{
			int parentStamp = mParent == null ? 0 : mParent.Refresh();
			if (parentStamp != mKeptParentStamp || !ReferenceEquals(mKeptParent, mParent) || !Same(mKeptPosition, localPosition) || !Same(mKeptScale, localScale)
				|| mKeptRotation.x != localRotation.x || mKeptRotation.y != localRotation.y || mKeptRotation.z != localRotation.z || mKeptRotation.w != localRotation.w)
			{
				var m = Matrix4x4.TRS(localPosition, localRotation, localScale);
				mWorld = mParent == null ? m : mParent.mWorld * m;
				mHasInverse = false;
				mKeptPosition = localPosition; mKeptScale = localScale; mKeptRotation = localRotation;
				mKeptParent = mParent; mKeptParentStamp = parentStamp;
				mStamp = ++sStamp;
			}
			return mStamp;
		}

		static bool Same(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint3x4(p); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }
		public Vector3 TransformVector(Vector3 v) { return localToWorldMatrix.MultiplyVector(v); }

		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
	}
}
