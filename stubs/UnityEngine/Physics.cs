// Stand-in for UnityEngine's physics and camera (Collider, BoxCollider, Physics, Ray, RaycastHit,
// LayerMask, Camera): boxes as world-space bounds, trigger enters at each fixed step, raycasts
// against boxes, and a perspective camera of 60 degrees.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal N.Vector3 _min, _max;
		internal List<Collider> _touching = new List<Collider>();

		/// <summary>
		/// Bounds are the world-axis box around the eight transformed corners, so a rotated box
		/// covers more than Unity's oriented box.
		/// </summary>
		internal void Bound()
		{
			_min = new N.Vector3(float.MaxValue);
			_max = new N.Vector3(float.MinValue);
			for (int i = 0; i < 8; i++)
			{
				N.Vector3 pCorner = transform.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)));
				_min = N.Vector3.Min(_min, pCorner);
				_max = N.Vector3.Max(_max, pCorner);
			}
		}

		internal bool Overlaps(BoxCollider pOther)
		{
			N.Vector3 pLow = N.Vector3.Max(_min, pOther._min), pHigh = N.Vector3.Min(_max, pOther._max);
			return pLow.X <= pHigh.X && pLow.Y <= pHigh.Y && pLow.Z <= pHigh.Z;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 pOrigin, Vector3 pDirection)
		{
			origin = pOrigin;
			direction = N.Vector3.Normalize(pDirection);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class LayerMask
	{
		static List<string> _names = new List<string>();

		/// <summary>
		/// An unknown name gets a new layer from 8 up here; Unity returns -1 for a name with no
		/// layer.
		/// </summary>
		public static int NameToLayer(string pName)
		{
			if (!_names.Contains(pName))
				_names.Add(pName);
			return 8 + _names.IndexOf(pName);
		}
	}

	public static class Physics
	{
		static List<BoxCollider> Active()
		{
			List<BoxCollider> pAll = new List<BoxCollider>();
			foreach (GameObject pObject in Host.objects)
				foreach (BoxCollider pBox in pObject.GetComponents<BoxCollider>())
				{
					if (pObject.active)
					{
						pBox.Bound();
						pAll.Add(pBox);
					}
					else
						pBox._touching.Clear();
				}
			return pAll;
		}

		// Two colliders that begin to overlap send OnTriggerEnter to both objects.
		internal static void Step()
		{
			List<BoxCollider> pAll = Active();
			foreach (BoxCollider pBox in pAll)
			{
				List<Collider> pTouching = new List<Collider>();
				foreach (BoxCollider pOther in pAll)
					if (pOther != pBox && pBox.Overlaps(pOther))
					{
						pTouching.Add(pOther);
						if (!pBox._touching.Contains(pOther))
							pBox.SendMessage("OnTriggerEnter", pOther);
					}
				pBox._touching = pTouching;
			}
		}

		public static bool Raycast(Ray pRay, out RaycastHit pHit, float pDistance, int pLayerMask)
		{
			pHit = new RaycastHit();
			bool pFound = false;
			N.Vector3 pOrigin = pRay.origin, pDirection = pRay.direction;
			foreach (BoxCollider pBox in Active())
			{
				if ((pLayerMask & 1 << pBox.gameObject.layer) == 0)
					continue;
				N.Vector3 pA = (pBox._min - pOrigin) / pDirection, pB = (pBox._max - pOrigin) / pDirection;
				N.Vector3 pNear = N.Vector3.Min(pA, pB), pFar = N.Vector3.Max(pA, pB);
				float pEnter = Math.Max(0, Math.Max(pNear.X, Math.Max(pNear.Y, pNear.Z)));
				if (pEnter <= Math.Min(pFar.X, Math.Min(pFar.Y, pFar.Z)) && pEnter <= pDistance)
				{
					pDistance = pEnter;
					pHit.point = pOrigin + pDirection * pEnter;
					pFound = true;
				}
			}
			return pFound;
		}
	}

	public class Camera : Component
	{
		/// <summary>
		/// The first active object with a Camera is main here, whatever its tag; Unity picks the
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject pObject in Host.objects)
					if (pObject.active && pObject.GetComponent<Camera>() != null)
						return pObject.GetComponent<Camera>();
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 pPoint)
		{
			float pTan = Mathf.Tan(30 * Mathf.Deg2Rad);
			Vector3 pLocal = new Vector3((pPoint.x * 2 / Screen.width - 1) * pTan * Screen.width / Screen.height, (pPoint.y * 2 / Screen.height - 1) * pTan, 1);
			return new Ray(transform.position, transform.rotation * pLocal);
		}
	}
}
