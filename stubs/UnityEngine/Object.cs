// Stand-in for UnityEngine's objects (Object, GameObject, Component, Transform, MonoBehaviour):
// only the members the scripts call, run on Host's frames as the engine would run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool _destroyed;

		public static implicit operator bool(Object pObject) { return pObject != null && !pObject._destroyed; }

		public static Object Instantiate(Object pOriginal)
		{
			return Copy(pOriginal, null, Quaternion.identity);
		}

		public static Object Instantiate(Object pOriginal, Vector3 pPosition, Quaternion pRotation)
		{
			return Copy(pOriginal, pPosition, pRotation);
		}

		// Copies the object with its children and components; references to parts of the original
		// point at the matching parts of the copy, and arrays, lists and materials are copied.
		static Object Copy(Object pOriginal, Vector3? pPosition, Quaternion pRotation)
		{
			Component pComponent = pOriginal as Component;
			GameObject pRoot = pComponent == null ? (GameObject)pOriginal : pComponent.gameObject;
			Dictionary<object, object> pMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> pObjects = new List<GameObject>();
			Clone(pRoot, pMap, pObjects);
			foreach (object pCopy in new List<object>(pMap.Values))
				for (Type t = pCopy.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo pField in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						pField.SetValue(pCopy, Remap(pField.GetValue(pCopy), pMap));
			Transform pTransform = ((GameObject)pMap[pRoot]).transform;
			pTransform.gameObject.name += "(Clone)";
			pTransform._parent = null;
			if (pPosition != null)
			{
				pTransform.localPosition = pPosition.Value;
				pTransform.localRotation = pRotation;
			}
			Host.objects.AddRange(pObjects);
			Host.Send("Awake", pObjects);
			return (Object)pMap[pOriginal];
		}

		static void Clone(GameObject pObject, Dictionary<object, object> pMap, List<GameObject> pObjects)
		{
			pObjects.Add((GameObject)(pMap[pObject] = pObject.MemberwiseClone()));
			foreach (Component pComponent in pObject._components)
				pMap[pComponent] = pComponent.MemberwiseClone();
			foreach (Transform pChild in pObject.transform._children)
				Clone(pChild.gameObject, pMap, pObjects);
		}

		static object Remap(object pValue, Dictionary<object, object> pMap)
		{
			object pCopy;
			if (pValue != null && pMap.TryGetValue(pValue, out pCopy))
				return pCopy;
			if (pValue is Material)
				return ((Material)pValue).MemberwiseClone();
			if (!(pValue is IList))
				return pValue;
			IList pNew = pValue is Array ? (IList)((Array)pValue).Clone() : (IList)Activator.CreateInstance(pValue.GetType(), pValue);
			for (int i = 0; i < pNew.Count; i++)
				pNew[i] = Remap(pNew[i], pMap);
			return pNew;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object pObject)
		{
			Host.destroyed.Add(pObject);
		}

		public static void DontDestroyOnLoad(Object pObject)
		{
			((GameObject)pObject)._keep = true;
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public bool active = true;
		public Transform transform;
		internal bool _keep;
		internal List<Component> _components = new List<Component>();

		public GameObject(string pName)
		{
			name = pName;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public static GameObject Find(string pName)
		{
			return Host.objects.Find(delegate(GameObject o) { return o.active && o.name == pName; });
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T pComponent = new T();
			pComponent.gameObject = this;
			_components.Add(pComponent);
			return pComponent;
		}

		public T GetComponent<T>() where T : Component
		{
			T[] pAll = GetComponents<T>();
			return pAll.Length > 0 ? pAll[0] : null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> pAll = new List<T>();
			foreach (Component pComponent in _components)
				if (pComponent is T)
					pAll.Add((T)pComponent);
			return pAll.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T pFound = GetComponent<T>();
			foreach (Transform pChild in transform._children)
				if (pFound == null)
					pFound = pChild.gameObject.GetComponentInChildren<T>();
			return pFound;
		}

		public void SetActiveRecursively(bool pActive)
		{
			active = pActive;
			foreach (Transform pChild in transform._children)
				pChild.gameObject.SetActiveRecursively(pActive);
		}

		// Calls the method, whatever its visibility, on every behaviour of the object.
		public void SendMessage(string pMethod, object pValue = null)
		{
			foreach (Component pComponent in _components.ToArray())
				if (pComponent is MonoBehaviour)
					Host.Call(pComponent, pMethod, pValue);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string pMethod, object pValue = null) { gameObject.SendMessage(pMethod, pValue); }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		// Keeps the world position and rotation.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 pPosition = position;
				Quaternion pRotation = rotation;
				if (_parent != null)
					_parent._children.Remove(this);
				_parent = value;
				if (value != null)
					value._children.Add(this);
				position = pPosition;
				rotation = pRotation;
			}
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		internal Vector3 TransformPoint(Vector3 pPoint)
		{
			return position + rotation * Vector3.Scale(lossyScale, pPoint);
		}

		Vector3 InverseTransformPoint(Vector3 pPoint)
		{
			return System.Numerics.Vector3.Divide(Quaternion.Inverse(rotation) * (pPoint - position), lossyScale);
		}

		public void Rotate(Vector3 pEulers)
		{
			localRotation = localRotation * Quaternion.Euler(pEulers);
		}

		public void Translate(Vector3 pMove, Space pSpace)
		{
			position += pSpace == Space.World ? pMove : rotation * pMove;
		}
	}

	public class MonoBehaviour : Component
	{
		string _ran = string.Empty;

		// Awake and Start run once each.
		internal bool First(string pMethod)
		{
			if (pMethod != "Awake" && pMethod != "Start")
				return true;
			if (_ran.Contains(pMethod))
				return false;
			_ran += pMethod;
			return true;
		}

		public void Invoke(string pMethod, float pDelay)
		{
			Host.Resume(this, Delay(pMethod, pDelay));
		}

		IEnumerator Delay(string pMethod, float pDelay)
		{
			yield return new WaitForSeconds(pDelay);
			Host.Call(this, pMethod, null);
		}

		public void StartCoroutine(string pMethod)
		{
			Host.Resume(this, (IEnumerator)Host.Call(this, pMethod, null));
		}
	}

	public class WaitForSeconds
	{
		internal float _seconds;

		public WaitForSeconds(float pSeconds)
		{
			_seconds = pSeconds;
		}
	}
}
